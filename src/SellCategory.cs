using System.Collections.Generic;
/// <summary>
/// 商店分类 inside ShopData.
/// </summary>
public class SellCategory
{
    public int ID { get; set; }
    public string Title { get; set; }
    public List<SellProp> SellProps { get; set; }
}
