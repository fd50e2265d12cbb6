/// <summary>
/// 单位阵营：正义 = 己方，邪恶 = 敌方
/// </summary>
public enum UnitGroup
{
    正义,
    邪恶
}
