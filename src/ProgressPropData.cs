/// <summary>
/// 道具存档: one filled quick-bar slot.
/// </summary>
public class ProgressPropData
{
    public int PropID { get; set; }
    public int PropCount { get; set; }
}
