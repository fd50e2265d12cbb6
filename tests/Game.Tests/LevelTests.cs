using System.Collections.Generic;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Level start, moving, waves, attack, kills and loot, skills.</summary>
public class LevelTests : GameTest
{
    static List<Enemy> WaveMonsters()
    {
        return DreamVillageController.enemys.OfType<Enemy>().Where(e => !(e is WildEnemy) && e.UnitState != UnitState.Death).ToList();
    }

    static void Stick(float dx, float dy, float seconds)
    {
        Engine.Press(Find("Joystick"));
        Engine.Move(dx, dy);
        Engine.Run(seconds);
        Engine.Release();
    }

    [Fact]
    public void Level_starts_with_hero_goddess_HUD_guide_and_joystick_mode()
    {
        PlayerPrefs.SetInt("RockerControl", 1);
        Character hero = StartLevel(0);
        Assert.Equal("Warrior(Clone)", hero.name);
        Assert.Equal(new Vector3(0, 0, -4), hero.transform.position);
        Assert.Equal(Vector3.zero, Find("Goddess").transform.position);
        Assert.Equal("420/420", TextOf("HeroHPText"));
        Assert.Equal("100/100", TextOf("HeroMPText"));
        Assert.Equal("1", TextOf("HeroLevel"));
        GoddessData goddess = GameData.getSingleData<GoddessData>(1);
        Assert.Equal(goddess.HP + "/" + goddess.HP, TextOf("GoddessHPText"));
        Assert.Equal("300", TextOf("Gold"));
        Assert.Equal(string.Format(GameData.getText("23"), 1), TextOf("Wave"));
        Assert.Equal(GameData.getText("Guide1"), TextOf("GuideText"));
        Assert.False(Find("Joystick").GetComponent<SimpleJoystick>().SnapsToFinger);

        // The bars follow the hero
        hero.TakeDamage(105, null);
        Assert.Equal(hero.HP + "/420", TextOf("HeroHPText"));
        hero.AddExperience(50);
        Assert.Equal(0.5f, Find("HeroExp").GetComponent<Image>().fillAmount, 3);
        Engine.Run(6f);
        Assert.Null(Find("Guide"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Joystick_moves_the_hero_relative_to_the_camera_which_follows()
    {
        Character hero = StartLevel(0);
        Transform camera = Find("Main Camera").transform;
        Vector3 start = hero.transform.position;
        Stick(0, -50, 1f);
        Vector3 moved = hero.transform.position - start;
        // Down on the stick is towards the camera (south); MoveSpeed 4, less the share the downward push takes
        Assert.InRange(moved.z, -4.1f, -2.9f);
        Assert.True(Vector3.Distance(new Vector3(0, 33, -18), camera.position - hero.transform.position) < 0.01f);

        // Dragging the view turns the camera around the hero; up is then the camera's new forward
        float yaw = camera.eulerAngles.y;
        Engine.Press(Find("Panel"));
        Engine.Move(50, 0);
        Engine.Release();
        Assert.InRange((camera.eulerAngles.y - yaw + 540) % 360 - 180, 9.9f, 10.1f);
        Vector3 forward = new Vector3(camera.forward.x, 0, camera.forward.z);
        start = hero.transform.position;
        Stick(0, 50, 1f);
        Assert.True(Vector3.Angle(hero.transform.position - start, forward) < 2f);
        // The hero faces the way he walks, straight ahead or to the side
        Assert.True(Vector3.Angle(hero.transform.forward, forward) < 2f);
        Stick(-50, 0, 0.2f);
        Assert.True(Vector3.Angle(hero.transform.forward, -camera.right) < 2f);
        Stick(50, 0, 0.2f);
        Assert.True(Vector3.Angle(hero.transform.forward, camera.right) < 2f);

        // Stick input cancels auto attack
        Engine.Click(Find("Attack"));
        Assert.True(hero.autoAttackSwitch);
        Stick(50, 0, 0.2f);
        Assert.False(hero.autoAttackSwitch);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Waves_spawn_march_fight_and_follow_each_other()
    {
        Character hero = StartLevel(0);
        Engine.Run(4.5f);
        Assert.Empty(WaveMonsters());
        Engine.Run(1.5f);
        Enemy first = WaveMonsters().First();
        Assert.Contains(Dvc.spawnPoints, p => Vector3.Distance(p.transform.position, first.transform.position) < 1.5f);
        float distance = first.transform.position.magnitude;
        Engine.Run(2f);
        Assert.True(first.transform.position.magnitude < distance - 3f);

        // Whoever they meet is fought: the hero stood in their way
        Engine.Run(6f);
        hero.transform.position = WaveMonsters().First().transform.position + new Vector3(0, 0, -1.5f);
        Engine.Run(3f);
        Assert.True(hero.HP < hero.baseData.HP);

        int goddessLevel = Goddess.localGoddess.Level;
        foreach (Enemy monster in WaveMonsters())
        {
            monster.TakeDamage(100000, hero);
        }
        Engine.Step();
        Assert.Equal(2, Dvc.wave);
        Assert.Equal(goddessLevel + 1, Goddess.localGoddess.Level);
        Engine.Run(7f);
        Assert.Equal(string.Format(GameData.getText("23"), 2), TextOf("Wave"));
        Assert.Contains(WaveMonsters(), m => m.ID == 2);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Attack_hits_the_unit_in_front_keeps_attacking_and_not_when_dead()
    {
        Random.InitState(11);
        Character hero = StartLevel(0);
        Engine.Run(1.5f);
        hero.transform.position = new Vector3(0, 0, -10);
        Unit front = Spawn(1, new Vector3(0, 0, -8.5f));
        Unit back = Spawn(1, new Vector3(0, 0, -11.5f));
        hero.transform.LookAt(front.transform.position);
        Engine.Click(Find("Attack"));
        Engine.Run(0.5f);
        // One target (SuppressionCount 1), the one faced; AttackForce 30 ±10%, no armour
        Assert.InRange(front.baseData.HP - front.HP, 27, 32);
        Assert.Equal(back.baseData.HP, back.HP);
        Assert.Equal((front.baseData.HP - front.HP).ToString(), Object.FindObjectOfType<TextMesh>().text);

        // Auto attack finishes the first and finds the next
        Engine.Run(5f);
        Assert.Equal(UnitState.Death, front.UnitState);
        Assert.True(back.HP < back.baseData.HP);
        Assert.NotEqual(UnitState.Death, back.UnitState);

        // Dead heroes do not attack
        hero.TakeDamage(100000, null);
        int hp = back.HP;
        Engine.Click(Find("Attack"));
        Engine.Run(2f);
        Assert.Equal(UnitState.Death, hero.UnitState);
        Assert.Equal(hp, back.HP);

        // A ranged hero fires a shell that does the damage
        hero = StartLevel(1);
        Engine.Run(1.5f);
        Unit target = Spawn(1, hero.transform.position + new Vector3(0, 0, 5));
        hero.transform.LookAt(target.transform.position);
        Engine.Click(Find("Attack"));
        for (int i = 0; i < 30 && Object.FindObjectsOfType<Arms>().Length == 0; i++)
        {
            Engine.Step();
        }
        Assert.NotEmpty(Object.FindObjectsOfType<Arms>());
        Assert.Equal(target.baseData.HP, target.HP);
        Engine.Run(1f);
        Assert.True(target.HP < target.baseData.HP);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Kills_give_experience_level_ups_and_loot()
    {
        Character hero = StartLevel(0);
        DreamVillageController dvc = Dvc;
        foreach (SpawnPoint point in dvc.spawnPoints)
        {
            point.isOpen = false;
        }
        hero.TakeDamage(200, null);

        // Killing a wild stone guard (120 experience): level 2 with 20 over, full refill, stats up
        Enemy guard = Wild(3);
        hero.transform.position = guard.transform.position + new Vector3(5, 0, 0);
        guard.TakeDamage(100000, hero);
        Assert.Equal(2, hero.Level);
        Assert.Equal(20, hero.Experience);
        Assert.Equal("2", TextOf("HeroLevel"));
        Assert.Equal("460/460", TextOf("HeroHPText"));
        Assert.NotNull(Find("LevelUpEffect(Clone)"));
        AudioSource sound = hero.GetComponent<AudioSource>();
        Assert.Equal((dvc.cuttingAudios[2], true), (sound.clip, sound.isPlaying));
        Engine.Step();
        Assert.NotNull(Find("SkillUp1"));

        // Gold and wood piles fly to the hero standing at them
        Assert.Equal(2, Object.FindObjectsOfType<ExplosiveProp>().Length);
        hero.transform.position = guard.transform.position;
        Engine.Run(2f);
        Assert.Empty(Object.FindObjectsOfType<ExplosiveProp>());
        Assert.Equal("360", TextOf("Gold"));
        Assert.Equal("80", TextOf("Wood"));

        // Another's kill within 10 units also gives the hero experience; piles nobody takes are credited after 30 s
        Enemy giant = Wild(5);
        Random.InitState(3);
        giant.TakeDamage(100000, Goddess.localGoddess);
        Unit boar = Spawn(1, hero.transform.position);   // burnt to death at his feet: the box shows its button at once
        Random.InitState(27);
        boar.addBuff(new BurnBuff { value = 100000, ParentUnit = Goddess.localGoddess, ExecuteCategory = ExecuteCategory.周期, IntervalTime = 0.1, IntervalCount = 1, EndTime = Time.time + 1 });
        Engine.Run(0.3f);
        Assert.Equal(30, hero.Experience);
        Assert.NotNull(Find("PickupButton"));
        Engine.Run(31f);
        Assert.Empty(Object.FindObjectsOfType<ExplosiveProp>());
        Assert.Equal("560", TextOf("Gold"));
        Assert.Equal("280", TextOf("Wood"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Skills_are_raised_on_level_up_and_cast_for_MP_with_cooldown()
    {
        Character hero = StartLevel(0);
        Engine.Click(Find("Skill1"));
        Assert.Null(Find("Bear(Clone)"));
        hero.AddExperience(100);
        Engine.Step();
        Assert.Null(Find("SkillUp4"));
        Engine.Click(Find("SkillUp1"));
        Assert.Equal("1", TextOf("SkillSlot1/Level"));

        // Summon bears: 55 MP and the cooldown overlay; a second tap while cooling does nothing
        Engine.Click(Find("Skill1"));
        Assert.Equal(hero.baseData.MP - 55, hero.MP);
        Assert.NotNull(Find("Bear(Clone)"));
        Assert.Equal(1f, Find("SkillSlot1/Cooling").GetComponent<Image>().fillAmount);
        Engine.Click(Find("Skill1"));
        Assert.Equal(hero.baseData.MP - 55, hero.MP);

        // A long press shows the skill's information while held
        Engine.Press(Find("Skill1"));
        Engine.Run(1f);
        Assert.NotNull(Find("SkillInfo"));
        Engine.Release();
        Assert.Null(Find("SkillInfo"));

        // Level 4: the fourth slot; the attack speed aura works by itself; raising skill 1 keeps its cooldown
        hero.AddExperience(200 + 300);
        Engine.Step();
        double interval = hero.AttackInterval;
        Engine.Click(Find("SkillUp2"));
        Assert.NotNull(Find("SkillUp4"));
        int mpBefore = hero.MP;
        Engine.Click(Find("Skill2"));   // a passive skill is not cast by a tap
        Assert.Null(Find("SkillSlot2/Cooling"));
        Assert.Equal(mpBefore, hero.MP);
        Engine.Click(Find("SkillUp1"));
        Engine.Run(6f);
        Assert.True(hero.AttackInterval < interval);
        int mp = hero.MP;
        Engine.Click(Find("Skill1"));
        Assert.Equal(mp, hero.MP);

        // Cooled (28 s at level 2): not while protected; too little MP shows tip 37
        Engine.Run(21.5f);
        hero.IsProtection = true;
        Engine.Click(Find("Skill1"));
        Assert.Equal(mp, hero.MP);
        hero.IsProtection = false;
        hero.MP = 20;
        Engine.Click(Find("Skill1"));
        Assert.Equal(20, hero.MP);
        Assert.Equal(GameData.getText("37"), Tip);
        hero.MP = 100;
        Engine.Click(Find("Skill1"));
        Assert.Equal(40, hero.MP);
        Engine.Step();

        // A bear killed leaves the friends once its death has played
        Find("Bear(Clone)").GetComponent<Unit>().TakeDamage(1000000, null);
        Engine.Run(3f);
        Assert.DoesNotContain(DreamVillageController.friends, f => f == null);
        Assert.Empty(Engine.Errors);
    }
}
