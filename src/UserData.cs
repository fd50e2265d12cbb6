using System;
/// <summary>
/// Settings saved as UserData.json in Application.persistentDataPath.
/// </summary>
public class UserData
{
    //LanguageCategory
    public int Language { get; set; }
    //0 = first start
    public int IsStart { get; set; }
    //highest unlocked GameMode
    public int PassGameMode { get; set; }
    //0 = on, 1 = off
    public int Music { get; set; }
    public int Sound { get; set; }
    public DateTime ArrowDateTime { get; set; }
    public DateTime WizardDateTime { get; set; }
    public int ArrowAds { get; set; }
    public int WizardAds { get; set; }
}
