using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The unit, effect and loot prefabs of the DreamVillage scene, each built once on first use.
/// Units: child 0 the blood bar canvas (Enemy kinds), child 1 "Model" with the Animator and the body renderer,
/// then "BlankPoint" and "LaunchPoint"; every unit carries the Arms shell, the data's AttackMode decides if it shoots.
/// </summary>
public static class LevelPrefabs
{
    private static GameObject[] heroes;
    private static GameObject[] monsters;
    private static GameObject[] specials;
    private static GameObject[] effects;
    private static GameObject wildMonster;
    private static GameObject shell;
    private static GameObject hurtText;
    private static GameObject lootPile;
    private static GameObject treasureBox;

    /// <summary>Index = GlobalManager.characterID: 0 warrior, 1 archer, 2 wizard.</summary>
    public static GameObject[] Heroes()
    {
        if (heroes == null)
        {
            heroes = new GameObject[] { Hero("Warrior"), Hero("Archer"), Hero("Wizard") };
        }
        return heroes;
    }

    /// <summary>Index = wave - 1; waves 10, 20 and 30 are bosses.</summary>
    public static GameObject[] Monsters()
    {
        if (monsters == null)
        {
            monsters = new GameObject[30];
            for (int i = 0; i < monsters.Length; i++)
            {
                int wave = i + 1;
                monsters[i] = Creature<Enemy>(wave % 10 == 0 ? "Boss" + wave : "Monster" + wave, "Enemy", 8, true);
                monsters[i].GetComponent<Enemy>().isBoss = wave % 10 == 0;
            }
        }
        return monsters;
    }

    /// <summary>Index = SpecialMonsterCategory value; 1 is the totem of the Call skill.</summary>
    public static GameObject[] Specials()
    {
        if (specials == null)
        {
            specials = new GameObject[6];
            specials[(int)SpecialMonsterCategory.Rabbit] = Creature<SummonerRabbit>("Rabbit", "Enemy", 8, false);
            specials[1] = Totem();
            specials[(int)SpecialMonsterCategory.Bear] = Creature<Summoner>("Bear", "Untagged", 14, true);
            specials[(int)SpecialMonsterCategory.EmployStoreMan] = Creature<Summoner>("StoneGiant", "Untagged", 14, true);
            specials[(int)SpecialMonsterCategory.EmployMage] = Creature<Summoner>("Mage", "Untagged", 14, true);
            specials[(int)SpecialMonsterCategory.EmployElves] = Creature<Summoner>("Elves", "Untagged", 14, true);
        }
        return specials;
    }

    public static GameObject WildMonster()
    {
        if (wildMonster == null)
        {
            wildMonster = Creature<WildEnemy>("WildMonster", "Enemy", 8, true);
        }
        return wildMonster;
    }

    /// <summary>0 hit effect of enemies, 1 level-up (follows the hero), 2 hit effect of the hero, goddess and summons.</summary>
    public static GameObject[] Effects()
    {
        if (effects == null)
        {
            effects = new GameObject[] { Effect("HitEffect", false), Effect("LevelUpEffect", true), Effect("IceEffect", false) };
        }
        return effects;
    }

    /// <summary>The Arms shell of Arrow and Magic attacks.</summary>
    public static GameObject Shell()
    {
        if (shell == null)
        {
            shell = Engine.Prefab("Shell", go =>
            {
                go.AddComponent<MeshRenderer>();
                go.AddComponent<Arms>();
            });
        }
        return shell;
    }

    /// <summary>The world damage number (DreamVillageUIController.hurtText): root with a TextMesh child running TextDamage.</summary>
    public static GameObject HurtText()
    {
        if (hurtText == null)
        {
            hurtText = Engine.Prefab("HurtText", go =>
            {
                var text = SceneKit.Obj("Text", go.transform, Vector3.zero, typeof(MeshRenderer), typeof(TextMesh), typeof(TextDamage));
                text.GetComponent<TextDamage>().root = go;
            });
        }
        return hurtText;
    }

    /// <summary>Gold or wood pile: child 0 faces the camera, its child 0 renders pictureSet[0] or [1].</summary>
    public static GameObject LootPile()
    {
        if (lootPile == null)
        {
            lootPile = Engine.Prefab("LootPile", go =>
            {
                go.tag = "ExplosiveProp";
                go.layer = 13;
                var col = go.AddComponent<SphereCollider>();
                col.radius = 0.5f;
                col.isTrigger = true;
                go.AddComponent<ExplosiveProp>();
                var sprite = SceneKit.Obj("Sprite", go.transform, Vector3.zero);
                SceneKit.Obj("Quad", sprite.transform, Vector3.zero, typeof(MeshRenderer));
            });
        }
        return lootPile;
    }

