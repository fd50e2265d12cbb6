/// <summary>
/// 常量
/// </summary>
public static class GameConsts
{
    /// <summary>
    /// Experience needed to leave level n is EXPERIENCE_STORE[n - 1]; max level = Length + 1 (25).
    /// </summary>
    public static int[] EXPERIENCE_STORE =
    {
        100, 200, 300, 400, 500, 650, 800, 950,
        1100, 1300, 1500, 1700, 1900, 2150, 2400, 2650,
        2900, 3200, 3500, 3800, 4100, 4450, 4800, 5200
    };
}
