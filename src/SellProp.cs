/// <summary>
/// 商店道具 inside SellCategory.
/// </summary>
public class SellProp
{
    public int PropID { get; set; }
}
