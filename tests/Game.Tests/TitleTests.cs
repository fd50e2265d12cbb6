/*
 * Drives the title flow end to end through the test engine. Each test loads a scene, clicks
 * objects by name and checks scene names, shown objects, texts and stored data. SaveUser edits the
 * stored user record before OpenTitle, so the reopened title reads the new values. Tests share
 * global state: GlobalManager.gameMode, the UI culture, PlayerPrefs and the advertising flags. The
 * culture and the ad flags are put back in finally blocks, so a throwing click cannot leave them
 * changed. Every test ends by asserting that the engine logged no errors.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Opening, title screen, settings, language, new game, character selection, continue.</summary>
public class TitleTests : GameTest
{
    /// <summary>Opens the title and taps the screen for the menu.</summary>
    void OpenTitle()
    {
        Load("TitleScene");
        Engine.Click(Find("Title"));
    }

    /// <summary>
    /// A null from Find counts as not shown, and every False check of Shown rests on that.
    /// </summary>
    static bool Shown(string name)
    {
        return Find(name) != null;
    }

    /// <summary>
    /// Reads the stored record, lets the caller edit it in place, then writes it back, so the edit
    /// is saved before the next scene opens.
    /// </summary>
    static void SaveUser(System.Action<UserData> change)
    {
        UserData ud = GlobalManager.getUserData();
        change(ud);
        GlobalManager.saveUserData(ud);
    }

    [Fact]
    public void Opening_opens_the_title_after_21_seconds()
    {
        Load("CG");
        // Twenty seconds is short of the opening's end, so CG is still loaded. The further 1.5 s
        // passes the 21 s mark, so the two checks bracket the switch.
        Engine.Run(20f);
        Assert.Equal("CG", Engine.LoadedScene);
        Engine.Run(1.5f);
        Assert.Equal("TitleScene", Engine.LoadedScene);
        Assert.True(Shown("Title"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Title_screen_follows_the_system_language_and_the_saved_settings()
    {
        // First start on a Chinese system: user data made, the language stored
        CultureInfo culture = CultureInfo.CurrentUICulture;
        // Forcing zh-CN makes the first start detect Chinese. The culture is restored in finally
        // even if OpenTitle throws.
        CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
        try
        {
            OpenTitle();
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
        // The first start writes IsStart 1 and the detected ChineseSimplified language to the
        // stored record.
        UserData ud = GameData.getData<UserData>();
        Assert.Equal(1, ud.IsStart);
        Assert.Equal((int)LanguageCategory.ChineseSimplified, ud.Language);
        Assert.True(Shown("LogoChinese"));
        // No progress has been saved yet, so Continue is disabled.
        Assert.False(Find("Continue").GetComponent<Button>().enabled);
        Engine.Click(Find("Setting"));
        Assert.True(Shown("MusicOn"));
        Assert.True(Shown("SoundOn"));
        Assert.True(Find("Free").GetComponent<Toggle>().isOn);
        // Defaults are music on, sound on and the free joystick, stored as RockerControl 2. Fixed
        // is stored as 1, as the settings test shows.
        Assert.Equal(2, PlayerPrefs.GetInt("RockerControl"));

        // Next start: English, music and sound off, fixed joystick, a saved game
        SaveUser(u => { u.Language = (int)LanguageCategory.English; u.Music = 1; u.Sound = 1; });
        PlayerPrefs.SetInt("RockerControl", 1);
        // Any saved ProgressData is enough to enable Continue.
        GameData.saveData(new ProgressData() { Wave = 2 });
        // Nulls the text table held in GameData before reopening, so the Chinese texts from the
        // first start are not kept.
        GameData.dicTextData = null;
        OpenTitle();
        Assert.True(Shown("LogoEnglish"));
        Assert.False(Shown("LogoChinese"));
        Assert.True(Find("Continue").GetComponent<Button>().enabled);
        Engine.Click(Find("Setting"));
        Assert.False(Shown("MusicOn"));
        Assert.False(Shown("SoundOn"));
        Assert.True(Find("Fixed").GetComponent<Toggle>().isOn);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Settings_switch_music_sound_and_joystick_mode()
    {
        OpenTitle();
        AudioSource music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Engine.Click(Find("Setting"));
        // The settings panel replaces the menu until Close is clicked.
        Assert.False(Shown("Menu"));
        Engine.Click(Find("Music"));
        Assert.False(music.isPlaying);
        Assert.False(Shown("MusicOn"));
        Assert.Equal(1, GameData.getData<UserData>().Music);
        Engine.Click(Find("Music"));
        Assert.True(music.isPlaying);

        Engine.Click(Find("Sound"));
        Assert.False(Shown("SoundOn"));
        Assert.Equal(1, GameData.getData<UserData>().Sound);
        Engine.Click(Find("Sound"));
        Assert.True(Shown("SoundOn"));

        // Fixed and Free act as a pair. Choosing one stores 1 or 2 and clears the other toggle.
        Engine.Click(Find("Fixed"));
        Assert.Equal(1, PlayerPrefs.GetInt("RockerControl"));
        Assert.False(Find("Free").GetComponent<Toggle>().isOn);
        Engine.Click(Find("Free"));
        Assert.Equal(2, PlayerPrefs.GetInt("RockerControl"));

        Engine.Click(Find("Close"));
        Assert.True(Shown("Menu"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Language_relocalises_texts_swaps_logo_and_is_saved()
    {
        // IsStart 1 marks the first start as done, so the stored language is expected to apply
        // instead of the system culture.
        SaveUser(u => { u.IsStart = 1; u.Language = (int)LanguageCategory.ChineseSimplified; });
        OpenTitle();
        Assert.Equal("开始游戏", TextOf("Start/Text"));
        Engine.Click(Find("Setting"));
        // Choosing a language closes the settings, which is why Setting is clicked again below.
        // Visible texts change at once.
        Engine.Click(Find("English"));
        Assert.Equal("Start", TextOf("Start/Text"));
        Assert.True(Shown("LogoEnglish"));
        Assert.Equal((int)LanguageCategory.English, GameData.getData<UserData>().Language);

        Engine.Click(Find("Setting"));
        Engine.Click(Find("Chinese"));
        Assert.Equal("开始游戏", TextOf("Start/Text"));
        Assert.True(Shown("LogoChinese"));
        Assert.Equal((int)LanguageCategory.ChineseSimplified, GameData.getData<UserData>().Language);
        // Texts hidden at the switch follow too
        Engine.Click(Find("Start"));
        Assert.Equal("战士", TextOf("Warrior/Text"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void New_game_picks_a_difficulty_once_Hard_is_unlocked()
    {
        // Hard locked: Start goes straight to the character selection in Normal
        GlobalManager.gameMode = GameMode.Purgatory;
        // Presetting Purgatory proves that Start sets Normal itself, rather than Normal being a
        // leftover value.
        OpenTitle();
        Engine.Click(Find("Start"));
        Assert.False(Shown("Difficulty"));
        Assert.True(Shown("SelectCharacter"));
        Assert.Equal(GameMode.Normal, GlobalManager.gameMode);

        // PassGameMode 1 unlocks Hard only. Hard's lock goes while Purgatory's stays, and Cancel
        // returns to the menu without choosing a mode.
        SaveUser(u => u.PassGameMode = 1);
        OpenTitle();
        Engine.Click(Find("Start"));
        Assert.False(Shown("HardLock"));
        Assert.True(Shown("PurgatoryLock"));
        Engine.Click(Find("Cancel"));
        Assert.True(Shown("Menu"));
        Engine.Click(Find("Start"));
        Engine.Click(Find("Hard"));
        Assert.Equal(GameMode.Hard, GlobalManager.gameMode);
        Assert.True(Shown("SelectCharacter"));

        // PassGameMode 2 also lifts the Purgatory lock.
        SaveUser(u => u.PassGameMode = 2);
        OpenTitle();
        Engine.Click(Find("Start"));
        Assert.False(Shown("PurgatoryLock"));
        Engine.Click(Find("Purgatory"));
        Assert.Equal(GameMode.Purgatory, GlobalManager.gameMode);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Character_selection_shows_heroes_unlocks_by_ad_and_starts_the_level()
    {
        SaveUser(u => { u.IsStart = 1; u.Language = (int)LanguageCategory.ChineseSimplified; });
        OpenTitle();
        Engine.Click(Find("Start"));
        // The Warrior is selected first and is already available, so Confirm shows.
        Assert.True(Shown("WarriorModel(Clone)"));
        Assert.Equal("战士", TextOf("HeroName"));
        Assert.Equal(GameData.getText("Intro1"), TextOf("Introduction"));
        Assert.True(Shown("Confirm"));

        Engine.Click(Find("Archer"));
        Engine.Step();
        Assert.True(Shown("ArcherModel(Clone)"));
        Assert.Equal("弓箭手", TextOf("HeroName"));
        Assert.False(Shown("Confirm"));
        // The archer is locked: no ads out of the 5 needed have been watched, so Confirm is
        // hidden.
        Assert.Equal("0/5", TextOf("AdsCount"));

        // No ad loaded: the tip, nothing unlocked
        Engine.Click(Find("Ads"));
        Assert.Equal("广告未加载！", Tip);
        Engine.Step();
        Assert.False(Shown("Confirm"));

        // A watched ad unlocks the archer and starts the 5 s countdown
        AdvertisingController.advertisingController.adcCache = true;
        AdvertisingController.completeAds = true;
        try
        {
            // One completed ad with a cached ad is enough to unlock the archer.
            Engine.Click(Find("Ads"));
        }
        finally
        {
            AdvertisingController.advertisingController.adcCache = false;
            AdvertisingController.completeAds = false;
        }
        Engine.Step();
        // A single ad sets ArrowAds straight to 5, the full count shown as "0/5" before.
        Assert.Equal(5, GameData.getData<UserData>().ArrowAds);
        Assert.True(Shown("Confirm"));
        // The countdown from 5 s has started by the time of the Step, so any value from 00:00 to
        // 00:04 is accepted.
        Assert.Matches("^00:0[0-4]$", TextOf("AdsTime"));

        // Back returns to Main. Reopening the selection shows the archer unlocked, so Confirm
        // works and loads the level.
        Engine.Click(Find("Back"));
        Assert.True(Shown("Main"));
        Engine.Click(Find("Start"));
        Engine.Click(Find("Archer"));
        Engine.Click(Find("Confirm"));
        Engine.Step();
        Assert.Equal("DreamVillage", Engine.LoadedScene);
        Assert.Equal(2, GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().ID);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Continue_restores_the_saved_game()
    {
        // No save: Continue does nothing
        OpenTitle();
        // Without a save, Continue stays disabled and the title scene remains.
        Engine.Click(Find("Continue"));
        Engine.Step();
        Assert.Equal("TitleScene", Engine.LoadedScene);

        // A game in progress, saved from the pause menu
        hero = StartLevel(1);
        Dvc.wave = 4;
        hero.AddExperience(350);
        Engine.Click(Find("SkillUp1"));
        Dvc.AddCoin(5000);
        Dvc.AddWood(300);
        OpenShop(2);
        Buy(30, 30, 43, 44, 46);                    // potions, and the goddess's attack, armour and attack speed
        OpenShop(1);
        Buy(1);
        Engine.Click(Find("CloseShop"));
        hero.HP = 200;
        Goddess.localGoddess.TakeDamage(500, null);
        WildEnemyPoint wild = Object.FindObjectOfType<WildEnemyPoint>();
        wild.currentMonster.GetComponent<Unit>().TakeDamage(100000, hero);
        // Snapshots taken before saving: hero and goddess stats, the Bar value and the gold text.
        // They are compared after continuing.
        string stats = Stats(hero) + " | " + Stats(Goddess.localGoddess), bar = Bar, gold = TextOf("Gold");
        int experience = hero.Experience;
        // SaveAndContinue resets the character and switches to Hard, so matching hero, mode and
        // values afterwards can only come from the save.
        SaveAndContinue();
        Assert.Equal(2, hero.ID);
        Assert.Equal(GameMode.Normal, GlobalManager.gameMode);
        // The 350 experience leaves the hero at level 3, and the skill point spent shows as level
        // 1 in slot 1.
        Assert.Equal(3, hero.Level);
        Assert.Equal(experience, hero.Experience);
        Assert.Equal(string.Format(GameData.getText("23"), 4), TextOf("Wave"));
        Assert.Equal(gold, TextOf("Gold"));
        Assert.Equal("1", TextOf("SkillSlot1/Level"));
        Assert.Equal(bar, Bar);
        Assert.Equal(stats, Stats(hero) + " | " + Stats(Goddess.localGoddess));
        // Only the point whose monster was killed stays empty; every other wild point has its
        // monster again.
        foreach (WildEnemyPoint point in Object.FindObjectsOfType<WildEnemyPoint>())
        {
            Assert.Equal(point.ID != wild.ID, point.currentMonster != null);
        }

        // A save cannot hold the revive countdown: a hero saved dead comes back revived
        hero.TakeDamage(1000000, null);
        SaveAndContinue();
        // A single tuple compares state, HP and MP, expecting Idle with the full base HP and MP.
        Assert.Equal((UnitState.Idle, hero.baseData.HP, hero.baseData.MP), (hero.UnitState, hero.HP, hero.MP));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Saves from the pause menu, then continues from the title in another mode and hero.</summary>
    void SaveAndContinue()
    {
        Engine.Click(Find("Set"));
        // The Step lets the pause menu appear before Save is clicked.
        Engine.Step();
        Engine.Click(Find("Save"));
        Assert.Equal("已保存！", Tip);
        // Clearing characterID and setting Hard make the restored hero and Normal mode provable
        // results of the save.
        GlobalManager.characterID = 0;
        GlobalManager.gameMode = GameMode.Hard;
        OpenTitle();
        Engine.Click(Find("Continue"));
        Engine.Step();
        Engine.Step();
        Assert.Equal("DreamVillage", Engine.LoadedScene);
        // Re-reads the hero from the new scene, since the earlier reference belonged to the scene
        // that was replaced.
        hero = Character.localCharacter;
    }
}
