/*
 * Static fields keep the mode, language, hero choice and load flag across scene loads.
 * SaveProgress collects the level state from scene objects found by tag, by name or by type. It
 * skips any part whose object is missing and writes the result through GameData. GetProgress and
 * the user-data methods read back those JSON files in persistentDataPath.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Global state kept between scenes: mode, language, hero, save game and settings.
/// </summary>
public static class GlobalManager
{
    public static GameMode gameMode = GameMode.Normal;
    public static LanguageCategory language = LanguageCategory.ChineseSimplified;
    //0 warrior, 1 archer, 2 wizard
    public static int characterID;
    //DreamVillage restores ProgressData when true
    public static bool isLoadProgress;

    /// <summary>
    /// Both loaders pass the scene name straight to SceneManager.LoadScene.
    /// </summary>
    public static void loadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public static void loadSceneLoading(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public static ProgressData GetProgress()
    {
        return GameData.getData<ProgressData>();
    }

    /// <summary>
    /// Saves the running DreamVillage level: hero, goddess, skills, quick bar, wild spawn points, wave, purse, mode and hero.
    /// </summary>
    public static void SaveProgress()
    {
        ProgressData pd = new ProgressData();

        // Without a "Player" object or its Character, pd.Character stays unset.
        GameObject hero = GameObject.FindGameObjectWithTag("Player");
        Character character = hero != null ? hero.GetComponent<Character>() : null;
        if (character != null)
        {
            ProgressCharacterData cd = new ProgressCharacterData();
            cd.Level = character.Level;
            cd.Experience = character.Experience;
            cd.HP = character.HP;
            cd.MP = character.MP;
            cd.BaseData = character.baseData;
            cd.Abilitys = new List<ProgressAbilityData>();
            foreach (Ability ability in character.Abilitys)
            {
                // Only the category ID and level are kept, the two values Ability.getSingle takes.
                cd.Abilitys.Add(new ProgressAbilityData() { CategoryID = ability.AbilityCategory.ID, Level = ability.Level });
            }
            //快捷栏（6格，按格子顺序）
            cd.UnitProps = new List<ProgressPropData>();
            GameObject ui = GameObject.Find("UI");
            DreamVillageUIController dui = ui != null ? ui.GetComponent<DreamVillageUIController>() : null;
            if (dui != null && dui.equipmentContentOutside != null)
            {
                // Slots are read in child order, and empty slots are skipped, so the list closes
                // up: slots empty, 5, empty, 8 give two entries.
                foreach (Transform slot in dui.equipmentContentOutside.transform)
                {
                    PropContractionPanelItem item = slot.GetComponent<PropContractionPanelItem>();
                    if (item != null && item.propID > 0)
                    {
                        cd.UnitProps.Add(new ProgressPropData() { PropID = item.propID, PropCount = item.propCount });
                    }
                }
            }
            pd.Character = cd;
        }

        GameObject goddessObject = GameObject.FindGameObjectWithTag("Goddess");
        Goddess goddess = goddessObject != null ? goddessObject.GetComponent<Goddess>() : null;
        if (goddess != null && goddess.BaseData != null)
        {
            // her shop upgrades change only her live stats, and Goddess.Start loads them from BaseData
            UnitData goddessData = (UnitData)goddess.BaseData.Clone();
            goddessData.AttackForce = goddess.AttackForce;
            goddessData.Armor = goddess.Armor;
            goddessData.AttackInterval = goddess.AttackInterval;
            pd.Goddess = new ProgressGoddessData()
            {
                BaseData = goddessData,
                HP = goddess.HP,
                HPBase = goddess.BaseData.HP,
                MP = goddess.MP,
                MPBase = goddess.BaseData.MP,
                Level = goddess.Level,
                Experience = goddess.Experience
            };
        }

        pd.WildSpawnPoints = new List<ProgressWildSpawnPoint>();
        // Every wild point in the scene is recorded. Alive is true only when its current monster
        // has a Unit that is not in Death, so a point with no monster saves false.
        foreach (WildEnemyPoint point in Object.FindObjectsOfType<WildEnemyPoint>())
        {
            Unit monster = point.currentMonster != null ? point.currentMonster.GetComponent<Unit>() : null;
            bool alive = monster != null && monster.UnitState != UnitState.Death;
            pd.WildSpawnPoints.Add(new ProgressWildSpawnPoint() { ID = point.ID, Alive = alive });
        }

        GameObject controller = GameObject.Find("Controller");
        DreamVillageController dvc = controller != null ? controller.GetComponent<DreamVillageController>() : null;
        // Without the controller, the wave, coin and wood fields are left unset.
        if (dvc != null)
        {
            pd.Wave = dvc.wave;
            pd.Coin = dvc.coinCount;
            pd.Wood = dvc.woodCount;
        }
        pd.GameMode = (int)gameMode;
        pd.CharacterID = characterID;

        // Writes ProgressData.json, replacing any earlier save.
        GameData.saveData(pd);
    }

    /// <summary>
    /// Monster strength of the current mode.
    /// </summary>
    public static float GetModeRate()
    {
        // Hard gives 1.5, Purgatory gives 2, and Normal or any other value gives 1.
        switch (gameMode)
        {
            case GameMode.Hard:
                return 1.5f;
            case GameMode.Purgatory:
                return 2f;
            default:
                return 1f;
        }
    }

    public static UserData getUserData()
    {
        UserData userData = GameData.getData<UserData>();
        // When the file is missing, a new UserData is written and read back, so callers always get
        // the value that is on disk.
        if (userData == null)
        {
            GameData.initUserData();
            userData = GameData.getData<UserData>();
        }
        return userData;
    }

    public static void saveUserData(UserData userData)
    {
        GameData.saveData(userData);
    }
}
