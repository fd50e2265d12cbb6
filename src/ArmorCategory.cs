/// <summary>
/// 护甲类型 (read from data, no member is tested by the code)
/// </summary>
public enum ArmorCategory
{
    Normal
}
