using System.Collections.Generic;
/// <summary>
/// Shop row (Data/ShopData.json) with its categories.
/// </summary>
public class ShopData
{
    public int ID { get; set; }
    public string Title { get; set; }
    public List<SellCategory> SellCategories { get; set; }
}
