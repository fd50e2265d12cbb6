/*
 * On purchase, adds Params[0] power to the local goddess, if one exists.
 */
using System;
using UnityEngine;

public class GuardPowerBook : Prop {
    public override void BuyExecute() {
        int power = Convert.ToInt32(Params[0]);
        if (Goddess.localGoddess != null) {
            Goddess.localGoddess.AddPower(power);
        }
    }
}
