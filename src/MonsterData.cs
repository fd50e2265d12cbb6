/// <summary>
/// Monster row (Data/MonsterData.json). Adds nothing to UnitData.
/// </summary>
public class MonsterData : UnitData
{

}
