/*
 * End-to-end checks of a running DreamVillage level, driven through the GameTest helpers. Each
 * test starts the level, either fresh or from a save at a given wave, and many close the spawn
 * points so that only the units they spawn are present. The engine is then advanced with Step and
 * Run, and UI objects are clicked by name. Assertions read unit fields, controller state and shown
 * text, and each test ends by requiring Engine.Errors to be empty. Waits such as Run(2.5f) before
 * reading GameResult give the game's delayed reactions time to happen.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests : GameTest
{
    [Fact]
    public void Goddess_fights_recovers_takes_upgrades_and_her_death_ends_the_game()
    {
        // StartLevel's result is kept in the inherited hero field, which OpenShop moves into the
        // shop, and CloseSpawnPoints keeps wave monsters out.
        hero = StartLevel(0);
        CloseSpawnPoints();
        var goddess = Goddess.localGoddess;
        var monster = Spawn(9, new Vector3(0, 0, 3));   // near her
        // Four seconds let the goddess hit the monster spawned beside her; only its HP drop is
        // checked.
        Engine.Run(4);
        Assert.True(monster.HP < monster.baseData.HP);
        monster.TakeDamage(1000000, null);
        goddess.HP = 1000;
        Engine.Run(5);
        // With the monster dead, 5 s of rest raise her HP from 1000 by exactly her Power.
        Assert.Equal(1000 + goddess.Power, goddess.HP);
        OpenShop(2);
        Dvc.AddCoin(1000);
        // Items 43 and 45 from shop 2 raise her attack from 40 by 20 and her base HP from 3000 by
        // 500.
        Buy(43, 45);
        Assert.Equal((40 + 20, 3000 + 500), (goddess.AttackForce, goddess.BaseData.HP));
        goddess.TakeDamage(1000000, null);
        // Her death sets End at once; the result text is read only after 2.5 s.
        Assert.Equal(GameState.End, Dvc.gameState);
        Engine.Run(2.5f);
        Assert.Equal("女神陨落，守护失败！", TextOf("GameResult"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Dead_hero_revives_after_30_s_or_at_once_with_a_rebirth_chapter()
    {
        hero = StartLevel(0);
        CloseSpawnPoints();
        hero.transform.position = new Vector3(3, 0, 3);
        hero.TakeDamage(1000000, null);
        Engine.Step();
        // The countdown reads 30 s on the first frame after death.
        Assert.Equal("30秒后复活", TextOf("ReviveCountdown"));
        Engine.Click(Find("Attack"));              // does nothing while dead
        Assert.Equal(UnitState.Death, hero.UnitState);
        Engine.Run(2.5f);
        // After 2.5 s dead, the main camera sits on the goddess camera point.
        Assert.Equal(Dvc.goddessCameraPoint.transform.position, Camera.main.transform.position);
        Engine.Run(28);
        // After 30.5 s in all, the hero is idle with 420 HP and 100 MP, at the same spot OpenShop
        // starts from, and the countdown object is gone.
        Assert.Equal((UnitState.Idle, 420, 100), (hero.UnitState, hero.HP, hero.MP));
        Assert.Equal(new Vector3(0, 0, -4), hero.transform.position);
        Assert.Null(Find("ReviveCountdown"));
        Dvc.AddCoin(500);
        OpenShop(2);
        // Item 32 is the rebirth chapter of the test's name: after a second death the hero is idle
        // within 3 s, and the chapter is used up, leaving the quick bar empty.
        Buy(32);
        Engine.Click(Find("CloseShop"));
        hero.TakeDamage(1000000, null);
        Engine.Run(3);
        Assert.Equal(UnitState.Idle, hero.UnitState);
        Assert.Equal("0 0 0 0 0 0", Bar);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Info_panels_show_stats_and_skills()
    {
        hero = StartLevel(0);
        Engine.Click(Find("HeroInfo"));
        Engine.Step();
        Assert.Equal("战士", TextOf("InfoName"));
        Assert.Contains("攻击力：30", TextOf("InfoStats"));
        Assert.Equal("尚未学习该技能", TextOf("SkillText"));   // no skill learned yet
        Engine.Click(Find("CloseInfo"));
        // Exactly the first experience threshold reaches level 2, after which SkillUp1 learns
        // skill 1, so its info text shows a cooldown and the 55MP cost.
        hero.AddExperience(GameConsts.EXPERIENCE_STORE[0]);
        Engine.Click(Find("SkillUp1"));
        Engine.Click(Find("HeroInfo"));
        Engine.Step();
        Engine.Click(Find("InfoSkill1"));
        Assert.Contains("冷却时间：", TextOf("SkillText"));
        Assert.Contains("55MP", TextOf("SkillText"));
        Engine.Click(Find("CloseInfo"));
        Engine.Click(Find("GoddessInfo"));
        Assert.Equal("雅典娜", TextOf("InfoName"));
        Engine.Click(Find("CloseInfo"));
        Assert.Null(Find("HeroInfoPanel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Boss_comes_from_spawn_point_2_with_countdown_and_rage()
    {
        // StartAtWave(10) loads a save at wave 10; after 12 s one boss (ID 10) has come with
        // twelve ID 9 monsters.
        StartAtWave(10);
        Engine.Run(12);
        var bosses = DreamVillageController.enemys.Where(u => u.ID == 10).ToList();
        Assert.Single(bosses);
        Assert.Equal(12, DreamVillageController.enemys.Count(u => u.ID == 9));
        Assert.InRange(bosses[0].transform.position.x, -2, 2);     // on the way from point 2 (0, 0, 28)
        Assert.StartsWith("04:", TextOf("FailureCountdown"));
        Assert.Contains("秒后BOSS狂暴", TextOf("RageText"));
        int force = bosses[0].AttackForce;
        // The rage button doubles the boss's attack at once and removes the Rage object.
        Engine.Click(Find("RageButton"));
        Assert.Equal(force * 2, bosses[0].AttackForce);
        Assert.Null(Find("Rage"));
        // the next boss wave shows its countdown again
        KillWave();
        Engine.Step();
        // Jumping to wave 19 and clearing it leads to wave 20, the next boss wave.
        Dvc.wave = 19;
        Engine.Run(12);
        KillWave();
        Engine.Run(1);
        Assert.Equal(20, Dvc.wave);
        Assert.StartsWith("04:", TextOf("FailureCountdown"));
        // Setting 13 makes the failure countdown run out within the next 4 s, which ends the game
        // with the same text as the goddess's death.
        Ui.countdownFailureDisplayTime = 13;     // let the failure countdown run out now
        Engine.Run(4);
        Assert.Equal(GameState.End, Dvc.gameState);
        Assert.Equal("女神陨落，守护失败！", TextOf("GameResult"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Dark_knight_totems_die_in_order_and_the_brothers_grow()
    {
        hero = StartLevel(0);
        CloseSpawnPoints();
        // At half HP the knight hides behind four totems; soil, fire, water, wood brings it back hurt
        Unit knight = Spawn(20, new Vector3(0, 0, 15));
        Engine.Step();
        // Halving the knight's HP hides it within 0.1 s and leaves four totems, one per sign.
        knight.HP = knight.baseData.HP / 2;
        Engine.Run(0.1f);
        Assert.False(knight.gameObject.activeSelf);
        var totems = Object.FindObjectsOfType<Totems>().ToDictionary(t => t.signType);
        Assert.Equal(4, totems.Count);
        foreach (var sign in Totems.setOrder)
        {
            totems[sign].TakeDamage(1000000, hero);
        }
        Engine.Step();
        Assert.True(knight.gameObject.activeSelf);
        // Killing them in setOrder brings it back 2500 below half.
        Assert.Equal(knight.baseData.HP / 2 - 2500, knight.HP);

        // A wrong kill brings the next knight back healed and clears the totems
        Unit second = Spawn(20, new Vector3(0, 0, 15));
        Engine.Step();
        second.HP = second.baseData.HP / 2;
        Engine.Run(0.1f);
        // Wood is last in the order, so killing it first is the wrong kill.
        Object.FindObjectsOfType<Totems>().First(t => t.signType == Totems.MinimapSignType.wood).TakeDamage(1000000, hero);
        Engine.Step();
        Assert.True(second.gameObject.activeSelf);
        // This +2500 mirrors the -2500 given by the right order.
        Assert.Equal(second.baseData.HP / 2 + 2500, second.HP);
        Assert.Empty(Object.FindObjectsOfType<Totems>());

        // When one of the three brothers dies, the other two hit harder
        var brothers = Enumerable.Range(0, 3).Select(i => Spawn(30, new Vector3(i * 3, 0, 20))).ToList();
        Engine.Step();
        int force = brothers[1].AttackForce;
        brothers[0].TakeDamage(1000000, hero);
        Engine.Run(1);
        // One second after a brother dies, a survivor's attack is 50 higher.
        Assert.Equal(force + 50, brothers[1].AttackForce);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Clearing_wave_30_wins_and_unlocks_hard()
    {
        StartAtWave(30);
        Engine.Run(12);
        // Wave 30 brings three ID 30 monsters, and killing them is the win.
        Assert.Equal(3, DreamVillageController.enemys.Count(u => u.ID == 30));
        KillWave();
        Engine.Step();
        Goddess.localGoddess.TakeDamage(1000000, null);   // a failure after the win changes nothing
        Engine.Run(2.5f);
        Assert.Equal("恭喜你，成功守护了女神！", TextOf("GameResult"));
        Engine.Run(3);
        // The win text shows at 2.5 s, and 3 s later it gives way to the unlock text, with
        // PassGameMode now 1.
        Assert.Equal("恭喜你，解锁了新的难度！", TextOf("GameResult"));
        Assert.Equal(1, GlobalManager.getUserData().PassGameMode);
        Engine.Click(Find("Set"));
        Engine.Click(Find("Restart"));
        Engine.Step();
        Engine.Step();
        // Two frames pass before the new scene's wave is read: Restart starts at wave 1, while
        // LoadGame brings back the wave 30 save that StartAtWave wrote.
        Assert.Equal(1, Dvc.wave);
        Engine.Click(Find("Set"));
        Engine.Click(Find("LoadGame"));
        Engine.Step();
        Engine.Step();
        Assert.Equal(30, Dvc.wave);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Pause_menu_pauses_saves_captures_and_leaves()
    {
        hero = StartLevel(0);
        var music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        Engine.Click(Find("Set"));
        float time = Time.time;
        Engine.Run(1);
        // While the Set menu is open, a 1 s run leaves Time.time unchanged and the Music source
        // stopped.
        Assert.Equal(time, Time.time);
        Assert.False(music.isPlaying);
        Engine.Click(Find("Resume"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(music.isPlaying);
        Engine.Click(Find("Set"));
        Engine.Click(Find("Save"));
        Assert.Equal("已保存！", Tip);
        // Save shows a tip and leaves a progress that GetProgress returns.
        Assert.NotNull(GlobalManager.GetProgress());
        Engine.Click(Find("Set"));
        Engine.Click(Find("Screenshot"));
        Engine.Step();
        Engine.Step();
        Engine.Click(Find("SaveImage"));
        Assert.Equal("截图已保存！", Tip);
        // The screenshot panel needs two frames before SaveImage; the PNG goes into this test's
        // own save folder, so exactly one file matches.
        Assert.Single(Directory.GetFiles(saveFolder, "Screenshot_*.png"));
        Assert.Null(Find("ScreenshotPanel"));
        // Saving the image closes the panel and timeScale is 1 again.
        Assert.Equal(1, Time.timeScale);
        Engine.Click(Find("Set"));
        Engine.Click(Find("BackTitle"));
        Engine.Step();
        // BackTitle loads TitleScene after one frame, and timeScale stays 1 there.
        Assert.Equal("TitleScene", Engine.LoadedScene);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Strategy_panel_shows_the_chosen_boss_tips()
    {
        hero = StartLevel(0);
        Engine.Click(Find("Strategy"));
        Engine.Click(Find("Boss2"));
        // Choosing Boss2 marks it by alpha: 1 on its image and 0 on Boss1's.
        Assert.Equal((0f, 1f), (Find("Boss1").GetComponent<Image>().color.a, Find("Boss2").GetComponent<Image>().color.a));
        Engine.Click(Find("ShowTips"));
        Assert.Contains("骷髅首领会施放强力劈砍", TextOf("StrategyText"));
        Engine.Click(Find("CloseStrategy"));
        Assert.Null(Find("StrategyPanel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Wild_monster_guards_chases_goes_home_and_heals()
    {
        hero = StartLevel(0);
        CloseSpawnPoints();
        var point = Find("WildEnemyPoint1").transform.position;
        var boar = (WildEnemy)Wild(1);
        hero.transform.position = point + new Vector3(3, 0, 0);
        Engine.Run(2);
        // A hero 3 units from wild point 1 becomes the boar's target within 2 s.
        Assert.Same(hero.gameObject, boar.target);
        boar.HP = 100;
        hero.transform.position = point + new Vector3(0, 0, 30);   // run away: it follows up to 10 units
        Engine.Run(8);
        // With the hero 30 units off, the boar has dropped its target after 8 s.
        Assert.Null(boar.target);
        Engine.Run(8);
        // After 8 s more it is within 0.6 of its point, and its HP has risen from 100 back to
        // full.
        Assert.InRange(Vector3.Distance(point, boar.transform.position), 0, 0.6f);
        Assert.Equal(boar.baseData.HP, boar.HP);    // the continue test checks that a save remembers which live
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Minimap_press_moves_its_camera_moving_hides_it_and_blood_toggle()
    {
        hero = StartLevel(0);
        var map = GameObject.Find("MinimapCamera");
        Engine.Press(Find("Minimap"));
        Engine.Release();
        Assert.True(map.activeSelf);
        // One press and release on the minimap shows MinimapCamera at a fixed point, compared to
        // the exact float.
        Assert.Equal(new Vector3(64 - 125 * 0.51724136f, 70, 73 - 120 * 0.53571427f), map.transform.position);
        Engine.Press(Find("Joystick"));
        Engine.Move(0, 40);
        Engine.Run(0.2f);
        Engine.Release();
        // Dragging the joystick 40 up for 0.2 s hides the minimap camera again.
        Assert.False(map.activeSelf);
        Engine.Click(Find("HealthBars"));
        // One click on HealthBars turns displayBlood off.
        Assert.False(Ui.displayBlood);
        Assert.Empty(Engine.Errors);
    }
}
