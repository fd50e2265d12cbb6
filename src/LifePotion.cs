/*
 * When used, restores Params[0] life to the carrier unit, if one is set.
 */
using System;
using UnityEngine;

public class LifePotion : Prop {
    public override void UseExecute() {
        int lift = Convert.ToInt32(Params[0]);
        if (ParentUnit != null) {
            ParentUnit.AddLife(lift);
        }
    }
}
