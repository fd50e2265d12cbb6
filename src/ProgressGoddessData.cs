/// <summary>
/// 女神存档
/// </summary>
public class ProgressGoddessData
{
    /// <summary>
    /// Saved with the goddess's level, experience and current and base HP and MP values.
    /// </summary>
    public UnitData BaseData { get; set; }
    public int HP { get; set; }
    public int HPBase { get; set; }
    public int MP { get; set; }
    public int MPBase { get; set; }
    public int Level { get; set; }
    public int Experience { get; set; }
}
