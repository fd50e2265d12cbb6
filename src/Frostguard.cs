/*
 * Equipment that raises its carrier's HP while installed and, while the carrier is alive, slows
 * nearby opposing units at most once every half second. InstallExecute adds Params[0] to both
 * baseData.HP and current life, and UnInstallExecute takes it back off baseData.HP. PassiveExecute
 * reads the range and the two reduction rates from Params[1] to Params[3]. It gives each enemy
 * that is in range, not hidden and not in the carrier's group a new two-second
 * ReduceAttackAndMoveBuff tagged with this prop's ID.
 */
using System;
using UnityEngine;

/// <summary>
/// 寒霜护卫
/// </summary>
public class Frostguard : Prop {
    float interval = 0.5f;
    float timeRecord;

    public override void InstallExecute() {
        int hp = Convert.ToInt32(Params[0]);
        if (ParentUnit != null) {

            ParentUnit.baseData.HP += hp;
            ParentUnit.AddLife(hp);
        }
    }
    public override void PassiveExecute() {
        // With interval 0.5 and a pass at 3.0, calls before 3.5 do nothing even if made every
        // frame.
        if (Time.time - timeRecord >= interval && ParentUnit.UnitState != UnitState.Death) {

            float range = Convert.ToSingle(Params[1]);
            float reduceAttackIntervalRate = Convert.ToSingle(Params[2]);
            float reduceMoveSpeedRate = Convert.ToSingle(Params[3]);

            if (DreamVillageController.enemys != null) {
                foreach (Unit enemy in DreamVillageController.enemys) {
                    if (ParentUnit != null && ParentUnit.UnitGroup != enemy.UnitGroup && !enemy.IsHide && Vector3.Distance(ParentUnit.transform.position, enemy.transform.position) <= range) {
                        ReduceAttackAndMoveBuff reduceAttackAndMoveBuff = new ReduceAttackAndMoveBuff();
                        reduceAttackAndMoveBuff.EndTime = Time.time + 2;
                        reduceAttackAndMoveBuff.reduceAttackIntervalRate = reduceAttackIntervalRate;
                        reduceAttackAndMoveBuff.reduceMoveSpeedRate = reduceMoveSpeedRate;
                        reduceAttackAndMoveBuff.ExecuteCategory = ExecuteCategory.单次;

                        reduceAttackAndMoveBuff.PropID = this.ID;
                        enemy.addNoRepeatBuff(reduceAttackAndMoveBuff);
                    }
                }
            }
            timeRecord = Time.time;
        }
    }
    public override void UnInstallExecute() {
        int hp = Convert.ToInt32(Params[0]);
        if (ParentUnit != null) {
            ParentUnit.baseData.HP -= hp;
            ParentUnit.AddLife(0);
        }
    }
}
