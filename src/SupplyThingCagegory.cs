/// <summary>
/// 掉落物类型
/// </summary>
public enum SupplyThingCagegory
{
    Gold,
    Wood,
    Equipment
}
