/*
 * On purchase, adds Params[0] to the local goddess's attack force; without a local goddess nothing
 * changes.
 */
using System;
using UnityEngine;

public class GoddessAttack : Prop {
    public override void BuyExecute() {
        int attackForce = Convert.ToInt32(Params[0]);
        if (Goddess.localGoddess != null) {
            Goddess.localGoddess.AddAttackForce(attackForce);
        }
    }
}
