/*
 * On purchase, restores Params[0] life to the local goddess, if one exists.
 */
using System;
using UnityEngine;

public class GoddessLifePotion : Prop {
    public override void BuyExecute() {
        int hp = Convert.ToInt32(Params[0]);
        if (Goddess.localGoddess != null) {
            Goddess.localGoddess.AddLife(hp);
        }
    }
}
