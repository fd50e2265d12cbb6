/*
 * Equipment that adds Params[0] attack force and Params[1] agility to its carrier on install;
 * uninstall subtracts both, the agility through AddAgile with the negated amount, so the pair
 * cancels.
 */
using System;
using UnityEngine;

/// <summary>
/// 撒拉丝的指环
/// </summary>
public class Saras : Prop {

    public override void InstallExecute() {
        int attackForce = Convert.ToInt32(Params[0]);
        int agile = Convert.ToInt32(Params[1]);
        if (ParentUnit != null) {
            ParentUnit.AttackForce += attackForce;
            ParentUnit.AddAgile(agile);
        }
    }
    public override void UnInstallExecute() {
        int attackForce = Convert.ToInt32(Params[0]); 
        int agile = Convert.ToInt32(Params[1]);
        if (ParentUnit != null) {
            ParentUnit.AttackForce -= attackForce;
            ParentUnit.AddAgile(-agile);
        }
    }
}
