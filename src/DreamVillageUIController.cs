/*
 * Runs the in-level HUD. Start hides the panels, fills the currency texts from the
 * DreamVillageController and applies the stored joystick mode. Button handlers open the shop,
 * settings and unit-info panels. Update rewrites the wave text every frame and ticks two timers:
 * the 30-second resurrection countdown begun by ResurrectionStart, and the failure countdown
 * switched on through isCountdownFailureDisplay. End-of-level messages share one panel and are
 * sequenced with delayed Invoke calls. Set pauses the game by zeroing timeScale, so each
 * scene-change handler sets it back to 1 before loading.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using CnControls;

public class DreamVillageUIController : MonoBehaviour
{
    public GameObject hurtText;             //伤血文本
    public Text enemyNumber;                //敌人数目文本
    public SpawnPoint spawnPoint;           //刷怪点

    public Text countdownFailure;           // 失败倒计时

    public Button shop;                     // 商店按钮
    public Button set;

    public GameObject shopPanel;            // 商店面板
    public GameObject setPanel;             // 设置面板
    public GameObject heroicInformationPanel;      // 英雄信息面板
    public Image shadowMask;                // 背景遮罩

    public SharePanel sharePanel;                       //分享面板

    public GameObject attackAndAbilityPanel;            //英雄攻击技能面板

    public Slider heroBlood;                            //英雄血条
    public Text heroBloodText;                          //英雄血数值
    public Slider heroBlue;                             //英雄蓝条
    public Text heroBlueText;                           //英雄蓝数值
    public Text heroLevel;                              //英雄等级
    public Image gu;                                 //引导-虚拟摇杆
    public Image heroExprienceBar;                      //英雄当前经验条

    public Slider goddessBlood;                         //女神血条
    public Text goddessBloodText;                       //女神血数值
    public Slider goddessBlue;                          //女神蓝条
    public Text goddessBlueText;                        //女神蓝数值

    public Text coin;                                   //金币
    public Text wood;                                   //木头

    public Text coinOutside;                            //外面的金币
    public Text woodOutside;                            //外面的木头

    public Text resurrectionCountdown;      // 复活倒计时


    /// <summary>
    /// Seconds elapsed since resurrectioTimeStart, recomputed each frame while the resurrection
    /// countdown is active.
    /// </summary>
    private float resurrectionTime;         // 计时器
    public bool resurrectionHero;

    public DreamVillageController dvc;

    public GameObject panel; //ui隐藏
    public DreamVillageController drv;

    public int storeID;                              //用户得到药水的ID
    public Button storeButton;                                              //药水按钮
    public GameObject equipmentContentOutside;

    public GameObject[] mercenary;           // 雇佣兵头像

    public GameObject LongPressSkillInformationPanel;               //技能详细面板

    public SensitiveJoystick sj;                                    //摇杆设置
    public GameObject strangeControl;                               //异界设置控制物体

    public GameObject endPanelDisplayPanel;                         //结束时的面板
    public Text gameResult;                                         //结束时的文字

    public GameObject screenShotPanel;                              //截屏面板
    public AdvertisingPanel advertisingPanel;                       //广告获取面板

    /// <summary>
    /// Snapshot of Time.time, which is scaled time, so the countdown also stops while timeScale is
    /// 0.
    /// </summary>
    public float resurrectioTimeStart;


    //是否执行复活协程
    private bool isResurrection;

    /// <summary>
    /// Set from outside; while true, Update calls CountdownFailureDisplay every frame with
    /// countdownFailureDisplayTime as the total.
    /// </summary>
    [NonSerialized]
    public bool isCountdownFailureDisplay;
    /// <summary>
    /// Total length of the failure countdown in seconds.
    /// </summary>
    [NonSerialized]
    public int countdownFailureDisplayTime;
    /// <summary>
    /// Makes sure the countdown text is activated only on the first tick.
    /// </summary>
    private bool isimplement;
    /// <summary>
    /// Accumulated Time.deltaTime for the failure countdown; inside this class only the ad success
    /// callback resets it to 0.
    /// </summary>
    private float countdownFailureTime;

    protected void Start()
    {  
        // Hides the HUD elements that must not show until events turn them on; the three main
        // panels are hidden through ClosingInterface.
        storeButton.gameObject.SetActive(false);             
        resurrectionCountdown.gameObject.SetActive(false);
        shadowMask.gameObject.SetActive(false);
        ClosingInterface();
        endPanelDisplayPanel.gameObject.SetActive(false);            //隐藏结束面板


        //货币数值
        coin.text = dvc.coinCount.ToString();
        wood.text = dvc.woodCount.ToString();
        coinOutside.text = dvc.coinCount.ToString();
        woodOutside.text = dvc.woodCount.ToString();

        // Overwrites the "name" key with a fixed value on every Start.
        PlayerPrefs.SetString("name", "阿明");

        gu.GetComponent<GuideUI>().Show(1, 0);



        // A missing key leaves the joystick as configured on the component. 1 turns off snapping
        // to the finger and 2 turns it on. A stored 0 is rewritten to 2 for later reads, but this
        // run still uses the component's own setting.
        if (PlayerPrefs.HasKey("RockerControl"))
        {
            int n = PlayerPrefs.GetInt("RockerControl");
            if (n == 0)
            {
                PlayerPrefs.SetInt("RockerControl", 2);
            }
            if (n == 1)
            {
                sj.GetComponent<SimpleJoystick>().SnapsToFinger = false;
            }
            if (n == 2)
            {
                sj.GetComponent<SimpleJoystick>().SnapsToFinger = true;
            }
        }
    }

    //雇佣兵头像显示
    public void MercenaryAvatarDisplay()
    {
        // Only activates avatars and never hides them. Indexes 0, 1 and 2 of mercenary match
        // EmployStoreMan, EmployMage and EmployElves, so the array needs at least three entries.
        if (DreamVillageController.SearchTarget(SpecialMonsterCategory.EmployStoreMan) != null)
        {
            mercenary[0].gameObject.SetActive(true);
        }

        if (DreamVillageController.SearchTarget(SpecialMonsterCategory.EmployMage) != null)
        {
            mercenary[1].gameObject.SetActive(true);
        }

        if (DreamVillageController.SearchTarget(SpecialMonsterCategory.EmployElves) != null)
        {
            mercenary[2].gameObject.SetActive(true);
        }
    }
    //关闭界面
    public void ClosingInterface()
    {
        // Leaves shadowMask alone; Start hides it separately.
        shopPanel.gameObject.SetActive(false);                                               //隐藏商店
        setPanel.gameObject.SetActive(false);                                                //隐藏设置
        heroicInformationPanel.gameObject.SetActive(false);                                  //隐藏英雄
    }

    //交互开始
    private void OnEnable()
    {
        // Listeners are added here and removed in OnDisable, so enabling the object again does not
        // stack duplicate handlers.
        shop.onClick.AddListener(Shop);                               //绑定商店按钮点击事件
        set.onClick.AddListener(Set);                                 //绑定设置按钮点击事件
    }


    //交互关闭
    private void OnDisable()
    {
        shop.onClick.RemoveListener(Shop);                               //取消绑定商店按钮点击事件
        set.onClick.RemoveListener(Set);                                 //取消绑定设置按钮点击事件
    }

    /// <summary>
    /// Starts true and flips on every DisplayBlood call.
    /// </summary>
    public bool displayBlood = true;
    public void DisplayBlood()
    {
        if (displayBlood)
        {
            displayBlood = false;
        }
        else
        {
            displayBlood = true;
        }
    }

    //显示通关面板
    public void ShowSuccessEndPanelHandel()
    {
        // Timeline: success text at 2 s, hidden at 4 s, unlock text at 5 s, hidden at 7 s. Invoke
        // uses scaled time and looks methods up by string name, so renaming a target silently
        // breaks the sequence.
        Invoke("ShowSuccessPanel", 2f);       //延时
        Invoke("HidePanel", 4f);              //延时
        Invoke("ShowUnlockDifficultyPanel", 5f);      //延时
        Invoke("HidePanel", 7f);              //延时

        // Hidden at once, while the panels are still waiting on their delays.
        strangeControl.gameObject.SetActive(false);                                              //隐藏控制物体
    }

    //显示失败面板
    public void ShowFailureEndPanelHandel()
    {
        // Failure text shows at 2 s and is hidden at 4 s.
        Invoke("ShowFailurePanel", 2f);       //延时
        Invoke("HidePanel", 4f);              //延时

        strangeControl.gameObject.SetActive(false);                                              //隐藏控制物体
    }

    //显示解锁难度面板
    public void ShowUnlockDifficultyPanel()
    {
        // In Purgatory nothing is shown, so the 7 s HidePanel in the success sequence only hides
        // an already hidden panel.
        if (GlobalManager.gameMode != GameMode.Purgatory)
        {
            // string.Format is called with no arguments, so the looked-up text must not contain
            // placeholders such as {0}.
            gameResult.text = string.Format(GameData.getText("56"));
            endPanelDisplayPanel.gameObject.SetActive(true);
        }
    }
    //显示结果面板
    public void ShowSuccessPanel()
    {
        gameResult.text = string.Format(GameData.getText("54"));
        endPanelDisplayPanel.gameObject.SetActive(true);
    }
    public void ShowFailurePanel()
    {
        gameResult.text = string.Format(GameData.getText("55"));
        endPanelDisplayPanel.gameObject.SetActive(true);
    }
    public void HidePanel()
    {
        endPanelDisplayPanel.gameObject.SetActive(false);
    }


    //商店
    private void Shop()
    {
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        shopPanel.gameObject.SetActive(true);                        //显示商店面板
    }

    //英雄信息面板
    public void HeroicInformation()
    {
        // The unit is assigned before the panel is activated, so the panel already holds it when
        // it appears.
        heroicInformationPanel.GetComponent<HeroInformationPanel>().currentUnit = Character.localCharacter;
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        shadowMask.gameObject.SetActive(true);                     //显示遮罩
        heroicInformationPanel.gameObject.SetActive(true);                  //显示英雄信息面板
    }

    //女神信息面板
    public void GoddessInformation()
    {
        heroicInformationPanel.GetComponent<HeroInformationPanel>().currentUnit = Goddess.localGoddess;
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        shadowMask.gameObject.SetActive(true);                     //显示遮罩
        heroicInformationPanel.gameObject.SetActive(true);                 //显示女神信息面板
    }

    //石巨人信息面板
    public void StoneGiantInformation()
    {
        // Passes whatever SearchTarget returns; MercenaryAvatarDisplay uses the same non-null test
        // to decide whether this mercenary's avatar is shown.
        heroicInformationPanel.GetComponent<HeroInformationPanel>().currentUnit = DreamVillageController.SearchTarget(SpecialMonsterCategory.EmployStoreMan);
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        shadowMask.gameObject.SetActive(true);                     //显示遮罩
        heroicInformationPanel.gameObject.SetActive(true);                 //显示雇用兵面板
    }

    //献祭之剑信息面板
    public void RighteousSacrificesInformation()
    {
        heroicInformationPanel.GetComponent<HeroInformationPanel>().currentUnit =  DreamVillageController.SearchTarget(SpecialMonsterCategory.EmployMage);
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        shadowMask.gameObject.SetActive(true);                     //显示遮罩
        heroicInformationPanel.gameObject.SetActive(true);                 //显示雇用兵面板
    }

    //树精信息面板
    public void DryadsInformation()
    {
        heroicInformationPanel.GetComponent<HeroInformationPanel>().currentUnit = DreamVillageController.SearchTarget(SpecialMonsterCategory.EmployElves);
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        shadowMask.gameObject.SetActive(true);                     //显示遮罩
        heroicInformationPanel.gameObject.SetActive(true);                 //显示雇用兵面板
    }


    //设置
    private void Set()
    {
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        // The three scene-change handlers below each set timeScale back to 1.
        Time.timeScale = 0f;                        //停止时间
        setPanel.gameObject.SetActive(true);             //显示设置面板
        shadowMask.gameObject.SetActive(true);                     //显示遮罩
        AudioUtils.stopBackGroundMusic();
    }

    //攻击
    public void Attack()
    {
        // The attack goes through only if the character can attack and is neither stopped nor
        // dead.
        if (Character.localCharacter.CanAttack() && Character.localCharacter.UnitState != UnitState.Stop &&
            Character.localCharacter.UnitState != UnitState.Death)
        {
            Character.localCharacter.Attack();
            Character.localCharacter.autoAttackSwitch = true;
            // Warp moves the NavMeshAgent onto the transform's current position, so the re-enabled
            // agent starts from where the character actually stands.
            Character.localCharacter.agent.enabled = true;      //恢复导航
            Character.localCharacter.agent.Warp(Character.localCharacter.transform.position);
        }
    }

    //复活倒计时开始
    public void ResurrectionStart()
    {
        resurrectioTimeStart = Time.time;
        resurrectionCountdown.gameObject.SetActive(true);
        isResurrection = true;
    }

    //复活倒计时
    public void ResurrectionCountdown()
    {
        if (isResurrection)
        {
            resurrectionTime = Time.time - resurrectioTimeStart;
            // Example: started at 10.0, now 22.7 gives 12.7 elapsed, truncated to 12, so 30 - 12 =
            // 18 is shown; D2 pads single digits, for example 5 becomes "05".
            resurrectionCountdown.text = string.Format(GameData.getText("27"), (30 - (int)resurrectionTime).ToString("D2"));
            if (resurrectionTime >= 30)
            {
                ResurrectionEnd();
            }
        }
    }


    //复活倒计时结束
    public void ResurrectionEnd()
    {
        resurrectionCountdown.gameObject.SetActive(false);

        // The character may already be gone; the countdown UI is still closed and the flag still
        // cleared.
        if (Character.localCharacter != null)
        {
            Character.localCharacter.Resurrection();
        }
        // Clearing the flag stops Update from ticking the countdown until ResurrectionStart runs
        // again.
        isResurrection = false;

    }

    protected void Update()
    {
        // The wave text is rebuilt every frame from dvc.wave.
        enemyNumber.text = string.Format(GameData.getText("23"), dvc.wave.ToString());    //显示当前波数
        ResurrectionCountdown();                                                     //调用复活倒计时

        if (isCountdownFailureDisplay)
        {
            CountdownFailureDisplay(countdownFailureDisplayTime);
        }
    }

    //重新开始游戏
    public void Restart()
    {
        Time.timeScale = 1f;                        //时间还原
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        shadowMask.gameObject.SetActive(false);                    //隐藏遮罩
        GlobalManager.loadSceneLoading("DreamVillage");
        // Restart and NeverGoOut clear this flag, while LoadProgress sets it.
        GlobalManager.isLoadProgress = false;
    }

    //从不离开
    public void NeverGoOut()
    {
        Time.timeScale = 1f;                        //时间还原
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        shadowMask.gameObject.SetActive(false);                    //隐藏遮罩
        GlobalManager.loadSceneLoading("TitleScene");
        GlobalManager.isLoadProgress = false;
    }

    //载入进度继续游戏
    public void LoadProgress()
    {
        Time.timeScale = 1f;                        //时间还原
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        // Background music is restarted here because Set stopped it.
        AudioUtils.playBackGroundMusic(drv.cuttingAudios[0]);
        shadowMask.gameObject.SetActive(false);                    //隐藏遮罩
        GlobalManager.loadSceneLoading("DreamVillage");
        GlobalManager.isLoadProgress = true;                  //进度
    }

    //失败倒计时
    public void CountdownFailureDisplay(int time)
    {
        countdownFailureTime += Time.deltaTime;
        if (!isimplement)
        {
            countdownFailure.gameObject.SetActive(true);
            isimplement = true;

        }
        // Example: time 90 and 31.4 s elapsed gives remaining 90 - 31 = 59, so mm = 0 and ss = 59,
        // shown as "00" and "59".
        int mm = (time - (int)countdownFailureTime) / 60;
        int ss = (time - (int)countdownFailureTime) % 60;
        countdownFailure.text = string.Format(GameData.getText("68"), mm.ToString("D2"), ss.ToString("D2"));
        // Strictly greater, so expiry comes on the first frame after the full duration has passed.
        if (countdownFailureTime > time)
        {
            // With timeScale at 0, Time.deltaTime is 0, so the elapsed time stops growing while
            // the ad decides the outcome.
            Time.timeScale = 0;

            // When adcCache is false, the level fails at once through Currency.
            if (AdvertisingController.advertisingController.adcCache)
            {
                // The countdown waits while the ad plays, so the ad is asked for once. Finishing
                // it resets the elapsed time, so the countdown restarts from the full duration.
                // The second callback fails the level instead.
                isCountdownFailureDisplay = false;
                AdvertisingController.advertisingController.InitPlayAds(TypesAdvertisements.终点时间, () =>
                {
                    countdownFailureTime = 0;
                    isCountdownFailureDisplay = true;
                    Time.timeScale = 1;
                }, () =>
                {
                    Currency();                          //时间倒计时失败
                });
                // Returns so that Currency is left to the ad's failure callback.
                return;
            }
            Currency();
        }
    }

    void Currency()
    {
        // Reports the failure, then undoes the pause set when the countdown expired.
        dvc.GameFailure();
        Time.timeScale = 1;
    }

    //失败倒计时关闭
    public void CloseCountdown()
    {
        // Elapsed time is kept, so switching the countdown back on resumes from where it stopped.
        isCountdownFailureDisplay = false;
        countdownFailure.gameObject.SetActive(false);
    }

    #region 广告
    //广告获得金币
    public void AddGoldAds()
    {
        // Ad and quick rewards add fixed amounts: 1000 coins or 10 wood.
        dvc.AddCoin(1000);
    }

    //广告获得木头
    public void AddWoodAds()
    {
        dvc.AddWood(10);
    }

    //快速获得金币
    void QuickAddCoin()
    {
        dvc.AddCoin(1000);
    }

    //快速获得木头
    void QuickAddWood()
    {
        dvc.AddWood(10);
    }

    #endregion
}
