using UnityEngine;

/// <summary>
/// 灼烧debuff
/// </summary>
public class BurnBuff : Buff
{
    public int value;

    /// <summary>
    /// 添加buff
    /// </summary>
    /// <param name="unit"></param>
    public override void execute(Unit unit)
    {

    }

    /// <summary>
    /// Buff间隔一定时间执行
    /// </summary>
    /// <param name="unit"></param>
    public override void executeInterval(Unit unit)
    {
        // Each interval deals a fixed value of magic damage, credited to ParentUnit, the creator
        // of the buff.
        unit.TakeMagicDamage(value, ParentUnit, false);
    }

    /// <summary>
    /// 移除
    /// </summary>
    /// <param name="unit"></param>
    public override void removeFrom(Unit unit)
    {

    }
}
