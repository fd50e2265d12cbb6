/// <summary>
/// 道具类型
/// </summary>
public enum PropCategory
{
    // Takes effect when bought and is never stored, so it can be bought with a full bar.
    Fix = 0,
    // Stackable, used from the quick bar.
    Drug = 1,
    // Worn in a slot; InstallExecute / UnInstallExecute.
    Equipment = 2
}
