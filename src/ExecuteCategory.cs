/// <summary>
/// Buff 执行方式：单次 or 周期
/// </summary>
public enum ExecuteCategory
{
    单次,
    周期
}
