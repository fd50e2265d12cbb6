using System;
using System.Linq;

/// <summary>
/// 技能（运行时）: built from one AbilityData row and its AbilityCategoryData; the class named in the
/// category's Library does the work through the virtual hooks.
/// </summary>
public class Ability
{
    public int Level { get; set; }
    public float CoolingTime { get; set; }
    public int MP { get; set; }
    public string Description { get; set; }
    public object[] Params { get; set; }
    public AbilityCategoryData AbilityCategory { get; set; }
    //释放者
    public Unit ReleaseUnit { get; set; }
    //上次释放的时间
    public float ReleaseTime { get; set; }

    /// <summary>
    /// The ability of that category at that level; a level without a data row keeps the defaults.
    /// </summary>
    public static Ability getSingle(int abilityCategoryID, int level)
    {
        AbilityCategoryData category = GameData.getSingleData<AbilityCategoryData>(abilityCategoryID);
        AbilityData data = GameData.getAllData<AbilityData>().FirstOrDefault(a => a.AbilityCategoryID == abilityCategoryID && a.Level == level);

        Ability ability = (Ability)Activator.CreateInstance(Type.GetType(category.Library));
        ability.AbilityCategory = category;
        ability.Level = level;
        ability.Params = new object[0];
        if (data != null)
        {
            ability.CoolingTime = (float)data.CoolingTime;
            ability.MP = data.MP;
            ability.Description = data.Description;
            ability.Params = data.Params ?? new object[0];
        }
        return ability;
    }

    //主动释放
    public virtual void InitiativeExecute() { }
    //每帧执行的被动
    public virtual void PassiveExecute() { }
    //攻击命中时
    public virtual void HitExecute(Unit target) { }
    //死亡时
    public virtual void DeathAbilityExecute() { }
    //升级后
    public virtual void UpgradeExecute() { }
    //移除时
    public virtual void RemoveAbilityExecute() { }
}
