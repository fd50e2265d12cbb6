/*
 * Usable prop that turns nearby opposing units into temporary rabbits and then wears the rabbits
 * down. UseExecute hides and deactivates up to Params[1] living enemies within Params[0] of the
 * carrier. In each one's place it spawns a SummonerRabbit that copies the enemy's HP and baseData,
 * keeps the original in sourceUnit, lasts Params[2] and joins the enemy list. The first conversion
 * opens a ten-second window through loss and timestart. During that window, PassiveExecute hits
 * every rabbit in the enemy list for Params[3] once per interval.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 幻术之杖
/// </summary>
public class MirageWand : Prop {
    float interval = 1;
    float timeRecord;
    float timestart;
    bool loss;

    public override void UseExecute() {
        float range = Convert.ToSingle(Params[0]);
        int count = Convert.ToInt32(Params[1]);
        float keepTime = Convert.ToSingle(Params[2]);

        int number = 0;//转化个数

        if (DreamVillageController.enemys != null) {
            for (int i = 0; i < DreamVillageController.enemys.Count; i++) {
                Unit enemy = DreamVillageController.enemys[i];
                if (ParentUnit.UnitGroup != enemy.UnitGroup && !enemy.IsHide && enemy.UnitState != UnitState.Death && Vector3.Distance(ParentUnit.transform.position, enemy.transform.position) <= range) {

                    enemy.IsHide = true;
                    enemy.transform.gameObject.SetActive(false);

                    enemy.UnitState = UnitState.Idle;
                    SummonerRabbit summoner = GameObject.Instantiate(DreamVillageController.FindObjectOfType<DreamVillageController>().specialMonsterPrefabs[(int)SpecialMonsterCategory.Rabbit],
                        enemy.transform.position, Quaternion.identity).GetComponent<SummonerRabbit>();

                    summoner.HP = enemy.HP;
                    summoner.keepTime = keepTime;
                    summoner.sourceUnit = enemy;
                    summoner.baseData = enemy.baseData;
                    summoner.specialMonsterCategory = SpecialMonsterCategory.Rabbit;

                    // The rabbit is appended to the list this loop walks by index, and Count is
                    // reread each step, so the loop reaches it later and tests it like any other
                    // unit.
                    DreamVillageController.enemys.Add(summoner);

                    timeRecord = Time.time;

                    number++;
                    // Only the first conversion while the window is closed sets timestart; later
                    // ones don't extend it.
                    if (!loss) {
                        loss = true;
                        timestart = Time.time;
                    }
                    // The check follows the increment, so a Params[1] of 0 still converts one
                    // enemy.
                    if (number >= count) {
                        break;
                    }
                }
            }
        }
    }
    public override void PassiveExecute() {
        // The parsed value is truncated toward zero, so 12.7 becomes 12 damage.
        int reductionHP = (int)Convert.ToSingle(Params[3]);
        // The window closes ten seconds after timestart, checked at the start of each pass.
        if (Time.time - timestart > 10) {
            loss = false;
        }
        if (Time.time - timeRecord >= interval && ParentUnit.UnitState != UnitState.Death && loss) {
            List<Unit> unitList = DreamVillageController.enemys;
            for (int i = 0; i < unitList.Count; i++) {
                Summoner summoner = unitList[i] as Summoner;
                // Only rabbits take the damage.
                if (summoner != null && summoner.specialMonsterCategory == SpecialMonsterCategory.Rabbit) {
                    unitList[i].TakeDamage(reductionHP, ParentUnit, false);
                    timeRecord = Time.time;
                }
            }
        }
    }
}
