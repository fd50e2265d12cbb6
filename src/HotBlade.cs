/*
 * Equipment that, while installed, adds Params[0] attack force and a CriticalInfo with Probability
 * Params[1] and Times Params[2] to its carrier. It also splashes damage around each hit target.
 * HitExecute damages every other enemy within Params[3] of the target that is not hidden and not
 * in the carrier's group, for the carrier's attack force times Params[4]. UnInstallExecute removes
 * the attack bonus and the same CriticalInfo instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 热血之刃
/// </summary>
public class HotBlade : Prop {
    /// <summary>
    /// Holds the entry added at install so uninstall can pass that same object to Remove.
    /// </summary>
    private CriticalInfo criticalInfo = new CriticalInfo();
    public override void InstallExecute() {
        int attackForce = Convert.ToInt32(Params[0]);
        float probability = Convert.ToSingle(Params[1]);
        int times = Convert.ToInt32(Params[2]);

        if (ParentUnit != null) {
            ParentUnit.AttackForce += attackForce;
            criticalInfo = new CriticalInfo {
                Probability = probability,
                Times = times
            };
            ParentUnit.CriticalPool.Add(criticalInfo);
        }
    }
    public override void HitExecute(Unit target, ref float propTimes) {
        float range = Convert.ToSingle(Params[3]);
        float rate = Convert.ToSingle(Params[4]);
        if (ParentUnit != null && DreamVillageController.enemys != null) {
            for (int i = 0; i < DreamVillageController.enemys.Count; i++) {
                Unit enemy = DreamVillageController.enemys[i];
                if (enemy != target) {
                    if (ParentUnit.UnitGroup != enemy.UnitGroup && !enemy.IsHide && Vector3.Distance(target.transform.position, enemy.transform.position) <= range) {
                        // Damage is truncated to int: attack force 100 and rate 0.35 give 35; the
                        // hit target itself is excluded by the check above.
                        enemy.TakeDamage((int)(ParentUnit.AttackForce * rate), ParentUnit, false);
                    }
                }
            }
        }
    }
    public override void UnInstallExecute() {
        int attackForce = Convert.ToInt32(Params[0]);
        if (ParentUnit != null) {
            ParentUnit.AttackForce -= attackForce;
            if (ParentUnit.CriticalPool.Count > 0) {
                ParentUnit.CriticalPool.Remove(criticalInfo);
            }
        }
    }
}
