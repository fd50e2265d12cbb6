using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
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

    static readonly string[] stores = { "EquipmentStore", "PharmacyStore", "BookStore", "MercenaryStore" };
    protected Character hero;

    protected DreamVillageController Dvc { get { return Find("Controller").GetComponent<DreamVillageController>(); } }
    protected DreamVillageUIController Ui { get { return Find("UI").GetComponent<DreamVillageUIController>(); } }

    protected static string Tip
    {
        get { return GameObject.FindGameObjectsWithTag("Tips").Last().GetComponentInChildren<Text>().text; }
    }

    /// <summary>The quick bar (or the shop's copy of it): "propID" or "propIDxcount" per slot.</summary>
    protected string Bar { get { return Slots(false); } }

    protected string Slots(bool shop)
    {
        var slots = shop
            ? Ui.shopPanel.GetComponentsInChildren<ShopPanelPropPanelItem>(true).Select(s => (s.propID, s.propCount))
            : Ui.equipmentContentOutside.GetComponentsInChildren<PropContractionPanelItem>().Select(s => (s.propID, s.propCount));
        return string.Join(" ", slots.Select(s => s.propID > 0 && s.propCount > 1 ? s.propID + "x" + s.propCount : s.propID.ToString()));
    }

    /// <summary>Walks the hero into shop 1..4 (equipment, pharmacy, book, mercenary) and opens it.</summary>
    protected void OpenShop(int store)
    {
        if (Ui.shopPanel.activeSelf)
        {
            Engine.Click(Find("CloseShop"));
        }
        hero.transform.position = new Vector3(0, 0, -4);
        Engine.Step();
        hero.transform.position = Find(stores[store - 1]).transform.position;
        Engine.Step();
        Engine.Click(Find("Shop"));
        Engine.Step();
    }

    /// <summary>Clicks the category holding the item, then the item.</summary>
    protected void Select(int propID)
    {
        var category = GameData.getSingleData<ShopData>(Ui.storeID).SellCategories.First(c => c.SellProps.Any(p => p.PropID == propID));
        Engine.Click(Find("Category" + category.ID));
        Engine.Click(Find("Items").GetComponentsInChildren<ShopPanelCommodityButton>().Last(b => b.ID == propID).gameObject);
    }

    /// <summary>Selects and buys each item in turn.</summary>
    protected void Buy(params int[] propIDs)
    {
        foreach (int id in propIDs)
        {
            Select(id);
            Engine.Click(Find("Buy"));
        }
    }

    protected void Sell(int slot)
    {
        Engine.Step();
        Engine.Click(Find("ShopSlot" + slot));
        Engine.Click(Find("Sell"));
    }

    /// <summary>Starts the level as Continue does with a save at that wave.</summary>
    protected void StartAtWave(int wave)
    {
        GameData.saveData(new ProgressData { Wave = wave, Coin = 300 });
        GlobalManager.isLoadProgress = true;
        hero = StartLevel(0);
    }

    protected void CloseSpawnPoints()
    {
        foreach (var point in Dvc.spawnPoints)
        {
            point.isOpen = false;
        }
    }

    protected Unit Spawn(int monsterID, Vector3 at)
    {
        return SpawnPoint.Spawner(monsterID, Dvc.monsterListPrefab[monsterID - 1], at).GetComponent<Unit>();
    }

    /// <summary>The monster of wild point n, null when it has none.</summary>
    protected static Enemy Wild(int n)
    {
        var monster = Find("WildEnemyPoint" + n).GetComponent<WildEnemyPoint>().currentMonster;
        return monster == null ? null : monster.GetComponent<Enemy>();
    }

    protected static void KillWave()
    {
        foreach (var unit in DreamVillageController.enemys.Where(u => !(u is WildEnemy)).ToArray())
        {
            unit.TakeDamage(1000000, null);
        }
    }

    /// <summary>The stats a save must keep, in one line.</summary>
    protected static string Stats(Unit u)
    {
        return string.Format("AF {0} Ar {1:F2} AI {2:F2} BS {3:F2} P {4} A {5} I {6} HP {7}/{8} MP {9}/{10} SC {11} CP {12} MS {13:F2}",
            u.AttackForce, u.Armor, u.AttackInterval, u.BloodSuckRate, u.Power, u.Agile, u.Intelligence,
            u.HP, u.baseData.HP, u.MP, u.baseData.MP, u.SuppressionCount, u.CriticalPool.Count, u.MoveSpeed);
    }

    public void Dispose()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
        try { Directory.Delete(saveFolder, true); } catch (IOException) { }
    }
}
