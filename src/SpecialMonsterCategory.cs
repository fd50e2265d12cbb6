/// <summary>
/// 特殊怪物类型; each value is the index of its prefab in DreamVillageController.specialMonsterPrefabs
/// (index 1 is the totem prefab).
/// </summary>
public enum SpecialMonsterCategory
{
    Rabbit = 0,
    Bear = 2,
    EmployStoreMan = 3,
    EmployMage = 4,
    EmployElves = 5
}
