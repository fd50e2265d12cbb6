/*
 * Runs the title screen. Awake initialises user data, picks the system language on first launch
 * and syncs the joystick toggles with PlayerPrefs. Start hides the panels, removes the difficulty
 * locks according to PassGameMode, applies the saved music and sound switches, and enables
 * Continue only when saved progress exists. The start button either opens the difficulty chooser
 * or goes straight to Normal; the chosen mode is stored in GlobalManager.gameMode before the
 * character selection that CharacterCreationController handles. Update shows how long remains
 * before another character-unlock ad can be watched, using timestamps that ClickAds refreshes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

//标题界面
public class TitleSceneUIController : MonoBehaviour
{
  
    /// <summary>
    /// Prefabs that Start instantiates only when no object tagged Sound or Music exists, so
    /// returning to the title does not duplicate them.
    /// </summary>
    public GameObject soundSprite;
    public GameObject musicSprite;

    public Image icon;                          //logo     
    public Image background;                    //背景

    public Button start;                        //开始按钮 
    public Button btnContinue;                  //继续
    public Button setup;                        //设置

    public Button ordinaryDifficulty;           //普通难度
    public Button difficultyDifficulty;         //困难难度
    public Button purgatoryDifficulty;          //炼狱难度
    public Button cnncel;                       //取消

    public GameObject settingButton;            //菜单界面
    public GameObject selectionDifficulty;      //难度选择界面
    public GameObject settingPanel;             //设置面板
    public Button settingDown;

    public Image difficultyLockDifficulty;      //困难模式锁
    public Image difficultyLockpurgatory;       //炼狱模式锁

    /// <summary>
    /// Read only by DifficultyLock: 0 hides both locks, 1 shows only the Hard lock, 2 shows both,
    /// and other values change nothing.
    /// </summary>
    public int unlock;                      //解锁状态

    public GameObject iconChinese;              //图标-中文
    public GameObject iconEnglish;              //图标-英文

    public CharacterCreationController ccc;     //角色控制器
    public GameObject choiceCharacters;         //选择人物
    public GameObject choiceDifficulty;         //选择难度

    /// <summary>
    /// Stays 0 when the key is absent; 1 means fixed and 2 means free, matching the two toggles.
    /// </summary>
    private int rocker;                        //摇杆开关记录
    public Toggle rockerControl1;                 //摇杆控制设置 Fixed
    public Toggle rockerControl2;                 //摇杆控制设置 Free

    /// <summary>
    /// Indicator images that are on while music (imagea) or sound effects (imageb) are enabled.
    /// </summary>
    public Image imagea;
    public Image imageb;

    public Text adsText;

    /// <summary>
    /// Seconds since the current occupation's last ad; keeps its previous value when occupation is
    /// neither 1 nor 2.
    /// </summary>
    private double time;
    private double syTime;                          //剩余时间

    private int min;                                //分钟数
    private int sec;                                //秒数

    /// <summary>
    /// Cached copies of the user-data ad timestamps so that Update does not read user data each
    /// frame; ClickAds refreshes them.
    /// </summary>
    private DateTime arrowTime;
    private DateTime wizaeTime;

    DateTime expiredDate = new DateTime(2019, 12, 30);

    /// <summary>
    /// Awake 初始化数据库
    /// 进行语言判断
    /// </summary>
    protected void Awake()
    {
        // Must run before getUserData, which reads the data it sets up.
        GameData.initUserData();                    //初始化用户数据
        UserData userData = GlobalManager.getUserData();
        // IsStart 0 marks the first launch; the system language is saved once, and later launches
        // use the stored value.
        if (userData.IsStart == 0)
        {
            LanguageCategory languageCategory = LanguageUtils.GetSystemLanguage();
            userData.Language = (int)languageCategory;

            userData.IsStart = 1;
            GlobalManager.saveUserData(userData);
        }

        GlobalManager.language = (LanguageCategory)userData.Language;


        var goddessData = GameData.getSingleData<GoddessData>(1);

        //摇杆开关记录
        if (PlayerPrefs.HasKey("RockerControl"))
        {
            rocker = PlayerPrefs.GetInt("RockerControl");
        }

        // A missing or 0 value stores 2 (free) for later reads; the toggles keep their scene state
        // for this run.
        if (rocker == 0)
        {
            PlayerPrefs.SetInt("RockerControl", 2);
        }
        if (rocker == 1)
        {
            rockerControl1.GetComponent<Toggle>().isOn = true;
            rockerControl2.GetComponent<Toggle>().isOn = false;
        }
        if (rocker == 2)
        {
            rockerControl1.GetComponent<Toggle>().isOn = false;
            rockerControl2.GetComponent<Toggle>().isOn = true;
        }
    }

    /// <summary>
    /// 语言显示图片并检测是否第一次运行
    /// 显示背景音乐和游戏音效图标
    /// </summary>
    protected void Start()
    {
        iconChinese.gameObject.SetActive(false);  //隐藏中文图标
        iconEnglish.gameObject.SetActive(false);  //隐藏英文图标

        choiceCharacters.gameObject.SetActive(false);  //隐藏选择人物
        choiceDifficulty.gameObject.SetActive(true);  //显示选择难度

        // Both locks start visible and are then hidden by progress below.
        difficultyLockDifficulty.gameObject.SetActive(true);             //显示难度锁
        difficultyLockpurgatory.gameObject.SetActive(true);              //显示炼狱锁

        background.gameObject.SetActive(false);              //隐藏背景
        settingButton.gameObject.SetActive(false);                  //难度与菜单面板
        selectionDifficulty.gameObject.SetActive(false);            //难度界面
        settingPanel.gameObject.SetActive(false);                   //隐藏设置面板


        //生成背景音乐和游戏音效图片
        if (GameObject.FindGameObjectWithTag("Sound") == null)
        {
            // Created only if absent, so repeated visits keep a single instance.
            Instantiate(soundSprite);
        }

        if (GameObject.FindGameObjectWithTag("Music") == null)
        {
            Instantiate(musicSprite);
        }


        UserData userData = GlobalManager.getUserData();
        // Example: PassGameMode 1 gives 2, which hides only the Hard lock; 2 gives 3, which hides
        // both locks.
        if (userData.PassGameMode + 1 >= 2)
        {
            difficultyLockDifficulty.gameObject.SetActive(false);             //隐藏难度锁
        }

        if (userData.PassGameMode + 1 >= 3)
        {
            difficultyLockpurgatory.gameObject.SetActive(false);              //隐藏炼狱锁
        }

        //设置开关状态
        if (userData.Music == 0)
        {
            AudioUtils.isBackGroundMusic = true;
            imagea.gameObject.SetActive(true);
        }
        else
        {
            AudioUtils.isBackGroundMusic = false;
            imagea.gameObject.SetActive(false);
        }

        if (userData.Sound == 0)
        {
            AudioUtils.isSoundEffect = true;
            imageb.gameObject.SetActive(true);
        }
        else
        {
            AudioUtils.isSoundEffect = false;
            imageb.gameObject.SetActive(false);
        }

        AudioUtils.playBackGroundMusic(ccc.cuttingAudios[0]);


        //根据进度判断继续按钮
        if (GlobalManager.GetProgress() != null)
        {
            // Disabling the Button component makes it ignore clicks, even though its listener
            // stays bound from OnEnable.
            btnContinue.enabled = true;
        }
        else
        {
            btnContinue.enabled = false;
        }

        arrowTime = userData.ArrowDateTime;
        wizaeTime = userData.WizardDateTime;
    }



    //语言判断 显示相应图片
    public void ShowLogoByLanuage()
    {
        // Only Simplified Chinese gets the Chinese logo; every other language shows the English
        // one.
        if (GlobalManager.language == LanguageCategory.ChineseSimplified)
        {
            iconChinese.SetActive(true);                              //开启图标状态
            iconEnglish.SetActive(false);                             //关闭除开图标状态
        }
        else
        {
            iconChinese.SetActive(false);                              //关闭图标状态
            iconEnglish.SetActive(true);                              //开启英文图标状态
        }
    }

    //摇杆方式切换
    public void RockerControl()
    {


        // Stores 1 when the fixed toggle is on and 2 otherwise; the level UI's Start reads this
        // key to set SnapsToFinger.
        if (rockerControl1.GetComponent<Toggle>().isOn)
        {
            PlayerPrefs.SetInt("RockerControl", 1);
            AudioUtils.playSoundEffect(ccc.cuttingAudios[3]);
        }
        else
        {
            PlayerPrefs.SetInt("RockerControl", 2);
            AudioUtils.playSoundEffect(ccc.cuttingAudios[3]);
        }
    }

    //锁判断
    void DifficultyLock()
    {
        if (unlock == 0)
        {
            difficultyLockDifficulty.gameObject.SetActive(false);             //隐藏难度锁
            difficultyLockpurgatory.gameObject.SetActive(false);              //隐藏炼狱锁
        }
        if (unlock == 1)
        {
            difficultyLockDifficulty.gameObject.SetActive(true);              //显示难度锁
            difficultyLockpurgatory.gameObject.SetActive(false);              //隐藏炼狱锁
        }
        if (unlock == 2)
        {
            difficultyLockDifficulty.gameObject.SetActive(true);              //显示难度锁
            difficultyLockpurgatory.gameObject.SetActive(true);               //显示炼狱锁
        }
    }

    //交互激活
    private void OnEnable()
    {
        // Paired with OnDisable so re-enabling the object does not bind duplicate handlers.
        start.onClick.AddListener(SelectionDifficulty);               //绑定开始按钮点击事件
        setup.onClick.AddListener(Setup);                     //绑定设置按钮点击事件
        btnContinue.onClick.AddListener(Continue);           //绑定继续按钮点击事件

        ordinaryDifficulty.onClick.AddListener(JumpNormal);              //普通难度点击事件
        difficultyDifficulty.onClick.AddListener(JumpHard);
        purgatoryDifficulty.onClick.AddListener(JumpPurgatory);
        cnncel.onClick.AddListener(Cnncel);

        settingDown.onClick.AddListener(SeetingOpen);           //绑定设置确认按钮点击事件
    }

    //交互取消
    private void OnDisable()
    {
        start.onClick.RemoveListener(SelectionDifficulty);               //取消绑定开始按钮点击事件
        setup.onClick.RemoveListener(Setup);                     //取消绑定设置按钮点击事件
        btnContinue.onClick.RemoveListener(Continue);           //取消绑定继续按钮点击事件

        ordinaryDifficulty.onClick.RemoveListener(JumpNormal);              //普通难度点击事件
        difficultyDifficulty.onClick.RemoveListener(JumpHard);
        purgatoryDifficulty.onClick.RemoveListener(JumpPurgatory);
        cnncel.onClick.RemoveListener(Cnncel);

        settingDown.onClick.RemoveListener(SeetingOpen);           //取消绑定设置确认按钮点击事件
    }

    // 难度选择
    private void SelectionDifficulty()
    {AdvertisingController.advertisingController.RecordEvents("登录");
        //判断是否解锁困难难度
        UserData userData = GlobalManager.getUserData();
        // Uses the same unlock test as Start: players who have not unlocked Hard skip the chooser
        // and start Normal directly.
        if (userData.PassGameMode + 1 >= 2)
        {
            AudioUtils.playSoundEffect(ccc.cuttingAudios[3]);               //播放音效
            selectionDifficulty.gameObject.SetActive(true);
            settingButton.gameObject.SetActive(false);
        }
        else
        {
            Jump(GameMode.Normal);
        }
    }

    //取消
    private void Cnncel()
    {
        // Reverses SelectionDifficulty, bringing back the menu buttons.
        AudioUtils.playSoundEffect(ccc.cuttingAudios[3]);               //播放音效
        selectionDifficulty.gameObject.SetActive(false);
        settingButton.gameObject.SetActive(true);
    }

    //关闭难度选择界面
    private void SelectionDifficultyClose()
    {
        AudioUtils.playSoundEffect(ccc.cuttingAudios[3]);               //播放音效
        // Restores the menu by toggling individual buttons rather than the panel objects.
        start.gameObject.SetActive(true);      //显示开始按钮
        setup.gameObject.SetActive(true);      //显示设置按钮
        ordinaryDifficulty.gameObject.SetActive(false);                 //隐藏
        difficultyDifficulty.gameObject.SetActive(false);               //隐藏
        purgatoryDifficulty.gameObject.SetActive(false);                //隐藏
        cnncel.gameObject.SetActive(false);                             //隐藏
    }

    /// <summary>
    /// 前往普通难度
    /// </summary>
    private void JumpNormal()
    {AdvertisingController.advertisingController.RecordEvents("普通难度");
        Jump(GameMode.Normal);                                          //前往目标难度
    }

    /// <summary>
    /// 前往困难模式界面
    /// </summary>
    private void JumpHard()
    {AdvertisingController.advertisingController.RecordEvents("困难难度");
        Jump(GameMode.Hard);                                            //前往目标难度
    }

    /// <summary>
    /// 前往炼狱模式界面
    /// </summary>
    private void JumpPurgatory()
    {AdvertisingController.advertisingController.RecordEvents("炼狱难度");
        Jump(GameMode.Purgatory);                                       //前往目标难度
    }


    /// <summary>
    /// 跳转
    /// </summary>
    /// <param name="gameMode"></param>
    void Jump(GameMode gameMode)
    {
        AudioUtils.playSoundEffect(ccc.cuttingAudios[3]);               //播放音效
        // Stored globally so the level scene can read it; for example, ShowUnlockDifficultyPanel
        // checks it for Purgatory.
        GlobalManager.gameMode = gameMode;

        JumpInterface();
    }

    //跳转界面
    public void JumpInterface()
    {
        choiceDifficulty.gameObject.SetActive(false);                                                           //关闭选择难度
        choiceCharacters.gameObject.SetActive(true);                                                           //显示选择人物
        // Heroes are spawned only once, when prefabs exist and none have been created; later
        // visits reuse the existing objects and only refresh them.
        if (ccc.characterPrefabs.Length >= 1 && ccc.characterObjects.Count == 0)
        {
            ccc.SpawnHero();
            ccc.PersonageConcealment();
        }
        else
        {
            ccc.PersonageConcealment();
        }
    }

    //返回界面
    public void ReturnInterface()
    {
        choiceCharacters.gameObject.SetActive(false);                                                            //关闭选择人物

        choiceDifficulty.gameObject.SetActive(true);                                                            //显示选择难度
        // Spawned characters are hidden, not destroyed, so JumpInterface can reuse them.
        foreach (GameObject ob in ccc.characterObjects)
        {
            ob.gameObject.SetActive(false);
        }
    }

    //设置
    private void Setup()
    {
        AudioUtils.playSoundEffect(ccc.cuttingAudios[3]);               //播放音效
        settingPanel.gameObject.SetActive(true);          //显示设置
        settingButton.gameObject.SetActive(false);                       //隐藏设置与继续按钮
        background.gameObject.SetActive(true);              //显示设置背景
    }

    // 继续游戏
    private void Continue()
    {
        AudioUtils.playSoundEffect(ccc.cuttingAudios[3]);               //播放音效
        // Progress is checked again at click time, and the load flag is set before the scene load
        // is requested.
        if (GameData.getData<ProgressData>() != null)
        {
            GlobalManager.isLoadProgress = true;
            GlobalManager.loadSceneLoading("DreamVillage");
        }
    }

    //角色界面显示图标
    public void Display()
    {
        ShowLogoByLanuage();                                            //显示Logo图片
        // Shows the language-specific logo together with the menu buttons.
        settingButton.gameObject.SetActive(true);                    //显示按钮
    }

    //关闭设置面板
    public void SeetingOpen()
    {
        AudioUtils.playSoundEffect(ccc.cuttingAudios[3]);               //播放音效
        // Reverses Setup: the settings panel and background are hidden and the menu comes back.
        settingPanel.gameObject.SetActive(false);            //隐藏设置面板
        settingButton.gameObject.SetActive(true);                     //显示菜单界面
        background.gameObject.SetActive(false);             //隐藏背景
    }



    //每帧调用
    protected void Update()
    {

        // Occupation 1 uses the arrow timestamp and 2 uses the wizard timestamp.
        switch (ccc.occupation)
        {
            case 1:
                time = (DateTime.Now - arrowTime).TotalSeconds;
                break; 
            case 2:
                time = (DateTime.Now - wizaeTime).TotalSeconds;
                break;
        }

        // Example: last ad 2 s ago gives syTime 3, so min 0 and sec 3 show "00:03"; at 4.6 s, 0.4
        // remains and truncates to "00:00"; after 5 s the text is hidden.
        if (time <= 5)
        {
            adsText.gameObject.SetActive(true);
            syTime = 5 - time;
            min = (int)syTime / 60;
            sec = (int)(syTime - min * 60);
            adsText.text = $"{min:D2}:{sec:D2}";
        }
        else
        {
            adsText.gameObject.SetActive(false);
            adsText.text = "00:00";
        }
    }

    /// <summary>
    /// 点击广告
    /// </summary>
    public void ClickAds()
    {
        AudioUtils.playSoundEffect(ccc.cuttingAudios[3]);   //播放点击音效

        UserData ud = GlobalManager.getUserData();
        // Without a cached ad, only a tip is shown.
        if (AdvertisingController.advertisingController.adcCache)
        {
            double s = 0;

            switch (ccc.occupation)
            {
                case 1:
                    s = (DateTime.Now - ud.ArrowDateTime).TotalSeconds;
                    break;
                case 2:
                    s = (DateTime.Now - ud.WizardDateTime).TotalSeconds;
                    break;
            }

            // Requires the same 5-second gap that Update counts down; a click inside the gap does
            // nothing.
            if (s >= 5)
            {
                AdvertisingController.advertisingController.InitPlayAds(TypesAdvertisements.人物解锁, () =>
                {
                    switch (ccc.occupation)
                    {
                        case 1:
                            // One ad adds 5, so a counter at 0 becomes "5/5" and the unlock event
                            // fires at once. The timestamp and its cached copy are refreshed
                            // together so Update restarts the countdown.
                            ud.ArrowAds += 5;
                            ud.ArrowDateTime = DateTime.Now;
                            arrowTime = ud.ArrowDateTime;
                            ccc.text_ads.text = ud.ArrowAds + "/" + 5;
                            if (ud.ArrowAds >= 5)
                            {
                                AdvertisingController.advertisingController.RecordEvents("人物解锁", "解锁", "弓箭");
                            }
                            break;

                        case 2:
                            ud.WizardAds += 5;
                            ud.WizardDateTime = DateTime.Now;
                            wizaeTime = ud.WizardDateTime;
                            ccc.text_ads.text = ud.WizardAds + "/" + 5;

                            if (ud.WizardAds >= 5)
                            {
                                AdvertisingController.advertisingController.RecordEvents("人物解锁", "解锁", "法师");
                            }
                            break;
                    }

                    // Refreshes the character display, then saves; user data is written only in
                    // the success callback, and the empty failure callback changes nothing.
                    ccc.PersonageConcealment();
                    GlobalManager.saveUserData(ud);
                }, () =>
                {
                });
            }
        }
        else
        {
            TipsUtils.ShowTips("广告未加载！", 10f);                     //提示：广告未加载
        }
    }

    //背景音乐
    public void Music()
    {
        AudioUtils.playSoundEffect(ccc.cuttingAudios[3]);
        UserData user = GlobalManager.getUserData();
        // Flips Music between 0 (on) and 1 (off), stopping or starting the background track to
        // match, and saves the choice.
        if (user != null && user.Music == 0)
        {
            user.Music = 1;
            AudioUtils.isBackGroundMusic = false;
            imagea.gameObject.SetActive(false);
            AudioUtils.stopBackGroundMusic();
        }
        else
        {
            user.Music = 0;
            AudioUtils.isBackGroundMusic = true;
            imagea.gameObject.SetActive(true);
            AudioUtils.playBackGroundMusic(ccc.cuttingAudios[0]);
        }
        GlobalManager.saveUserData(user);
    }

    //游戏音效
    public void Sound()
    {
        UserData user = GlobalManager.getUserData();
        // Flips Sound like Music does, but the click sound plays after the flag has changed.
        if (user != null && user.Sound == 0)
        {
            user.Sound = 1;
            AudioUtils.isSoundEffect = false;
            imageb.gameObject.SetActive(false);
        }
        else
        {
            user.Sound = 0;
            AudioUtils.isSoundEffect = true;
            imageb.gameObject.SetActive(true);
        }
        GlobalManager.saveUserData(user);
        AudioUtils.playSoundEffect(ccc.cuttingAudios[3]);
    }
}
