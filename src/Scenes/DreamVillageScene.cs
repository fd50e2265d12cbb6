using UnityEngine;

/// <summary>
/// The world of scene "DreamVillage": the goddess at the origin, the hero spawn south of her, the three wave spawn
/// points to the north (SpawnPoint2, ID 2, is the boss point), four shops around her and six wild monster camps.
/// </summary>
public static class DreamVillageScene
{
    // cuttingAudios: 0 music, 1 hit, 2 level up, 3 click, 4 attack, 5 pick up, 6 revive
    private static readonly string[] audioNames = { "BackgroundMusic", "Hit", "LevelUp", "Click", "Attack", "PickUp", "Revive" };

    // Wild camps: MonsterData rows 71 (weak) to 76 (strong), the strong ones farther out
    private static readonly int[] wildMonsters = { 71, 72, 73, 74, 75, 76 };
    private static readonly Vector3[] wildPoints =
    {
        new Vector3(-15, 0, -5), new Vector3(15, 0, -5), new Vector3(-12, 0, -12),
        new Vector3(12, 0, -12), new Vector3(-18, 0, 6), new Vector3(18, 0, 6)
    };

    public static void Build()
    {
        DreamVillageUIController ui = DreamVillageUI.Build();
        ui.hurtText = LevelPrefabs.HurtText();

        // CameraOrbit keeps the camera at (0, 33, -18) from the hero, looking down at it
        var heroSpawn = new Vector3(0, 0, -4);
        var startCameraPoint = SceneKit.Obj("StartCameraPoint", null, heroSpawn + new Vector3(0, 33, -18));
        startCameraPoint.transform.LookAt(heroSpawn);
        var goddessCameraPoint = SceneKit.Obj("GoddessCameraPoint", null, new Vector3(0, 33, -18));
        goddessCameraPoint.transform.LookAt(Vector3.zero);

        var mainCamera = SceneKit.Obj("Main Camera", null, startCameraPoint.transform.position,
            typeof(Camera), typeof(AudioListener), typeof(CameraOrbit), typeof(ScreenCaptureCoroutine));
        mainCamera.tag = "MainCamera";
        mainCamera.transform.rotation = startCameraPoint.transform.rotation;

        // MapClickArea.mapClickAreaCamera: looks down on the map, shown while the minimap is pressed
        var mapCamera = SceneKit.Obj("MinimapCamera", null, new Vector3(0, 70, 0), typeof(Camera));
        mapCamera.transform.eulerAngles = new Vector3(90, 0, 0);
        mapCamera.GetComponent<Camera>().orthographic = true;

        var dvc = SceneKit.Obj("Controller", null, Vector3.zero, typeof(DreamVillageController)).GetComponent<DreamVillageController>();
        dvc.dvu = ui;
        dvc.heroPrefabs = LevelPrefabs.Heroes();
        dvc.monsterListPrefab = LevelPrefabs.Monsters();
        dvc.specialMonsterPrefabs = LevelPrefabs.Specials();
        dvc.effectPrefab = LevelPrefabs.Effects();
        dvc.dropEquipmentPrefab = LevelPrefabs.LootPile();
        dvc.treasureBoxPreset = LevelPrefabs.TreasureBox();
        dvc.pictureSet = new Material[] { SceneKit.Asset<Material>("Materials/Gold"), SceneKit.Asset<Material>("Materials/Wood") };
        dvc.cuttingAudios = new AudioClip[audioNames.Length];
        for (int i = 0; i < audioNames.Length; i++)
        {
            dvc.cuttingAudios[i] = SceneKit.Asset<AudioClip>("Audio/" + audioNames[i]);
        }
        dvc.goddessCameraPoint = goddessCameraPoint;
        dvc.startCameraPoint = startCameraPoint;
        dvc.spawnPointHero = SceneKit.Obj("HeroSpawnPoint", null, heroSpawn);

        BuildGoddess();

        dvc.spawnPoints = new SpawnPoint[]
        {
            Spawn(1, new Vector3(-20, 0, 20), dvc),
            Spawn(2, new Vector3(0, 0, 28), dvc),
            Spawn(3, new Vector3(20, 0, 20), dvc)
        };

        Store("EquipmentStore", StoreButton.StorType.EquipmentStore, new Vector3(-8, 0, 0));
        Store("PharmacyStore", StoreButton.StorType.PharmacyStore, new Vector3(8, 0, 0));
        Store("BookStore", StoreButton.StorType.BookStore, new Vector3(-6, 0, -6));
        Store("MercenaryStore", StoreButton.StorType.MercenaryStore, new Vector3(6, 0, -6));

        for (int i = 0; i < wildMonsters.Length; i++)
        {
            Wild(i + 1, wildMonsters[i], wildPoints[i]);
        }

        // The title's music and sound sources live on (DontDestroyOnLoad); a level loaded directly makes them itself.
        foreach (GameObject source in new[] { TitleScene.MusicPrefab(), TitleScene.SoundPrefab() })
        {
            if (GameObject.FindGameObjectWithTag(source.tag) == null)
            {
                Object.Instantiate(source);
            }
        }

        DreamVillageUI.Wire(ui, dvc);
    }

    private static void BuildGoddess()
    {
        var go = SceneKit.Obj("Goddess", null, Vector3.zero, typeof(AudioSource), typeof(Animator), typeof(CapsuleCollider), typeof(Goddess));
        go.tag = "Goddess";
        go.layer = 11;
        go.GetComponent<Animator>().runtimeAnimatorController = SceneKit.GoddessAnimator();
        var body = go.GetComponent<CapsuleCollider>();
        body.center = new Vector3(0, 1.5f, 0);
        body.radius = 1;
        body.height = 3;
        go.GetComponent<Goddess>().controller = body;
        SceneKit.Obj("Model", go.transform, Vector3.zero, typeof(MeshRenderer));
    }

    private static SpawnPoint Spawn(int id, Vector3 position, DreamVillageController dvc)
    {
        var point = SceneKit.Obj("SpawnPoint" + id, null, position, typeof(SpawnPoint)).GetComponent<SpawnPoint>();
        point.ID = id;
        point.isOpen = true;
        point.dvc = dvc;
        return point;
    }

    // Entering the trigger shows the shop button for that shop.
    private static void Store(string name, StoreButton.StorType type, Vector3 position)
    {
        var go = SceneKit.Obj(name, null, position, typeof(SphereCollider), typeof(StoreButton));
        var area = go.GetComponent<SphereCollider>();
        area.radius = 2;
        area.isTrigger = true;
        go.GetComponent<StoreButton>().storType = type;
    }

    private static void Wild(int id, int monsterID, Vector3 position)
    {
        var point = SceneKit.Obj("WildEnemyPoint" + id, null, position, typeof(WildEnemyPoint)).GetComponent<WildEnemyPoint>();
        point.ID = id;
        point.monsterID = monsterID;
        point.monsterPrefab = LevelPrefabs.WildMonster();
    }
}
