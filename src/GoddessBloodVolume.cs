/*
 * On purchase, raises the local goddess's HP limit by Params[0], doing nothing if there is none.
 */
using System;
using UnityEngine;

public class GoddessBloodVolume : Prop {
    public override void BuyExecute() {
        int hp = Convert.ToInt32(Params[0]);
        if (Goddess.localGoddess != null) {
            Goddess.localGoddess.AddHPLimit(hp);
        }
    }
}
