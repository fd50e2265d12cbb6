using UnityEngine;

/// <summary>
/// What RewardsPanelController.Show displays.
/// </summary>
public class RewardContent
{
    public string Title { get; set; }
    public string Tip { get; set; }
    public Sprite Icon { get; set; }
}
