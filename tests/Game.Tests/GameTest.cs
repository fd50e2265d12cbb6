using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: its own save folder, an empty engine world, the game's global state as at a first start.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string saveFolder;

    protected GameTest()
    {
        saveFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(saveFolder);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveFolder);
        Engine.Reset();
        Engine.Errors.Clear();
        Scenes.Register();
        GlobalManager.gameMode = GameMode.Normal;
        GlobalManager.language = LanguageCategory.ChineseSimplified;
        GlobalManager.characterID = 0;
        GlobalManager.isLoadProgress = false;
        GameData.dicTextData = null;
        AdvertisingController.advertisingController.adcCache = false;
        AdvertisingController.completeAds = false;
        AudioUtils.isBackGroundMusic = true;
        AudioUtils.isSoundEffect = true;
        // the notice queues are static, as in Unity: a notice cut off by the last test must not block this one
        foreach (Type queue in new[] { typeof(TipsUtils), typeof(TipsManager) })
        {
            queue.GetField("operations", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            queue.GetField("isActive", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }
    }

    /// <summary>Loads a scene and runs its first frame.</summary>
    protected void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>Starts the level with a hero as the character selection does (0 warrior, 1 archer, 2 wizard).</summary>
    protected Character StartLevel(int characterID = 0)
    {
        GlobalManager.characterID = characterID;
        Load("DreamVillage");
        Engine.Step();
        return GameObject.FindGameObjectWithTag("Player").GetComponent<Character>();
    }

    protected static GameObject Find(string nameOrPath)
    {
        return Engine.Find(nameOrPath);
    }

    protected static string TextOf(string nameOrPath)
    {
        return Engine.Find(nameOrPath).GetComponent<UnityEngine.UI.Text>().text;
    }

    public void Dispose()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
        try { Directory.Delete(saveFolder, true); } catch (IOException) { }
    }
}
