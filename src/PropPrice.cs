/// <summary>
/// 价格：金币和木材
/// </summary>
public class PropPrice
{
    public int Coin { get; set; }
    public int Wood { get; set; }
}
