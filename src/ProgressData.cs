using System.Collections.Generic;
/// <summary>
/// Saved game (ProgressData.json in Application.persistentDataPath), written by GlobalManager.SaveProgress.
/// </summary>
public class ProgressData
{
    public ProgressGoddessData Goddess { get; set; }
    public ProgressCharacterData Character { get; set; }
    public List<ProgressWildSpawnPoint> WildSpawnPoints { get; set; }
    public int Wave { get; set; }
    public int Coin { get; set; }
    public int Wood { get; set; }
    //GameMode
    public int GameMode { get; set; }
    public int CharacterID { get; set; }
}
