/// <summary>
/// UnitData.MonsterCategory: 0 and 3 march on the goddess, 2 lives keepTime seconds, 4 never expires.
/// </summary>
public enum MonsterCategory
{
    Normal = 0,
    Wild = 1,
    Timed = 2,
    BryPig = 3,
    Permanent = 4
}
