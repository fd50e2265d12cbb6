/// <summary>
/// Hero animation states; the values are the Animator "Int" parameter Character.SetAnimationState sets.
/// </summary>
public enum HeroAnimationState
{
    Idle = 0,
    Walk = 2,
    Death = 3,
    Shoot = 4,
    Skill = 10,
    Attack = 100,
    Critical = 110
}
