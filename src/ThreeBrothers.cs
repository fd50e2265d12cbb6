/*
 * On DeathAbilityExecute, adds Params[0] attack, Params[1] armor and Params[2] life to each unit
 * in the enemy list whose base monster category is BryPig.
 */
using System;
using UnityEngine;


/// <summary>
/// 三兄弟
/// </summary>
public class ThreeBrothers : Ability
{
    /// <summary>
    /// The bonuses are read as shorts, so values outside that range make Convert.ToInt16 throw
    /// before any unit is changed.
    /// </summary>
    public override void DeathAbilityExecute()
    {
        //额外属性：攻击
        short attack = Convert.ToInt16(Params[0]);
        //额外属性：防御
        short armor = Convert.ToInt16(Params[1]);
        //额外属性：生命
        short hp = Convert.ToInt16(Params[2]);
        //加的对象为敌人
        if (DreamVillageController.enemys != null && DreamVillageController.enemys.Count > 0)
        {
            foreach (Unit unit in DreamVillageController.enemys)
            {
                if (unit.baseData.MonsterCategory == (int)MonsterCategory.BryPig)
                {
                    unit.AttackForce += attack;
                    unit.AddArmor(armor);
                    unit.AddLife(hp);
                }
            }
        }


    }
}
