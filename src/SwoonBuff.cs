using UnityEngine;


/// <summary>
/// 眩晕buff
/// </summary>
public class SwoonBuff : Buff
{
    /// <summary>
    /// 添加buff
    /// </summary>
    /// <param name="unit"></param>
    public override void execute(Unit unit)
    {
        unit.UnitState = UnitState.Idle;
        unit.MoveSpeed = 0;
        // Zero speed and a 1000 interval hold the unit still. Removal restores base values, not
        // earlier ones.
        unit.AttackInterval = 1000;
    }



    /// <summary>
    /// 移除
    /// </summary>
    /// <param name="unit"></param>
    public override void removeFrom(Unit unit)
    {
        unit.MoveSpeed=unit.baseData.MoveSpeed;
        unit.AttackInterval = unit.baseData.AttackInterval;
    }
}
