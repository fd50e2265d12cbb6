/// <summary>
/// 游戏难度
/// </summary>
public enum GameMode
{
    Normal,
    Hard,
    Purgatory
}
