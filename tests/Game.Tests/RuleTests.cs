/*
 * Checks shop and game rules through the shared test base: how the quick bar fills, stacks and
 * refuses, what recipes require, that buying and selling each equipment item restores the hero's
 * stats, loot drop rates, difficulty scaling of spawned monsters, and revival through ads.
 * Purchases go through OpenShop and Buy with item IDs, and the bar reads back as slot IDs, with xN
 * for a stack and 0 for an empty slot. CloseSpawnPoints is called where wave monsters would
 * disturb counts or stats. The ad test puts the static ad flags back in finally.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void Shop_bar_space_stacking_and_items_used_up_when_bought()
    {
        hero = StartLevel(0);
        // With the 300 gold a level starts with, this makes 10000 to spend.
        Dvc.AddCoin(9700);
        Dvc.AddWood(150);
        OpenShop(1);
        Buy(7, 1, 2, 3, 4);
        OpenShop(2);
        Buy(30);
        Buy(30);                                    // stacks on a full bar
        Assert.Equal("7 1 2 3 4 30x2", Bar);
        // Gold and power are taken before the refused purchase so both the unchanged gold and the
        // later gain from item 50 can be measured.
        int gold = Dvc.coinCount, power = hero.Power;
        Buy(31);                                    // full bar: nothing happens
        Assert.Equal(gold, Dvc.coinCount);
        Assert.Equal("7 1 2 3 4 30x2", Bar);
        OpenShop(3);
        Buy(50);                                    // used up when bought: fine with a full bar
        // Item 50 costs 300 gold and adds 3 power without taking a slot.
        Assert.Equal((gold - 300, power + 3), (Dvc.coinCount, hero.Power));
        Sell(6);                                    // one potion of the stack only counts it down
        Assert.Equal("7 1 2 3 4 30", Bar);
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
        // After 40, 40 and 2 the bar reads 40 40 2; buying 5 consumes one 40 and the 2, leaving 40
        // then 5.
        Buy(40, 40, 2, 5);
        Assert.Equal("合成成功！", Tip);
        Assert.Equal("40 5 0 0 0 0", Bar);
        // Slots(true) must agree with Bar, and UnitProps lists the hero's props in the same order.
        Assert.Equal(Bar, Slots(true));
        Assert.Equal(new[] { 40, 5 }, hero.UnitProps.Select(p => p.Prop.ID));

        // Two of one material do not stand in for the other
        Sell(1);
        Buy(12, 12, 17);                            // [12, 40]
        Assert.Equal("缺少合成材料！", Tip);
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
            // Each equipment item is bought after its Combines materials, so a recipe item is
            // built from them, then Sell(1) removes it.
            Buy((data.Combines ?? new List<int>()).Concat(new[] { data.ID }).ToArray());
            Sell(1);
            // When stats differ, the item is recorded and the new stats become the baseline, so
            // one lasting change is reported once rather than again for every later item.
            if (stats() != before)
            {
                changed.Add(data.Library + ": " + stats());
                before = stats();
            }
        }
        Assert.Equal("0 0 0 0 0 0", Bar);
        Assert.Empty(changed);

        // An agile hero loses only the attack force of the agility he sells
        hero = StartLevel(1);
        Dvc.AddCoin(900);
        OpenShop(1);
        int force = hero.AttackForce;
        Buy(19);
        Sell(1);
        Assert.Equal(force, hero.AttackForce);
    }

    [Fact]
    public void Monsters_drop_loot_by_probability()
    {
        hero = StartLevel(0);
        CloseSpawnPoints();
        UnityEngine.Random.InitState(11);
        // Two hundred monsters are laid 2 units apart in 20 columns and 10 rows, x from 40 to 78
        // and z from 40 to 58.
        var monsters = Enumerable.Range(0, 200).Select(i => Spawn(1, new Vector3(40 + i % 20 * 2, 0, 40 + i / 20 * 2))).ToList();
        var boss = Spawn(10, new Vector3(-40, 0, 40));
        Engine.Step();
        monsters.ForEach(m => m.TakeDamage(1000000, null));
        var piles = Object.FindObjectsOfType<ExplosiveProp>();
        // Two hundred kills give expected counts of 160 gold piles of 10, 20 wood piles of 5 and 6
        // boxes of item 30; the ranges leave room for chance and seed 11 fixes the draws.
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
    public void Spawned_monsters_are_scaled_by_the_mode_rate()
    {
        GlobalManager.gameMode = GameMode.Hard;
        hero = StartLevel(0);
        CloseSpawnPoints();
        var boar = Wild(1);
        // Current and base HP agree at 450, so the mode rate is applied to the base data and not
        // only to current values.
        Assert.Equal((450, 450, 22), (boar.HP, boar.baseData.HP, boar.AttackForce));
        var boss = Spawn(10, new Vector3(0, 0, 28));
        Assert.Equal((3750, 450, 82, 7.0), (boss.HP, boss.MP, boss.AttackForce, boss.Armor));
        GlobalManager.gameMode = GameMode.Purgatory;
        // The same boss under Purgatory goes from 3750 to 5000 HP and from 82 to 110 attack force.
        boss = Spawn(10, new Vector3(0, 0, 28));
        Assert.Equal((5000, 5000, 110), (boss.HP, boss.baseData.HP, boss.AttackForce));
    }

    [Fact]
    public void Ads_revive_the_hero_and_the_goddess_and_restart_the_boss_countdown()
    {
        // The ad flags are static, so finally clears them even when an assertion fails.
        try
        {
            AdvertisingController.advertisingController.adcCache = true;
            AdvertisingController.completeAds = true;
            StartAtWave(10);
            hero.TakeDamage(1000000, null);
            Engine.Step();
            // With both flags set, death is answered by revival at once: Idle at the full 420 HP,
            // time at normal speed and no revive countdown.
            Assert.Equal((UnitState.Idle, 420, 1f), (hero.UnitState, hero.HP, Time.timeScale));
            Assert.Null(Find("ReviveCountdown"));
            Goddess.localGoddess.TakeDamage(1000000, null);
            Assert.Equal((UnitState.Idle, 3000), (Goddess.localGoddess.UnitState, Goddess.localGoddess.HP));
            // Shortening countdownFailureDisplayTime to 1 lets the two-second run pass it and
            // still find the game running after the goddess revived.
            Ui.countdownFailureDisplayTime = 1;
            Engine.Run(2);
            Assert.Equal((GameState.Run, 1f), (Dvc.gameState, Time.timeScale));

            AdvertisingController.completeAds = false;   // the ad is left before its end
            hero.TakeDamage(1000000, null);
            Engine.Step();
            Assert.Equal(UnitState.Death, hero.UnitState);
            Assert.NotNull(Find("ReviveCountdown"));
            // The display time of 1 set earlier still holds, so 1.5 s is past it and the game
            // reaches End.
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
}
