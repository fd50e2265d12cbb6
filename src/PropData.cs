using System.Collections.Generic;
/// <summary>
/// Item row (Data/PropData.json); Library is the Prop subclass name.
/// </summary>
public class PropData
{
    public int ID { get; set; }
    public string Title { get; set; }
    public string Icon { get; set; }
    public string Description { get; set; }
    public string Library { get; set; }
    public PropPrice Price { get; set; }
    public bool IsUse { get; set; }
    public int PropCategory { get; set; }
    public object[] Params { get; set; }
    public double CoolingTime { get; set; }
    //合成所需的道具编号
    public List<int> Combines { get; set; }
}
