using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡控制器 (on "Controller"): spawns the hero, restores a saved game, runs the 30 waves with a
/// boss every tenth, and keeps the purse and the end of the game.
/// </summary>
public class DreamVillageController : MonoBehaviour
{
    //Boss波的失败倒计时（秒）
    const int FAILURE_COUNTDOWN = 300;
    const int LAST_WAVE = 30;

    public static List<Unit> friends = new List<Unit>();
    public static List<Unit> enemys = new List<Unit>();

    public AudioClip[] cuttingAudios;
    public GameObject[] effectPrefab;
    public GameObject[] specialMonsterPrefabs;
    public GameObject[] monsterListPrefab;
    public GameObject dropEquipmentPrefab;
    public GameObject treasureBoxPreset;
    public Material[] pictureSet;
    public GameObject goddessCameraPoint;
    public GameObject startCameraPoint;
    public GameObject spawnPointHero;
    public DreamVillageUIController dvu;
    //0 warrior, 1 archer, 2 wizard
    public GameObject[] heroPrefabs;
    //index 1 is the boss point (ID 2)
    public SpawnPoint[] spawnPoints;

    //每个出生点每波的怪物数
    public int oddMumbers = 5;
    [NonSerialized]
    public int wave = 1;
    [NonSerialized]
    public int coinCount = 300;
    [NonSerialized]
    public int woodCount = 0;
    [NonSerialized]
    public GameState gameState = GameState.Run;

    Character hero;
    ProgressData progress;
    bool isRageStarted;
    //time the failure countdown of earlier boss waves has already counted
    float countdownUsed;

    void Awake()
    {
        friends = new List<Unit>();
        enemys = new List<Unit>();
        Totems.killOrder.Clear();

        if (GlobalManager.isLoadProgress)
        {
            progress = GlobalManager.GetProgress();
        }
        if (progress != null)
        {
            wave = Math.Max(1, progress.Wave);
            coinCount = progress.Coin;
            woodCount = progress.Wood;
            GlobalManager.gameMode = (GameMode)progress.GameMode;
            GlobalManager.characterID = progress.CharacterID;
        }

        int id = GlobalManager.characterID;
        GameObject go = Instantiate(heroPrefabs[id], spawnPointHero.transform.position, spawnPointHero.transform.rotation);
        hero = go.GetComponent<Character>();
        hero.SetData(GameData.getSingleData<CharacterData>(id + 1), 1);
        if (progress != null && progress.Character != null)
        {
            hero.Level = progress.Character.Level;
            hero.Experience = progress.Character.Experience;
        }
    }

    void Start()
    {
        dvu.strangeControl.SetActive(false);
        StartWave();
    }

    void Update()
    {
        if (progress != null)
        {
            RestoreHero(progress.Character);
            progress = null;
        }
        if (dvu.isCountdownFailureDisplay)
        {
            countdownUsed += Time.deltaTime;
        }
        if (gameState == GameState.End)
        {
            return;
        }

        if (IsBossWave() && !isRageStarted && FindBoss() != null)
        {
            StartRage();
        }

        foreach (SpawnPoint point in spawnPoints)
        {
            if (point.enemySpawnPointState)
            {
                return;
            }
        }
        foreach (Unit unit in enemys)
        {
            if (unit != null && !(unit is WildEnemy) && unit.UnitState != UnitState.Death)
            {
                return;
            }
        }
        WaveCleared();
    }

    /// <summary>
    /// Runs after every Start: the reinstalled items have acted on the fresh stats, so the live stats move by
    /// what the saved base differs from the fresh one, and the saved base replaces it.
    /// </summary>
    void RestoreHero(ProgressCharacterData data)
    {
        if (data == null || data.BaseData == null)
        {
            return;
        }
        UnitData saved = data.BaseData;
        UnitData fresh = hero.baseData;
        hero.AttackForce += saved.AttackForce - fresh.AttackForce;
        hero.AttackInterval += saved.AttackInterval - fresh.AttackInterval;
        hero.MoveSpeed += saved.MoveSpeed - fresh.MoveSpeed;
        hero.Armor += saved.Armor - fresh.Armor;
        hero.Power += saved.Power - fresh.Power;
        hero.Agile += saved.Agile - fresh.Agile;
        hero.Intelligence += saved.Intelligence - fresh.Intelligence;
        hero.baseData = saved;
        // a save cannot hold the revive countdown: a hero saved dead comes back as a revival brings him back
        hero.HP = data.HP > 0 ? data.HP : saved.HP;
        hero.MP = data.HP > 0 ? data.MP : saved.MP;
        if (hero.agent != null)
        {
            hero.agent.speed = (float)hero.MoveSpeed;
        }
    }