    /// <summary>Dropped item: entering its trigger shows the pick-up button, whose label is the item name.</summary>
    public static GameObject TreasureBox()
    {
        if (treasureBox == null)
        {
            treasureBox = Engine.Prefab("TreasureBox", go =>
            {
                go.layer = 13;
                var col = go.AddComponent<BoxCollider>();
                col.size = new Vector3(2, 2, 2);
                col.isTrigger = true;
                var box = go.AddComponent<TreasurePreset>();
                SceneKit.Obj("Model", go.transform, Vector3.zero, typeof(MeshRenderer));
                var canvas = SceneKit.Obj("Canvas", go.transform, new Vector3(0, 1.5f, 0), typeof(Canvas));
                canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                box.equipmentButton = SceneKit.Btn("PickupButton", canvas.transform, 0, 0, box.EquipmentPickup);
                box.equipmentName = box.equipmentButton.GetComponentInChildren<Text>();
            });
        }
        return treasureBox;
    }

    private static GameObject Hero(string name)
    {
        Shell(); // built first: no prefab is built inside another
        return Engine.Prefab(name, go =>
        {
            go.tag = "Player";
            go.layer = 10;
            Walker(go);
            go.AddComponent<Animator>().runtimeAnimatorController = SceneKit.HeroAnimator();
            var hero = go.AddComponent<Character>();
            SceneKit.Obj("Model", go.transform, Vector3.zero, typeof(MeshRenderer));
            hero.auraRing = SceneKit.Obj("AuraRing", go.transform, Vector3.zero);
            hero.auraRing.SetActive(false);
            hero.fireStromPrefab = SceneKit.Obj("FireStorm", go.transform, Vector3.zero);
            hero.fireStromPrefab.SetActive(false);
            Points(go, hero);
        });
    }

    /// <summary>What every walking unit carries: its body volume, its agent and its voice.</summary>
    private static void Walker(GameObject go)
    {
        var cc = go.AddComponent<CharacterController>();
        cc.center = new Vector3(0, 1, 0);
        cc.radius = 0.5f;
        cc.height = 2;
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<AudioSource>();
    }

    /// <summary>Wave monsters, wild monsters, rabbits and summons; detect adds the DetectArea targeting.</summary>
    private static GameObject Creature<T>(string name, string tag, int layer, bool detect) where T : Enemy
    {
        Shell();
        return Engine.Prefab(name, go =>
        {
            go.tag = tag;
            go.layer = layer;
            Walker(go);
            var unit = go.AddComponent<T>();
            Body(go, unit);
            if (detect)
            {
                go.AddComponent<DetectArea>();
            }
        });
    }

    /// <summary>Totem of the dark knight's Call skill; Call sets signType and parentAbility.</summary>
    private static GameObject Totem()
    {
        Shell();
        return Engine.Prefab("Totem", go =>
        {
            go.tag = "Enemy";
            go.layer = 8;
            var col = go.AddComponent<CapsuleCollider>();
            col.center = new Vector3(0, 1, 0);
            col.radius = 0.5f;
            col.height = 2;
            go.AddComponent<AudioSource>();
            Body(go, go.AddComponent<Totems>());
        });
    }

    private static void Body(GameObject go, Enemy unit)
    {
        var canvas = SceneKit.Obj("BloodCanvas", go.transform, new Vector3(0, 2.5f, 0), typeof(Canvas));
        canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        var strip = SceneKit.Obj("BloodStrip", canvas.transform, Vector3.zero, typeof(Slider));
        SceneKit.Obj("Background", strip.transform, Vector3.zero, typeof(Image));
        var fillArea = SceneKit.Obj("Fill Area", strip.transform, Vector3.zero);
        SceneKit.Obj("Fill", fillArea.transform, Vector3.zero, typeof(Image));
        unit.EnemyBloodStrip = strip.GetComponent<Slider>();
        unit.EnemyBloodStrip.value = 1;

        var model = SceneKit.Obj("Model", go.transform, Vector3.zero, typeof(Animator));
        model.GetComponent<Animator>().runtimeAnimatorController = SceneKit.MonsterAnimator();
        unit.discoloration = SceneKit.Obj("Body", model.transform, Vector3.zero, typeof(MeshRenderer));
        Points(go, unit);
    }

    private static void Points(GameObject go, Unit unit)
    {
        unit.blankPoint = SceneKit.Obj("BlankPoint", go.transform, new Vector3(0, 1, 0));
        unit.launchPoint = SceneKit.Obj("LaunchPoint", go.transform, new Vector3(0, 1, 0.5f));
        unit.shellPrefabs = Shell();
    }

    private static GameObject Effect(string name, bool follow)
    {
        return Engine.Prefab(name, go =>
        {
            go.AddComponent<MeshRenderer>();
            if (follow)
            {
                go.AddComponent<FollowTarget>();
            }
        });
    }
}
