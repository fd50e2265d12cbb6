/*
 * On purchase, passes Params[0] to the local goddess's AddAttackInterval, if a local goddess
 * exists.
 */
using System;
using UnityEngine;

public class GoddessSpeedAttack : Prop {
    public override void BuyExecute() {
        int time = Convert.ToInt32(Params[0]);
        if (Goddess.localGoddess != null) {
            Goddess.localGoddess.AddAttackInterval(time);
        }
    }
}