    bool IsBossWave()
    {
        return wave % 10 == 0;
    }

    void StartWave()
    {
        isRageStarted = false;
        foreach (SpawnPoint point in spawnPoints)
        {
            point.WaveManager();
        }
        if (IsBossWave())
        {
            // The HUD's counter is never reset, so earlier boss waves' time is added on.
            dvu.countdownFailureDisplayTime = FAILURE_COUNTDOWN + (int)countdownUsed;
            dvu.isCountdownFailureDisplay = true;
            dvu.countdownFailure.gameObject.SetActive(true);
        }
    }

    void WaveCleared()
    {
        if (IsBossWave())
        {
            dvu.CloseCountdown();
            dvu.strangeControl.SetActive(false);
        }
        if (wave >= LAST_WAVE)
        {
            GameSuccess();
            return;
        }
        wave++;
        if (Goddess.localGoddess != null)
        {
            Goddess.localGoddess.WaveLevelUp();
        }
        StartWave();
    }

    /// <summary>
    /// 狂暴倒计时: StrangeControl counts 90 seconds from the boss's arrival.
    /// </summary>
    void StartRage()
    {
        isRageStarted = true;
        dvu.strangeControl.SetActive(true);
        StrangeControl sc = dvu.strangeControl.GetComponent<StrangeControl>();
        sc.scTime = Time.time;
        sc.isstrang = true;
    }

    Unit FindBoss()
    {
        foreach (Unit unit in enemys)
        {
            if (unit != null && unit.ID == wave && unit.UnitState != UnitState.Death)
            {
                return unit;
            }
        }
        return null;
    }

    /// <summary>
    /// 狂暴: every living boss of this wave hits twice as hard, twice as often and moves faster.
    /// </summary>
    public void StrangeControl()
    {
        foreach (Unit unit in enemys)
        {
            if (unit != null && unit.ID == wave && IsBossWave() && unit.UnitState != UnitState.Death)
            {
                unit.AttackForce *= 2;
                unit.baseData.AttackForce *= 2;
                unit.AttackInterval /= 2;
                unit.MoveSpeed *= 1.5;
                Enemy enemy = unit as Enemy;
                if (enemy != null && enemy.agent != null)
                {
                    enemy.agent.speed = (float)enemy.MoveSpeed;
                }
            }
        }
    }

    public void AddCoin(int count)
    {
        coinCount += count;
        dvu.coin.text = coinCount.ToString();
        dvu.coinOutside.text = coinCount.ToString();
    }

    public void AddWood(int count)
    {
        woodCount += count;
        dvu.wood.text = woodCount.ToString();
        dvu.woodOutside.text = woodCount.ToString();
    }

    public void GameFailure()
    {
        if (gameState == GameState.End)
        {
            return;
        }
        gameState = GameState.End;
        dvu.CloseCountdown();
        dvu.ShowFailureEndPanelHandel();
    }

    /// <summary>
    /// Wave 30 cleared: the success panel, and the next difficulty unlocks on the title.
    /// </summary>
    void GameSuccess()
    {
        gameState = GameState.End;
        dvu.ShowSuccessEndPanelHandel();
        UserData ud = GlobalManager.getUserData();
        int pass = Math.Min((int)GlobalManager.gameMode + 1, (int)GameMode.Purgatory);
        if (ud.PassGameMode < pass)
        {
            ud.PassGameMode = pass;
            GlobalManager.saveUserData(ud);
        }
    }

    /// <summary>
    /// The friendly summon of that category, living or dead (dead ones stay in friends to be revived), null when there is none.
    /// </summary>
    public static Unit SearchTarget(SpecialMonsterCategory category)
    {
        foreach (Unit unit in friends)
        {
            Summoner summoner = unit as Summoner;
            if (summoner != null && summoner.specialMonsterCategory == category)
            {
                return summoner;
            }
        }
        return null;
    }
}
