/*
 * Raises a unit's attack force by a truncated fraction of its current value. When the buff's
 * parent is a Character, that character's aura ring is shown while the buff is applied and hidden
 * on removal.
 */
using UnityEngine;

/// <summary>
/// 精灵光环Buff
/// </summary>
public class ElfAuraBuff : Buff
{
    /// <summary>
    /// 比率
    /// </summary>
    public float rate;

    /// <summary>
    /// Stored so that removeFrom subtracts exactly the amount that execute added.
    /// </summary>
    private int addAttackForce;// 增加的攻击力的值

    /// <summary>
    /// 添加buff
    /// </summary>
    /// <param name="unit"></param>
    public override void execute(Unit unit)
    {
        // The cast truncates: attack 25 with rate 0.1 adds 2.
        addAttackForce = (int)(unit.AttackForce * rate);
        unit.AttackForce = unit.AttackForce + addAttackForce;


        //外光环
        if (ParentUnit is Character)
        {
            Character character = ParentUnit.GetComponent<Character>();
            if (character != null)
            {
                character.showAuraRing(true);
            }
        }
    }

    /// <summary>
    /// 移除
    /// </summary>
    /// <param name="unit"></param>
    public override void removeFrom(Unit unit)
    {
        unit.AttackForce = unit.AttackForce - addAttackForce;

        //外光环
        if (ParentUnit is Character)
        {
            Character character = ParentUnit.GetComponent<Character>();
            if (character != null)
            {
                character.showAuraRing(false);
            }
        }
    }

}
