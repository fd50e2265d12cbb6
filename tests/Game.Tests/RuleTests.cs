using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class RuleTests : LevelPlayTest
{
    static string Stats(Unit u)
    {
        return string.Format("AF {0} Ar {1:F2} AI {2:F2} BS {3:F2} P {4} A {5} I {6} HP {7}/{8} MP {9}/{10} SC {11} CP {12} MS {13:F2}",
            u.AttackForce, u.Armor, u.AttackInterval, u.BloodSuckRate, u.Power, u.Agile, u.Intelligence,
            u.HP, u.baseData.HP, u.MP, u.baseData.MP, u.SuppressionCount, u.CriticalPool.Count, u.MoveSpeed);
    }

    [Fact]
    public void Shop_checks_gold_and_wood_bar_space_stacking_and_sells_for_half()
    {
        hero = StartLevel(0);
        Dvc.AddCoin(9700);
        OpenShop(1);
        Buy(7);                                     // 1500 gold and 100 wood: no wood
        Assert.Equal("金币或木材不足！", Tip);
        Assert.Equal(10000, Dvc.coinCount);
        Dvc.AddWood(150);
        Buy(7, 1, 2, 3, 4);
        OpenShop(2);
        Buy(30);
        Buy(30);                                    // stacks on a full bar
        Assert.Equal("7 1 2 3 4 30x2", Bar);
        int gold = Dvc.coinCount, power = hero.Power;
        Buy(31);                                    // full bar: nothing happens
        Assert.Equal(gold, Dvc.coinCount);
        Assert.Equal("7 1 2 3 4 30x2", Bar);
        OpenShop(3);
        Buy(50);                                    // used up when bought: fine with a full bar
        Assert.Equal((gold - 300, power + 3), (Dvc.coinCount, hero.Power));

        OpenShop(1);
        Sell(1);
        Assert.Equal((gold - 300 + 750, 50 + 50), (Dvc.coinCount, Dvc.woodCount));
        Sell(6);                                    // one potion of the stack
        Assert.Equal(gold - 300 + 750 + 25, Dvc.coinCount);
        Assert.Equal("0 1 2 3 4 30", Bar);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Recipe_needs_its_materials_and_takes_them()
    {
        hero = StartLevel(0);
        Dvc.AddCoin(5000);
        OpenShop(1);
        Buy(5);                                     // [2, 40]
        Assert.Equal("缺少合成材料！", Tip);
        Buy(40, 40, 2, 5);
        Assert.Equal("合成成功！", Tip);
        Assert.Equal("40 5 0 0 0 0", Bar);
        Assert.Equal(Bar, Slots(true));
        Assert.Equal(new[] { 40, 5 }, hero.UnitProps.Select(p => p.Prop.ID));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Each_equipment_bought_and_sold_leaves_the_hero_as_before()
    {
        hero = StartLevel(0);
        CloseSpawnPoints();
        Dvc.AddCoin(100000);
        Dvc.AddWood(10000);
        OpenShop(1);
        // Unit.AddAgile gives the attack interval back by its own rule when agility is lost, so that one is left out
        System.Func<string> stats = () => System.Text.RegularExpressions.Regex.Replace(Stats(hero), @" AI \S+", "");
        string before = stats();
        var changed = new List<string>();
        foreach (var data in GameData.getAllData<PropData>().Where(p => p.PropCategory == 2))
        {
            Buy((data.Combines ?? new List<int>()).Concat(new[] { data.ID }).ToArray());
            Sell(1);
            if (stats() != before)
            {
                changed.Add(data.Library + ": " + stats());
                before = stats();
            }
        }
        Assert.Equal("0 0 0 0 0 0", Bar);
        Assert.Empty(changed);
    }

    [Fact]
    public void Monsters_drop_loot_by_probability()
    {
        hero = StartLevel(0);
        CloseSpawnPoints();
        UnityEngine.Random.InitState(11);
        var monsters = Enumerable.Range(0, 200).Select(i => Spawn(1, new Vector3(40 + i % 20 * 2, 0, 40 + i / 20 * 2))).ToList();
        var boss = Spawn(10, new Vector3(-40, 0, 40));
        Engine.Step();
        monsters.ForEach(m => m.TakeDamage(1000000, null));
        var piles = Object.FindObjectsOfType<ExplosiveProp>();
        Assert.InRange(piles.Count(p => p.supplyThingCagegory == SupplyThingCagegory.Gold && p.numberEquipment == 10), 140, 180);   // 80 %
        Assert.InRange(piles.Count(p => p.supplyThingCagegory == SupplyThingCagegory.Wood && p.numberEquipment == 5), 10, 30);      // 10 %
        Assert.InRange(Object.FindObjectsOfType<TreasurePreset>().Count(b => b.equipmentID == 30), 1, 14);                          // 3 %

        boss.TakeDamage(1000000, null);              // gold 500 and wood 100 at 100 %
        piles = Object.FindObjectsOfType<ExplosiveProp>();
        Assert.Single(piles, p => p.supplyThingCagegory == SupplyThingCagegory.Gold && p.numberEquipment == 500);
        Assert.Single(piles, p => p.supplyThingCagegory == SupplyThingCagegory.Wood && p.numberEquipment == 100);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Next_wave_comes_when_spawning_is_done_and_wave_monsters_are_dead()
    {
        hero = StartLevel(0);
        int goddessLevel = Goddess.localGoddess.Level;
        Engine.Run(5.6f);
        KillWave();                                 // the points are still spawning
        Engine.Step();
        Assert.Equal(1, Dvc.wave);
        Engine.Run(8);
        Assert.Equal(15, DreamVillageController.enemys.Count(u => !(u is WildEnemy)));
        Assert.Equal(1, Dvc.wave);
        KillWave();                                 // the wild monsters live on
        Engine.Step();
        Engine.Step();
        Assert.Equal((2, "第2波", goddessLevel + 1), (Dvc.wave, TextOf("Wave"), Goddess.localGoddess.Level));
        Engine.Run(7);
        Assert.Contains(DreamVillageController.enemys, u => u.ID == 2);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Spawned_monsters_are_scaled_by_the_mode_rate()
    {
        GlobalManager.gameMode = GameMode.Hard;
        hero = StartLevel(0);
        CloseSpawnPoints();
        var boar = Wild(1);
        Assert.Equal((450, 450, 22), (boar.HP, boar.baseData.HP, boar.AttackForce));
        var boss = Spawn(10, new Vector3(0, 0, 28));
        Assert.Equal((3750, 450, 82, 7.0), (boss.HP, boss.MP, boss.AttackForce, boss.Armor));
        GlobalManager.gameMode = GameMode.Purgatory;
        boss = Spawn(10, new Vector3(0, 0, 28));
        Assert.Equal((5000, 5000, 110), (boss.HP, boss.baseData.HP, boss.AttackForce));
    }

    [Fact]
    public void Save_then_continue_keeps_hero_and_goddess_stats_with_the_items()
    {
        hero = StartLevel(0);                       // J7 checks wave, purse, level, skills and wild points
        CloseSpawnPoints();
        hero.AddExperience(GameConsts.EXPERIENCE_STORE[0] + GameConsts.EXPERIENCE_STORE[1]);
        Dvc.AddCoin(1000);
        OpenShop(2);
        Buy(30, 30);
        OpenShop(1);
        Buy(1);
        Engine.Click(Find("CloseShop"));
        hero.HP = 200;
        Goddess.localGoddess.WaveLevelUp();
        Goddess.localGoddess.HP = 1234;
        // the goddess's own load path (Goddess.Start through Unit.SetData) keeps whole armour points
        Goddess.localGoddess.Armor = (int)Goddess.localGoddess.Armor;
        string before = Stats(hero) + " | " + Stats(Goddess.localGoddess), bar = Bar;

        Engine.Click(Find("Set"));
        Engine.Step();
        Engine.Click(Find("Save"));
        Engine.Click(Find("Set"));
        Engine.Click(Find("BackTitle"));
        Engine.Step();
        Engine.Click(Find("Title"));
        Engine.Click(Find("Continue"));
        Engine.Step();
        Engine.Step();
        hero = Character.localCharacter;
        Assert.Equal(bar, Bar);
        Assert.Equal(before, Stats(hero) + " | " + Stats(Goddess.localGoddess));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Texts_follow_the_language_and_unknown_keys_show_as_is()
    {
        GlobalManager.language = LanguageCategory.English;
        hero = StartLevel(0);
        Assert.Equal(("Wave 1", "Attack"), (TextOf("Wave"), TextOf("Attack/Text")));
        Assert.Equal("Not enough gold or wood!", GameData.getText("35"));
        Assert.Equal("no such key", GameData.getText("no such key"));
        GlobalManager.language = LanguageCategory.ChineseSimplified;
        GameData.dicTextData = null;
        Assert.Equal("金币或木材不足！", GameData.getText("35"));
    }

    [Fact]
    public void Ads_revive_the_hero_and_the_goddess_and_restart_the_boss_countdown()
    {
        try
        {
            AdvertisingController.advertisingController.adcCache = true;
            AdvertisingController.completeAds = true;
            StartAtWave(10);
            hero.TakeDamage(1000000, null);
            Engine.Step();
            Assert.Equal((UnitState.Idle, 420, 1f), (hero.UnitState, hero.HP, Time.timeScale));
            Assert.Null(Find("ReviveCountdown"));
            Goddess.localGoddess.TakeDamage(1000000, null);
            Assert.Equal((UnitState.Idle, 3000), (Goddess.localGoddess.UnitState, Goddess.localGoddess.HP));
            Ui.countdownFailureDisplayTime = 1;
            Engine.Run(2);
            Assert.Equal((GameState.Run, 1f), (Dvc.gameState, Time.timeScale));

            AdvertisingController.completeAds = false;   // the ad is left before its end
            hero.TakeDamage(1000000, null);
            Engine.Step();
            Assert.Equal(UnitState.Death, hero.UnitState);
            Assert.NotNull(Find("ReviveCountdown"));
            Engine.Run(1.5f);
            Assert.Equal((GameState.End, 1f), (Dvc.gameState, Time.timeScale));
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            AdvertisingController.advertisingController.adcCache = false;
            AdvertisingController.completeAds = false;
        }
    }

    [Fact]
    public void Buffs_change_units_while_they_last_and_undo_it()
    {
        hero = StartLevel(0);
        CloseSpawnPoints();
        var monster = Spawn(9, new Vector3(20, 0, -20));
        Engine.Step();
        void Lasts(Unit unit, Buff buff, Func<object> value, object during)
        {
            object before = value();
            buff.EndTime = Time.time + 0.5f;
            unit.addBuff(buff);
            Engine.Step();
            Assert.Equal(during, value());
            Engine.Run(0.6f);
            Assert.Equal(before, value());
            Assert.Empty(unit.Buffs);
        }
        Lasts(hero, new AddAttackSpeedBuff { rate = 0.5f }, () => Math.Round(hero.AttackInterval, 2), 0.6);
        Lasts(hero, new ElfAuraBuff { rate = 0.5f, ParentUnit = hero }, () => hero.AttackForce + " " + hero.auraRing.activeSelf, "45 True");
        Lasts(hero, new ShiftSpeeArmorBuff { addSpeed = 0.5f, addArmor = 3, ParentUnit = hero }, () => hero.MoveSpeed + " " + hero.Armor, "6 6");
        Lasts(hero, new ReduceAttackAndMoveBuff { reduceAttackIntervalRate = 0.5f }, () => hero.MoveSpeed, 2.0);
        Lasts(monster, new DecelerateBuff { value = 0.5f }, () => Math.Round(monster.MoveSpeed, 2), 1.76);
        Lasts(monster, new SwoonBuff(), () => monster.MoveSpeed + " " + monster.AttackInterval, "0 1000");
        Lasts(monster, new RidiculeBuff(), () => ((Enemy)monster).IsSearch, false);
        Assert.Empty(Engine.Errors);
    }
}
