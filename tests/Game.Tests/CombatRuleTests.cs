using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that attacks, kills and skills rest on: damage, criticals, life steal, experience, buffs.</summary>
public class CombatRuleTests : GameTest
{
    /// <summary>Swings at the target with the Attack button and waits for the hit.</summary>
    static void Swing(Character hero, Unit target)
    {
        hero.transform.LookAt(target.transform.position);
        Engine.Run((float)hero.AttackInterval);
        Engine.Click(Find("Attack"));
        Engine.Run(0.6f);
        hero.autoAttackSwitch = false;
    }

    [Fact]
    public void Damage_follows_armour_criticals_and_life_steal()
    {
        Random.InitState(7);
        Character hero = StartLevel(0);
        // The ancient treant at its camp, made harmless and tough
        Enemy target = Object.FindObjectsOfType<WildEnemyPoint>().First(p => p.ID == 6).currentMonster.GetComponent<Enemy>();
        target.baseData.HP = target.HP = 100000;
        target.AttackForce = 0;

        // Armour 10 takes a third off, armour -10 adds a third, 0 nothing
        int[] expected = { 66, 133, 100 };
        double[] armour = { 10, -10, 0 };
        for (int i = 0; i < armour.Length; i++)
        {
            target.Armor = armour[i];
            int hp = target.HP;
            target.TakeDamage(100, null);
            Assert.Equal(expected[i], hp - target.HP);
        }

        // The critical pool: entries roll in order, the first that fires sets the multiplier
        hero.CriticalPool.Add(new CriticalInfo() { Probability = 0, Times = 5 });
        Assert.Equal(1f, hero.CheckForCritial());
        hero.CriticalPool.Add(new CriticalInfo() { Probability = 0.25f, Times = 3 });
        int crits = Enumerable.Range(0, 2000).Count(i => hero.CheckForCritial() == 3f);
        Assert.InRange(crits, 400, 600);
        hero.CriticalPool.Insert(0, new CriticalInfo() { Probability = 1, Times = 2 });

        // A critical swing: twice the hit (force 30 ±10%)
        hero.transform.position = target.transform.position + new Vector3(0, 0, -1.5f);
        hero.Power = 0;
        int before = target.HP;
        Swing(hero, target);
        Assert.InRange(before - target.HP, 54, 64);
        hero.CriticalPool.Clear();

        // Life steal: never above the maximum, then each hit heals half the damage dealt
        hero.BloodSuckRate = 0.5f;
        target.TakeDamage(100, hero);
        Assert.Equal(hero.baseData.HP, hero.HP);
        Swing(hero, target);
        Assert.Equal(hero.baseData.HP, hero.HP);
        hero.HP = 200;
        for (int i = 0; i < 2; i++)
        {
            int heroHP = hero.HP;
            before = target.HP;
            Swing(hero, target);
            Assert.InRange(hero.HP - heroHP, (before - target.HP) / 2 - 1, (before - target.HP) / 2 + 1);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Experience_levels_up_at_thresholds_with_overflow_and_stops_at_max_level()
    {
        Character hero = StartLevel(0);
        hero.AddExperience(99);
        Assert.Equal(1, hero.Level);
        hero.AddExperience(1);
        Assert.Equal(2, hero.Level);
        Assert.Equal(0, hero.Experience);
        // Overflow spanning two levels (200 + 300)
        hero.AddExperience(550);
        Assert.Equal(4, hero.Level);
        Assert.Equal(50, hero.Experience);

        // A dead hero gains nothing
        hero.TakeDamage(100000, null);
        hero.AddExperience(500);
        Assert.Equal(50, hero.Experience);
        hero.Resurrection();

        // To the top: level 25, the rest is dropped, and nothing more is taken
        int toMax = GameConsts.EXPERIENCE_STORE.Skip(3).Sum() - 50;
        hero.AddExperience(toMax + 1000);
        Assert.Equal(GameConsts.EXPERIENCE_STORE.Length + 1, hero.Level);
        Assert.Equal(0, hero.Experience);
        hero.AddExperience(5000);
        Assert.Equal(25, hero.Level);
        Assert.Equal(0, hero.Experience);
        Assert.Equal("25", TextOf("HeroLevel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Buffs_replace_same_source_skip_repeats_expire_and_tick_a_set_count()
    {
        Character hero = StartLevel(0);
        double interval = hero.AttackInterval;
        Ability aura = Ability.getSingle(2, 1);

        // Applied on the next frame, undone when it expires
        hero.addBuff(new AddAttackSpeedBuff() { rate = 0.5f, Ability = aura, EndTime = Time.time + 2 });
        Engine.Step();
        Assert.Equal(interval * 0.5, hero.AttackInterval, 3);
        // The same skill again replaces it (the old one undone first)
        hero.addBuff(new AddAttackSpeedBuff() { rate = 0.25f, Ability = aura, EndTime = Time.time + 2 });
        Engine.Step();
        Assert.Single(hero.Buffs);
        Assert.Equal(interval * 0.75, hero.AttackInterval, 3);
        // No-repeat keeps the old one
        hero.addNoRepeatBuff(new AddAttackSpeedBuff() { rate = 0.5f, Ability = aura, EndTime = Time.time + 9 });
        Engine.Step();
        Assert.Single(hero.Buffs);
        Assert.Equal(interval * 0.75, hero.AttackInterval, 3);
        Engine.Run(2.1f);
        Assert.Empty(hero.Buffs);
        Assert.Equal(interval, hero.AttackInterval, 3);

        // Item buffs: the same PropID replaces, no-repeat keeps
        hero.addBuff(new ShiftSpeeArmorBuff() { PropID = 9, addArmor = 4, EndTime = Time.time + 5 });
        Engine.Step();
        hero.addBuff(new ShiftSpeeArmorBuff() { PropID = 9, addArmor = 2, EndTime = Time.time + 5 });
        hero.addNoRepeatBuff(new ShiftSpeeArmorBuff() { PropID = 9, addArmor = 8, EndTime = Time.time + 5 });
        Engine.Step();
        Assert.Single(hero.Buffs);
        Assert.Equal(hero.baseData.Armor + 2, hero.Armor, 3);

        // Periodic: one tick per interval until the count is used up, or until the end time
        Unit monster = Spawn(1, new Vector3(25, 0, -25));
        monster.addBuff(new BurnBuff() { value = 10, ExecuteCategory = ExecuteCategory.周期, IntervalTime = 0.5, IntervalCount = 3, EndTime = Time.time + 100 });
        Engine.Run(3f);
        Assert.Equal(monster.baseData.HP - 30, monster.HP);
        Assert.Empty(monster.Buffs);
        monster.addBuff(new BurnBuff() { value = 10, ExecuteCategory = ExecuteCategory.周期, IntervalTime = 0.5, IntervalCount = 9, EndTime = Time.time + 1.2f });
        Engine.Run(3f);
        Assert.Equal(monster.baseData.HP - 50, monster.HP);

        // The dead take no buffs
        monster.TakeDamage(100000, null);
        monster.addBuff(new BurnBuff() { value = 10, EndTime = Time.time + 5 });
        Assert.Empty(monster.Buffs);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Buffs_change_units_while_they_last_and_undo_it()
    {
        hero = StartLevel(0);
        CloseSpawnPoints();
        var monster = Spawn(9, new Vector3(20, 0, -20));
        Engine.Step();
        void Lasts(Unit unit, Buff buff, System.Func<object> value, object during)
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
        Lasts(hero, new ElfAuraBuff { rate = 0.5f, ParentUnit = hero }, () => hero.AttackForce + " " + hero.auraRing.activeSelf, "45 True");
        Lasts(hero, new ShiftSpeeArmorBuff { addSpeed = 0.5f, addArmor = 3, ParentUnit = hero }, () => hero.MoveSpeed + " " + hero.Armor, "6 6");
        Lasts(hero, new ReduceAttackAndMoveBuff { reduceMoveSpeedRate = 0.5f }, () => hero.MoveSpeed, 2.0);
        Lasts(monster, new DecelerateBuff { value = 0.5f }, () => System.Math.Round(monster.MoveSpeed, 2), 1.76);
        Lasts(monster, new SwoonBuff(), () => monster.MoveSpeed + " " + monster.AttackInterval, "0 1000");
        Lasts(monster, new RidiculeBuff(), () => ((Enemy)monster).IsSearch, false);
        Assert.Empty(Engine.Errors);
    }
}
