/// <summary>
/// 攻击类型 (read from data, no member is tested by the code)
/// </summary>
public enum AttackCategory
{
    Normal
}
