/// <summary>
/// 技能存档: AbilityCategoryData ID and level.
/// </summary>
public class ProgressAbilityData
{
    public int CategoryID { get; set; }
    public int Level { get; set; }
}
