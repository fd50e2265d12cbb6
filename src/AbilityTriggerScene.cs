/// <summary>
/// 技能触发场景 (AbilityCategoryData.TriggerScene)
/// </summary>
public enum AbilityTriggerScene
{
    Active,
    Passive
}
