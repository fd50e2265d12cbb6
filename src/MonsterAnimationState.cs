/// <summary>
/// Monster and goddess animation states (Enemy.SetAnimationState "Int" values; Goddess maps its own).
/// </summary>
public enum MonsterAnimationState
{
    Idle = 0,
    Attack = 1,
    Death = 2,
    Walk = 3,
    Skill = 4,
    Victory = 5
}
