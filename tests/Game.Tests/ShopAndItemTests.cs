/*
 * Drives the shop panel, the quick item bar and the mercenary shop through UI clicks, checking
 * tips, gold and bar contents after each step. OpenShop picks a shop by number, and Select and Buy
 * pick goods by item ID. Items dragged off the bar land in a treasure box on the ground and come
 * back through PickupButton when the hero stands on it. A mercenary is bought once, follows a
 * chosen leader and can be revived for a price that doubles after a revival.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopAndItemTests : GameTest
{
    [Fact]
    public void Shop_lists_sells_and_buys_with_gold()
    {
        hero = StartLevel(0);
        Assert.Null(Find("UI/Shop"));
        OpenShop(1);
        Assert.Equal("装备店", TextOf("ShopName"));
        Assert.Equal("武器", TextOf("Category1/Title"));
        Assert.Equal(4, Find("Categories").transform.childCount);
        Select(1);
        Assert.Equal(("十字军之剑", "400"), (TextOf("ItemName"), TextOf("PriceGold")));
        Engine.Click(Find("Buy"));                  // 300 gold is too little
        Assert.Equal("金币或木材不足！", Tip);
        Assert.Equal("0 0 0 0 0 0", Bar);

        // 300 plus 500 makes 800; the 400 sword leaves 400, shown as ShopGold.
        Dvc.AddCoin(500);
        Engine.Click(Find("Buy"));
        Assert.Equal("购买成功！", Tip);
        Assert.Equal("400", TextOf("ShopGold"));
        Assert.Equal("1 0 0 0 0 0", Bar);
        Sell(1);
        // Selling gives back 200, half the 400 price, so gold goes from 400 to 600.
        Assert.Equal("600", TextOf("UI/Gold"));
        Assert.Equal("0 0 0 0 0 0", Bar);
        Engine.Click(Find("CloseShop"));
        Assert.Null(Find("ShopPanel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Quick_bar_uses_drops_and_picks_up_items()
    {
        hero = StartLevel(0);
        Dvc.AddCoin(10000);
        Dvc.AddWood(100);
        OpenShop(2);
        // The two potions of item 30 share slot 1, shown as 30x2, with Slot1/Count reading 2.
        Buy(30, 30);
        OpenShop(1);
        Buy(1, 2, 3, 9);
        Assert.Equal("30x2 1 2 3 9 0", Bar);
        Assert.Equal(Bar, Slots(true));
        Assert.Equal("2", TextOf("Slot1/Count"));
        // The hero's base is 30, and the sword, item 1, adds 15, as the drop to 83 after it leaves
        // shows.
        Assert.Equal(30 + 15 + 25 + 20 + 8, hero.AttackForce);   // the axe also gives 8 power
        Engine.Click(Find("CloseShop"));

        Engine.Press(Find("Slot1"));                // drag the whole stack away: the slot empties, the box holds both
        Engine.Move(200, 0);
        Engine.Release();
        Assert.Equal("0 1 2 3 9 0", Bar);
        Assert.Null(Find("Slot1/Count"));
        // Standing on the box and stepping a frame makes PickupButton appear; picking up returns
        // both potions to slot 1 as a stack.
        hero.transform.position = Object.FindObjectOfType<TreasurePreset>().transform.position;
        Engine.Step();
        Engine.Click(Find("PickupButton"));
        Engine.Step();
        Assert.Equal("30x2 1 2 3 9 0", Bar);

        hero.HP = 100;
        Engine.Click(Find("Slot1"));                // a life potion
        // The potion takes HP from 100 to 400, and the stack falls to one, so the count label
        // goes.
        Assert.Equal(400, hero.HP);
        Assert.Equal("30 1 2 3 9 0", Bar);
        Assert.Null(Find("Slot1/Count"));
        Engine.Click(Find("Slot5"));                // the mirage wand starts its cooldown
        Assert.Equal(1f, Find("Slot5/Cooling").GetComponent<Image>().fillAmount);

        Engine.Press(Find("Slot2"));                // drag the sword off the bar: a treasure box
        Engine.Move(200, 0);
        Engine.Release();
        Assert.Equal("30 0 2 3 9 0", Bar);
        Assert.Equal(30 + 25 + 20 + 8, hero.AttackForce);
        var box = Object.FindObjectOfType<TreasurePreset>().transform.position;
        OpenShop(2);
        // Items 31 and 32 fill slots 2 and 6, so the bar is full when the sword is offered.
        Buy(31, 32);
        Engine.Click(Find("CloseShop"));
        hero.transform.position = new Vector3(box.x, 0, box.z);
        Engine.Step();
        Assert.Equal("十字军之剑", TextOf("PickupButton/Text"));
        Engine.Click(Find("PickupButton"));         // bag full
        Assert.Equal("道具栏已满！", Tip);
        // Using the last potion empties slot 1, where the next pickup puts the sword: 1 31 2 3 9
        // 32.
        Engine.Click(Find("Slot1"));
        Engine.Click(Find("PickupButton"));
        Engine.Step();
        Assert.Equal("1 31 2 3 9 32", Bar);
        Assert.Null(Object.FindObjectOfType<TreasurePreset>());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Mercenaries_are_hired_once_follow_and_revive()
    {
        hero = StartLevel(0);
        Dvc.AddCoin(5000);
        OpenShop(4);
        Buy(80);
        // 5000 less 4300 gives 700 as the price of item 80.
        Assert.Equal(4300, Dvc.coinCount);
        var giant = (Summoner)DreamVillageController.SearchTarget(SpecialMonsterCategory.EmployStoreMan);
        Assert.Equal(57, giant.ID);
        Assert.NotNull(Find("Mercenaries/StoneGiant"));
        Buy(80);                                    // only one of each
        Assert.Equal("当前无法购买！", Tip);
        Assert.Equal(4300, Dvc.coinCount);
        Engine.Click(Find("CloseShop"));

        Engine.Click(Find("FollowStoneGiant"));
        Engine.Click(Find("FollowHero"));
        // Choosing the stone giant and then the hero as leader sets the giant's parentObject to
        // the hero.
        Assert.Same(hero, giant.parentObject);
        hero.transform.position = new Vector3(10, 0, -10);
        Engine.Run(4);
        // After 4 s of running, the giant is within 3 units of the hero's new position.
        Assert.InRange(Vector3.Distance(giant.transform.position, hero.transform.position), 0, 3);

        giant.TakeDamage(1000000, null);
        Engine.Click(Find("Mercenaries/StoneGiant"));   // a dead mercenary's avatar and follow choice still answer
        Engine.Step();
        Assert.Equal("石巨人", TextOf("InfoName"));
        Engine.Click(Find("CloseInfo"));
        Engine.Click(Find("FollowStoneGiant"));
        Engine.Click(Find("FollowHero"));
        OpenShop(4);
        Select(83);
        Assert.Equal("200", TextOf("PriceGold"));
        Engine.Click(Find("Buy"));
        // Item 83 at 200 gold brings the dead giant back to Idle at its full base HP.
        Assert.Equal((UnitState.Idle, giant.baseData.HP), (giant.UnitState, giant.HP));
        giant.TakeDamage(1000000, null);
        Select(83);
        Assert.Equal("400", TextOf("PriceGold"));   // dearer per revival
        Assert.Empty(Engine.Errors);
    }
}
