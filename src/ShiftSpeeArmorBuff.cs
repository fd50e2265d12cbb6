/*
 * Speeds a unit up by a percentage of its current move speed and adds flat armor through AddArmor,
 * showing the parent Character's aura ring. Removal writes back the move speed and armor captured
 * when the buff was applied, then hides the ring.
 */
using UnityEngine;


public class ShiftSpeeArmorBuff : Buff
{
    /// <summary>
    /// 移动速度加成 单位百分比
    /// </summary>
    public float addSpeed;

    /// <summary>
    /// 防御力 加成
    /// </summary>
    public float addArmor;


    public float speed;

    public float armor;
    /// <summary>
    /// 执行
    /// </summary>
    /// <param name="unit"></param>
    public override void execute(Unit unit)
    {
        // removeFrom restores these snapshots rather than subtracting deltas.
        speed = (float)unit.MoveSpeed;
        armor = (float)unit.Armor;
        // addSpeed 0.2 on speed 5 adds (int)1.0 = 1.
        unit.MoveSpeed += (int)(addSpeed * speed);
        unit.AddArmor((int)addArmor);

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
        unit.MoveSpeed = speed;
        unit.Armor = armor;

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
