/*
 * On purchase, restores Params[0] magic to the local goddess, if one exists.
 */
using System;
using UnityEngine;


public class GoddessMagicPotion : Prop {
    public override void BuyExecute() {
        int mp = Convert.ToInt32(Params[0]);
        if (Goddess.localGoddess != null) {
            Goddess.localGoddess.AddMagic(mp);
        }
    }
}
