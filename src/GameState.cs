/// <summary>
/// 关卡状态
/// </summary>
public enum GameState
{
    Run,
    End
}
