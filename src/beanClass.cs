using System;
/// <summary>
/// Ability category rows. AbilityData links back to them through AbilityCategoryID.
/// </summary>
public class AbilityCategoryData
{
        /// <summary>
    ///编号
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    ///标题
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    ///描述
    /// </summary>
    public String Description { get; set; }

    /// <summary>
    ///图标
    /// </summary>
    public String Icon { get; set; }

    /// <summary>
    ///类库
    /// </summary>
    public String Library { get; set; }

    /// <summary>
    ///触发场景
    /// </summary>
    public int TriggerScene { get; set; }
}
public class AbilityData
{
    /// <summary>
    ///编号
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    ///描述
    /// </summary>
    public String Description { get; set; }

    /// <summary>
    ///分类编号
    /// </summary>
    public int AbilityCategoryID { get; set; }

    /// <summary>
    ///等级
    /// </summary>
    public int Level { get; set; }

    /// <summary>
    ///冷却时间
    /// </summary>
    public double CoolingTime { get; set; }

    /// <summary>
    ///消耗魔法值
    /// </summary>
    public int MP { get; set; }

    /// <summary>
    ///参数对象集合
    /// </summary>

    public Object[] Params { get; set; }
}
/// <summary>
/// Adds nothing to UnitData. It exists as a separate type for typed lookups.
/// </summary>
public class CharacterData : UnitData
{

}
public class Currency
{
    /// <summary>
    /// 编号
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    /// 标题
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { get; set; }
}
/// <summary>
/// Adds nothing to UnitData. It is loaded with GameData.getSingleData&lt;GoddessData&gt;(1).
/// </summary>
public class GoddessData : UnitData
{

}
