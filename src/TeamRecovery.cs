/*
 * Every Params[0] seconds, heals each living, non-hidden friend of the releaser's group within
 * Params[1] distance by Params[2] times that friend's base HP.
 */
using System;
using UnityEngine;

/// <summary>
/// 群体回血
/// </summary>
public class TeamRecovery : Ability
{
    float timeRecord;

    public override void PassiveExecute()
    {
        //间隔
        float intervalTime = Convert.ToSingle(Params[0]);
        //范围
        float range = Convert.ToSingle(Params[1]);
        //比率
        float rate = Convert.ToSingle(Params[2]);
        if (Time.time - timeRecord >= intervalTime)
        {
            if (DreamVillageController.friends != null)
            {
                foreach (Unit friend in DreamVillageController.friends)
                {
                    if (ReleaseUnit != null && ReleaseUnit.UnitGroup == friend.UnitGroup
                        && !friend.IsHide && friend.UnitState != UnitState.Death
                        && Vector3.Distance(ReleaseUnit.transform.position, friend.transform.position) <= range)
                    {
                        // The cast truncates: base HP 150 with rate 0.05 heals 7.
                        friend.AddLife((int)(friend.baseData.HP * rate));
                    }

                }

            }
            // The timer is reset once per pulse, after the loop, so every friend in range shares
            // the same heal tick.
            timeRecord = Time.time;
        }
    }
}
