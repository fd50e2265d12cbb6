/// <summary>
/// 英雄类型：力量，敏捷，智力
/// </summary>
public enum HeroCategory
{
    Power,
    Agile,
    Intelligence
}
