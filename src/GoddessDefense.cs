/*
 * On purchase, adds Params[0] armor to the local goddess, if one exists.
 */
using System;
using UnityEngine;

public class GoddessDefense : Prop {
    public override void BuyExecute() {
        int armor = Convert.ToInt32(Params[0]);
        if (Goddess.localGoddess != null) {
            Goddess.localGoddess.AddArmor(armor);
        }
    }
}
