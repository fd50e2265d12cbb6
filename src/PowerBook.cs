/*
 * On purchase, adds Params[0] power to the carrier unit, if one is set.
 */
using System;
using UnityEngine;

public class PowerBook : Prop {
    public override void BuyExecute() {
        int power = Convert.ToInt32(Params[0]);
        if (ParentUnit != null) {
            ParentUnit.AddPower(power);
        }
    }
}
