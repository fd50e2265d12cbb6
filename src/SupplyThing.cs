/// <summary>
/// 掉落物: Probability 0..1, ID the PropData row for equipment.
/// </summary>
public class SupplyThing
{
    public int ID { get; set; }
    public int SupplyThingCagegory { get; set; }
    public float Probability { get; set; }
    public int Count { get; set; }
}
