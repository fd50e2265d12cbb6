using UnityEngine;

/// <summary>
/// 群体减速Buff
/// </summary>
public class ReduceAttackAndMoveBuff : Buff
{
    /// <summary>
    /// 减少攻击间隔
    /// </summary>
    public float reduceAttackIntervalRate;
    /// <summary>
    /// 减少移动速度
    /// </summary>
    public float reduceMoveSpeedRate;
    /// <summary>
    /// 范围
    /// </summary>
    public float range;


    /// <summary>
    /// 添加buff
    /// </summary>
    /// <param name="unit"></param>
    public override void execute(Unit unit)
    {

        // Amounts come from base data and are truncated to ints. Removal recomputes the same
        // expressions, so base data must stay unchanged while the buff is on.
        unit.MoveSpeed -= (int)(reduceMoveSpeedRate * (unit.baseData.MoveSpeed));
        unit.AttackInterval -= (int)(reduceAttackIntervalRate * (unit.baseData.AttackInterval));

    }

    /// <summary>
    /// 移除
    /// </summary>
    /// <param name="unit"></param>
    public override void removeFrom(Unit unit)
    {
        unit.MoveSpeed += (int)(reduceMoveSpeedRate * (unit.baseData.MoveSpeed));
        unit.AttackInterval += (int)(reduceAttackIntervalRate * (unit.baseData.AttackInterval));
    }

}
