/*
 * A unit's stats as read from data, where Clone gives a copy whose ability, level and drop lists
 * can be added to or removed from without changing the row it came from.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// Unit stats row (base of CharacterData, GoddessData, MonsterData).
/// </summary>
public class UnitData
{
    public int ID { get; set; }
    public string Title { get; set; }
    public int HP { get; set; }
    public int MP { get; set; }
    public int AttackForce { get; set; }
    //攻击间隔（秒）
    public double AttackInterval { get; set; }
    public double AttackRange { get; set; }
    public double FollowRange { get; set; }
    public double MoveSpeed { get; set; }
    public double Armor { get; set; }
    public int Power { get; set; }
    public int Agile { get; set; }
    public int Intelligence { get; set; }
    public int AttackCategory { get; set; }
    public int ArmorCategory { get; set; }
    public int HeroCategory { get; set; }
    public int AttackMode { get; set; }
    //被杀时提供的经验
    public int SupplyExperience { get; set; }
    public float SearchRange { get; set; }
    public int MonsterCategory { get; set; }
    //技能分类编号与等级（按下标对应）
    public List<int> Abilitys { get; set; }
    public List<int> AbilitysLevel { get; set; }
    //掉落物
    public List<SupplyThing> SupplyThings { get; set; }

    /// <summary>
    /// Memberwise copy of the same runtime type; the lists are copied, their items shared.
    /// </summary>
    public object Clone()
    {
        // MemberwiseClone keeps the runtime type, so a subclass instance clones as itself and the
        // cast only narrows the reference; numbers, doubles and strings come across as they are.
        UnitData copy = (UnitData)MemberwiseClone();
        // Without these three steps the copy would hold the same list objects, so adding an
        // ability to the copy would add it to the source too; a null list stays null in the copy.
        if (Abilitys != null) copy.Abilitys = new List<int>(Abilitys);
        if (AbilitysLevel != null) copy.AbilitysLevel = new List<int>(AbilitysLevel);
        if (SupplyThings != null) copy.SupplyThings = new List<SupplyThing>(SupplyThings);
        return copy;
    }
}
