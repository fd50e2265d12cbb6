using UnityEngine;

/// <summary>
/// buff
/// 继承该类
/// ※内部必须只有无参构造函数
/// </summary>
public class Buff
{
    /// <summary>
    /// 编号
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 开始时间
    /// </summary>
    public float StartTime { get; set; }
    /// <summary>
    /// 结束时间
    /// </summary>
    public float EndTime { get; set; }
    /// <summary>
    /// 最近一次执行的时间
    /// </summary>
    public float LastExecuteTime { get; set; }
    /// <summary>
    /// 时间间隔
    /// </summary>
    public double IntervalTime { get; set; }
    /// <summary>
    /// 间隔执行次数
    /// </summary>
    public int IntervalCount { get; set; }
    /// <summary>
    /// 首次执行标识
    /// </summary>
    public bool isFirstExecute;
    /// <summary>
    /// 父级对象，创建buff的对象
    /// </summary>
    public Unit ParentUnit { get; set; }
    /// <summary>
    /// 执行类别
    /// </summary>
    public ExecuteCategory ExecuteCategory { get; set; }
    /// <summary>
    /// 所属技能
    /// </summary>
    public Ability Ability { get; set; }
    /// <summary>
    /// 作用属性编号
    /// </summary>
    public int PropID { get; set; }


    /// <summary>
    /// Kept parameterless, as the class note requires. Callers create buffs with new and then set
    /// EndTime, ExecuteCategory, Ability and type-specific fields. execute applies the change,
    /// executeInterval is the repeating part, and removeFrom must undo exactly what execute
    /// changed.
    /// </summary>
    public Buff() { }


    /// <summary>
    /// 被添加到 unit
    /// </summary>
    /// <param name="unit"></param>
    public virtual void execute(Unit unit) { }

    /// <summary>
    /// 间隔执行部分
    /// </summary>
    /// <param name="unit"></param>
    public virtual void executeInterval(Unit unit) { }

    /// <summary>
    /// 移除buff后执行
    /// </summary>
    /// <param name="unit"></param>
    public virtual void removeFrom(Unit unit) { }

}
