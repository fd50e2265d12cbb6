/*
 * Builds the title scene in code: a camera, the model spawn point, the character-creation
 * controller and one screen canvas that holds the title button, the logos, the menu, the
 * difficulty picker, the settings and the character selection. Build hands the created buttons,
 * pictures and panels to TitleSceneUIController, CharacterCreationController, MainSetPanel and
 * SelectCharacterPanel through their fields. It then hides the logos, menu, difficulty picker,
 * settings and selection, which leaves the full-screen title button. The audio and character model
 * prefabs are built once and cached in static fields.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene "TitleScene": logo, menu, settings, difficulty picker and character selection.
/// TitleSceneUIController binds Start, Continue, Setting, the difficulties, Cancel and Close itself (OnEnable).
/// </summary>
public static class TitleScene
{
    /// <summary>
    /// Cached prefabs: null until first built, then reused by every later Build.
    /// </summary>
    static GameObject musicPrefab;
    static GameObject soundPrefab;
    static GameObject[] modelPrefabs;

    public static void Build()
    {
        // The camera stands 6 units back and 1.5 up and looks along +z toward ModelPoint at the
        // origin.
        SceneKit.Obj("Main Camera", null, new Vector3(0, 1.5f, -6), typeof(Camera)).tag = "MainCamera";
        var spawnPoint = SceneKit.Obj("ModelPoint", null, Vector3.zero);
        var ccc = SceneKit.Obj("CharacterCreation", null, Vector3.zero).AddComponent<CharacterCreationController>();

        var canvas = SceneKit.Canvas("UI");
        var ui = canvas.AddComponent<TitleSceneUIController>();
        var root = canvas.transform;

        // Nothing in the code calls Display (the editor's intro ended with it): tapping the title screen does.
        var title = SceneKit.Btn("Title", root, 640, 360, ui.Display, "177");
        // Btn makes the button 160 by 40, so the title is widened to the whole screen and a tap
        // anywhere hits it.
        title.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        // This listener is added after Display, so a tap runs Display first and then hides the
        // title.
        title.onClick.AddListener(() => title.gameObject.SetActive(false));

        // 选择难度: logo, menu and difficulty picker
        var main = SceneKit.Ui("Main", root, 0, 0, Screen.width, Screen.height).transform;
        // Both logos share one spot, and the UI controller gets both objects.
        var iconChinese = SceneKit.Picture("LogoChinese", main, 640, 560, "UI/LogoChinese", 400, 160);
        var iconEnglish = SceneKit.Picture("LogoEnglish", main, 640, 560, "UI/LogoEnglish", 400, 160);

        var menu = SceneKit.Ui("Menu", main, 640, 300, 300, 300).transform;
        ui.start = SceneKit.Btn("Start", menu, 0, 60, null, "100");
        ui.btnContinue = SceneKit.Btn("Continue", menu, 0, 0, null, "101");
        ui.setup = SceneKit.Btn("Setting", menu, 0, -60, null, "102");

        var difficulty = SceneKit.Ui("Difficulty", main, 640, 300, 600, 300).transform;
        ui.ordinaryDifficulty = SceneKit.Btn("Normal", difficulty, -200, 40, null, "107");
        ui.difficultyDifficulty = SceneKit.Btn("Hard", difficulty, 0, 40, null, "108");
        ui.purgatoryDifficulty = SceneKit.Btn("Purgatory", difficulty, 200, 40, null, "109");
        // The locks lie exactly over the Hard and Purgatory buttons, at 40 by 40.
        ui.difficultyLockDifficulty = SceneKit.Picture("HardLock", difficulty, 0, 40, "UI/Lock", 40, 40);
        ui.difficultyLockpurgatory = SceneKit.Picture("PurgatoryLock", difficulty, 200, 40, "UI/Lock", 40, 40);
        ui.cnncel = SceneKit.Btn("Cancel", difficulty, 0, -60, null, "110");

        // 设置
        ui.background = SceneKit.Picture("Background", root, 640, 360, "UI/SettingBackground", Screen.width, Screen.height);
        var settingPanel = SceneKit.Ui("SettingPanel", root, 640, 360, 600, 400);
        settingPanel.AddComponent<MainSetPanel>().title = ui;
        var setting = settingPanel.transform;
        var music = SceneKit.Btn("Music", setting, -100, 120, ui.Music, "103");
        // The check picture is a child 100 px right of its button, so it moves with the button.
        ui.imagea = SceneKit.Picture("MusicOn", music.transform, 100, 0, "UI/Check", 30, 30);
        var sound = SceneKit.Btn("Sound", setting, 100, 120, ui.Sound, "104");
        ui.imageb = SceneKit.Picture("SoundOn", sound.transform, 100, 0, "UI/Check", 30, 30);
        // The ToggleGroup keeps at most one of Fixed and Free on.
        var group = SceneKit.Ui("Joystick", setting, 0, 40, 300, 40).AddComponent<ToggleGroup>();
        ui.rockerControl1 = SceneKit.Check("Fixed", group.transform, -100, 0);
        ui.rockerControl2 = SceneKit.Check("Free", group.transform, 100, 0);
        foreach (var toggle in new[] { ui.rockerControl1, ui.rockerControl2 })
        {
            SceneKit.Label("Text", toggle.transform, 60, 0, "", toggle == ui.rockerControl1 ? "122" : "123");
            // Free is the scene state, as the default PlayerPrefs "RockerControl" 2.
            toggle.isOn = toggle == ui.rockerControl2;
            // isOn is set before the group and the listener are added, so building the scene fires
            // no RockerControl call.
            toggle.group = group;
            // The listener ignores isOn: each change on either toggle calls RockerControl.
            toggle.onValueChanged.AddListener(isOn => ui.RockerControl());
        }
        var msp = settingPanel.GetComponent<MainSetPanel>();
        // Each button passes its LanguageCategory as an int to the shared MainSetPanel.
        SceneKit.Btn("Chinese", setting, -100, -40, () => msp.SwitchLanguage((int)LanguageCategory.ChineseSimplified), "105");
        SceneKit.Btn("English", setting, 100, -40, () => msp.SwitchLanguage((int)LanguageCategory.English), "106");
        ui.settingDown = SceneKit.Btn("Close", setting, 0, -140, null, "116");

        // 选择人物
        var choice = SceneKit.Ui("SelectCharacter", root, 0, 0, Screen.width, Screen.height);
        var scp = choice.AddComponent<SelectCharacterPanel>();
        var select = choice.transform;
        scp.ccc = ccc;
        scp.heroName = SceneKit.Label("HeroName", select, 1000, 560);
        scp.PersonageIntroduction = SceneKit.Label("Introduction", select, 1000, 400);
        // The indices 0, 1 and 2 match the order of the model prefabs handed to ccc below.
        SceneKit.Btn("Warrior", select, 440, 100, () => ccc.SelectOccupation(0), "130");
        SceneKit.Btn("Archer", select, 640, 100, () => ccc.SelectOccupation(1), "131");
        SceneKit.Btn("Wizard", select, 840, 100, () => ccc.SelectOccupation(2), "132");
        SceneKit.Btn("Back", select, 100, 660, ui.ReturnInterface, "111");
        // Confirm and Ads share one spot, and both are handed to ccc as objects.
        var confirm = SceneKit.Btn("Confirm", select, 1100, 100, scp.Jump, "112");
        var ads = SceneKit.Btn("Ads", select, 1100, 100, ui.ClickAds, "126");
        // The ad count label sits inside the ad button, 40 px above its centre.
        ccc.text_ads = SceneKit.Label("AdsCount", ads.transform, 0, 40);
        // The countdown after an ad: outside the ad button, which an ad that unlocks the hero hides.
        ui.adsText = SceneKit.Label("AdsTime", select, 1100, 40);

        // The clips go in this order: title music, select, confirm, click.
        ccc.cuttingAudios = new[]
        {
            SceneKit.Asset<AudioClip>("Audio/TitleMusic"),
            SceneKit.Asset<AudioClip>("Audio/Select"),
            SceneKit.Asset<AudioClip>("Audio/Confirm"),
            SceneKit.Asset<AudioClip>("Audio/Click"),
        };
        ccc.characterPrefabs = ModelPrefabs();
        ccc.spawnPoint = spawnPoint.transform;
        ccc.selectCharacterPanel = scp;
        ccc.adsButton = ads.gameObject;
        ccc.confirmButton = confirm.gameObject;

        ui.iconChinese = iconChinese.gameObject;
        ui.iconEnglish = iconEnglish.gameObject;
        ui.settingButton = menu.gameObject;
        ui.selectionDifficulty = difficulty.gameObject;
        ui.settingPanel = settingPanel;
        ui.choiceDifficulty = main.gameObject;
        ui.choiceCharacters = choice;
        ui.ccc = ccc;
        // The fields named musicSprite and soundSprite receive the audio source prefabs.
        ui.musicSprite = MusicPrefab();
        ui.soundSprite = SoundPrefab();

        // Shown later: Display opens the menu, Setup the settings, JumpInterface the character selection.
        foreach (var go in new GameObject[] { iconChinese.gameObject, iconEnglish.gameObject, menu.gameObject,
            difficulty.gameObject, ui.background.gameObject, settingPanel, choice })
        {
            // main itself stays active; only the children listed here are hidden.
            go.SetActive(false);
        }
    }

    /// <summary>The music and sound sources (tags "Music" / "Sound"), kept across scene loads.</summary>
    public static GameObject MusicPrefab()
    {
        return AudioPrefab(ref musicPrefab, "MusicSource", "Music");
    }

    public static GameObject SoundPrefab()
    {
        return AudioPrefab(ref soundPrefab, "SoundSource", "Sound");
    }

    /// <summary>
    /// The ref parameter lets both public getters share this builder while each caches into its own
    /// field, so the builder runs at most once per field.
    /// </summary>
    static GameObject AudioPrefab(ref GameObject prefab, string name, string tag)
    {
        if (prefab == null)
        {
            prefab = Engine.Prefab(name, root =>
            {
                root.tag = tag;
                // Only the music source loops.
                root.AddComponent<AudioSource>().loop = tag == "Music";
                // KeepOnLoad lets each copy of these sources outlive the title scene.
                root.AddComponent<KeepOnLoad>();
            });
        }
        return prefab;
    }

    static GameObject[] ModelPrefabs()
    {
        if (modelPrefabs == null)
        {
            // The order fixes the index: 0 warrior, 1 archer, 2 wizard.
            var names = new[] { "WarriorModel", "ArcherModel", "WizardModel" };
            modelPrefabs = new GameObject[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                modelPrefabs[i] = Engine.Prefab(names[i], root =>
                {
                    // Each model gets only an Animator, each with its own new hero controller.
                    root.AddComponent<Animator>().runtimeAnimatorController = SceneKit.HeroAnimator();
                });
            }
        }
        return modelPrefabs;
    }
}
