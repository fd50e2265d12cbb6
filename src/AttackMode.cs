/// <summary>
/// 攻击方式。Sword is the melee value Normal under the name Character.HeroState animates.
/// </summary>
public enum AttackMode
{
    Normal = 0,
    Sword = Normal,
    Magic = 1,
    Arrow = 2
}
