using System.Collections.Generic;
/// <summary>
/// 主角存档: stats, skills and the quick bar in slot order.
/// </summary>
public class ProgressCharacterData
{
    public int Level { get; set; }
    public int Experience { get; set; }
    public int HP { get; set; }
    public int MP { get; set; }
    public UnitData BaseData { get; set; }
    public List<ProgressAbilityData> Abilitys { get; set; }
    public List<ProgressPropData> UnitProps { get; set; }
}
