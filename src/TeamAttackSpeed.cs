/*
 * Every Params[0] seconds, gives a fresh AddAttackSpeedBuff with rate Params[2], lasting Params[3]
 * seconds, to each living, non-hidden friend in the releaser's group within Params[1] distance.
 */
using System;
using UnityEngine;

/// <summary>
///群体加攻击速度
/// </summary>
public class TeamAttackSpeed : Ability
{
    /// <summary>
    /// Starts at zero, so the first call after Time.time reaches the interval applies the buff.
    /// </summary>
    float timeRecord;

    public override void PassiveExecute()
    {
        //间隔
        float intervalTime = Convert.ToSingle(Params[0]);
        //范围
        float range = Convert.ToSingle(Params[1]);
        //比率
        float rate = Convert.ToSingle(Params[2]);
        //持续时间
        float time = Convert.ToSingle(Params[3]);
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
                        AddAttackSpeedBuff buff = new AddAttackSpeedBuff();
                        // Only EndTime, rate, category and owning ability are set here; how
                        // overlapping buffs combine is left to addBuff.
                        buff.EndTime = Time.time + time;
                        buff.rate = rate;
                        buff.ExecuteCategory = ExecuteCategory.单次;
                        buff.Ability = this;
                        friend.addBuff(buff);
                    }

                }

            }
            // Reset even when the friends list is null, so attempts stay spaced by the interval.
            timeRecord = Time.time;
        }
    }
}
