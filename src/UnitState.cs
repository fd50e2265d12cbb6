/// <summary>
/// 单位状态
/// </summary>
public enum UnitState
{
    Idle,
    Walk,
    Attack,
    Skill,
    Death,
    Stop,
    Victory
}
