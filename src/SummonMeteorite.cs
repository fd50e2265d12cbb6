/*
 * Channels a meteor shower. InitiativeExecute reads the wave count, range, base damage and
 * Intelligence multiplier from Params. For a Character caster it also shows the fire-storm effect,
 * stores and zeroes the move speed, and sets the Skill state. Each later PassiveExecute call fires
 * one wave of magic damage every 1.5 seconds at non-hidden enemies of another group within range.
 * Once the waves run out or the caster dies, a Character caster gets the FireRain trigger, loses
 * the effect and has its speed restored.
 */
using System;
using UnityEngine;

/// <summary>
/// 召唤陨石雨 
/// </summary>
public class SummonMeteorite : Ability
{
    /// <summary>
    /// Gates both the wave branch and the death cleanup, and is cleared when either one ends the
    /// shower.
    /// </summary>
    bool isRelease;
    float timeRecord;
    /// <summary>
    /// count is the number of waves left; countMax keeps the starting value so the move check can
    /// tell whether a wave has already fired.
    /// </summary>
    int count;
    /// <summary>
    /// 范围
    /// </summary>
    float range;
    /// <summary>
    /// 基础伤害
    /// </summary>
    int basePoint;
    /// <summary>
    /// 智力倍数
    /// </summary>
    int times;
    /// <summary>
    /// 释放间隔
    /// </summary>
    float interval;
    /// <summary>
    /// 移动速度
    /// </summary>
    float speed;

    Character character;
    int countMax;

    /// <summary>
    /// 接口提供
    /// </summary>
    public override void InitiativeExecute()
    {
        isRelease = true;
        // Waves are timed from here, so the first one lands 1.5 seconds after release.
        timeRecord = Time.time;
        count = Convert.ToInt32(Params[0]);
        range = Convert.ToInt32(Params[1]);
        basePoint = Convert.ToInt32(Params[2]);
        times = Convert.ToInt32(Params[3]);
        countMax = count;
        interval = 1.5f;


        if (ReleaseUnit is Character)
        {
            character = ReleaseUnit.GetComponent<Character>();
            if (character != null)
            {
                character.showFireStromEffect(true);
                // Stored before zeroing so the end of the shower can restore it.
                speed = (float)ReleaseUnit.MoveSpeed;
                ReleaseUnit.MoveSpeed = 0;
                ReleaseUnit.UnitState = UnitState.Skill;
            }
        }
    }

    /// <summary>
    /// 持续执行
    /// </summary>
    public override void PassiveExecute()
    {
        //排除释放者已经在释放技能的时候处于死亡状态
        if (isRelease && ReleaseUnit.UnitState != UnitState.Death)
        {
            if (count <= 0)
            {
                isRelease = false;
                Character character = ReleaseUnit.GetComponent<Character>();
                if (character != null)
                {
                    //攻击
                    Animator anim = ReleaseUnit.GetComponent<Animator>();
                    if (anim != null)
                    {
                        anim.SetTrigger("FireRain");
                    }
                    character.showFireStromEffect(false);
                    ReleaseUnit.MoveSpeed = speed;
                    ReleaseUnit.UnitState = UnitState.Idle;
                }
            }
            else
            {
                // Example: Params[0] = 3 gives waves near 1.5, 3 and 4.5 seconds; the next call
                // then takes the end branch.
                if (Time.time - timeRecord >= interval)
                {
                    if (DreamVillageController.enemys != null)
                    {
                        for (int i = 0; i < DreamVillageController.enemys.Count; i++)
                        {
                            // Each qualifying enemy takes basePoint + Intelligence × times per
                            // wave, e.g. 100 + 40 × 2 = 180.
                            Unit enemyUnit = DreamVillageController.enemys[i];
                            //不为空
                            if (ReleaseUnit != null && ReleaseUnit.UnitGroup != enemyUnit.UnitGroup && !enemyUnit.IsHide)
                            {
                                //距离满足条件
                                if (Vector3.Distance(ReleaseUnit.transform.position, enemyUnit.transform.position) <= range)
                                {
                                    //造成魔法伤害  
                                    enemyUnit.TakeMagicDamage(basePoint + ReleaseUnit.Intelligence * times, ReleaseUnit, false);
                                    if (enemyUnit.UnitState == UnitState.Death && !DreamVillageController.enemys.Contains(enemyUnit))
                                    {
                                        // After a kill that took the enemy out of the list the
                                        // index steps back, so the unit moved into this slot is
                                        // visited too.
                                        i--;
                                    }
                                }
                            }
                        }
                    }
                    timeRecord = Time.time;
                    count--;
                }
            }
        }
        else if (isRelease && ReleaseUnit.UnitState == UnitState.Death)
        {
            // The death path skips the Idle reset and sets Death again after restoring speed.
            isRelease = false;
            Character character = ReleaseUnit.GetComponent<Character>();
            if (character != null)
            {
                //攻击
                Animator anim = ReleaseUnit.GetComponent<Animator>();
                if (anim != null)
                {
                    anim.SetTrigger("FireRain");
                }
                character.showFireStromEffect(false);
                ReleaseUnit.MoveSpeed = speed;
                ReleaseUnit.UnitState = UnitState.Death;
            }
        }

        //角色移动中断陨石雨
        if (character != null && count < countMax && character.movingState)
        {
            // Zeroing count sends the next call into the end branch. Movement before the first
            // wave is ignored, because count still equals countMax.
            count = 0;
        }

    }
}
