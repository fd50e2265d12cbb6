/*
 * Spawns the monsters of each wave. WaveManager arms an open point with dvc.oddMumbers monsters
 * and the current wave's prefab, and Update then spawns one monster at a random interval of 0.3 to
 * 1.3 s until the count runs out. On waves that are multiples of ten, most of the count spawns the
 * previous wave's monster, and only the point with ID 2 spawns the wave's own monster at the end
 * (on wave 30, also at counts 3 and 2). Both static Spawner overloads instantiate the prefab, load
 * its MonsterData, register it in DreamVillageController.enemys and apply the mode rate.
 */
using System;
using UnityEngine;
/// <summary>
/// 怪物出生点
/// </summary>
public class SpawnPoint : MonoBehaviour
{
    public int ID;
    [System.NonSerialized]
    public float spawnerTimeRecord;
    [System.NonSerialized]
    /// <summary>
    /// 出生点上限及计数器
    /// </summary>
    public int spawnerCount;
    [System.NonSerialized]
    /// <summary>
    /// 当前生成的怪物预设体
    /// </summary>
    public GameObject monsterPrefab;
    [System.NonSerialized]//出生点是否召唤怪物
    public bool enemySpawnPointState;
    public DreamVillageController dvc;

    private float spawInterval = 1.0f;//出现间隔

    public bool isOpen;//出生点是否开启

    void Start()
    {
        if (isOpen)
        {
            spawnerTimeRecord = Time.time + 5;
        }
    }

    void Update()
    {
        if (!isOpen)
        {
            return;
        }

        //在怪物没有大浪
        if (dvc.wave % 10 != 0)
        {
            if (Time.time - spawnerTimeRecord > spawInterval)
            {
                if (spawnerCount > 0)
                {
                    Spawner(dvc.wave, monsterPrefab, this.transform.position);
                    spawnerCount--;
                    spawnerTimeRecord = Time.time;
                }
                if (spawnerCount == 0)
                {
                    enemySpawnPointState = false;
                }
                spawInterval = UnityEngine.Random.Range(0.3f, 1.3f);
            }
            return;
        }

        //在怪物大浪了
        if (dvc.wave % 10 == 0)
        {
            //到达第十波 通知计时开始
            dvc.dvu.gu.GetComponent<GuideUI>().Show(3, 0);

            if (Time.time - spawnerTimeRecord > spawInterval)
            {
                //先生成上一波的普通怪物
                if (spawnerCount > 3 && spawnerCount <= dvc.oddMumbers)
                {
                    monsterPrefab = dvc.monsterListPrefab[dvc.wave-2];
                    Spawner(dvc.wave - 1, monsterPrefab, this.transform.position);
                    spawnerCount--;
                    spawnerTimeRecord = Time.time;
                }
                //第30波时由2号出生点召唤boss
                else if (spawnerCount > 1 && spawnerCount <= 3 && spawnerCount <= dvc.oddMumbers)
                {
                    // On wave 30, ID 2 spawns the wave-30 monster at counts 3, 2 and 1; other
                    // points only count down.
                    if(dvc.wave == 30)
                    {
                        if (this.ID == 2)
                        {
                            monsterPrefab = dvc.monsterListPrefab[dvc.wave - 1];
                            Spawner(dvc.wave, monsterPrefab, this.transform.position);
                        }
                        spawnerCount--;
                        spawnerTimeRecord = Time.time;
                    }
                    else
                    {
                        monsterPrefab = dvc.monsterListPrefab[dvc.wave - 2];
                        Spawner(dvc.wave - 1, monsterPrefab, this.transform.position);
                        spawnerCount--;
                        spawnerTimeRecord = Time.time;
                    }
                }
                //最后由2号出生点召唤boss 之后怪物生成器停止
                else if (spawnerCount == 1)
                {
                    if (this.ID == 2)
                    {
                        monsterPrefab = dvc.monsterListPrefab[dvc.wave - 1];
                        Spawner(dvc.wave, monsterPrefab, this.transform.position);
                    }
                    spawnerCount--;
                    spawnerTimeRecord = Time.time;
                    enemySpawnPointState = false;
                }
                spawInterval = UnityEngine.Random.Range(0.3f, 1.3f);
            }
        }
    }

    /// <summary>
    /// 进入下一波
    /// </summary>
    public void WaveManager()
    {
        if (!isOpen)
        {
            return;
        }

        // List index wave - 1 holds the prefab for the current wave, e.g. wave 7 uses index 6.
        spawnerCount = dvc.oddMumbers;
        monsterPrefab = dvc.monsterListPrefab[dvc.wave-1];
        enemySpawnPointState = true;
    }

    /// <summary>
    /// 怪物生成
    /// </summary>
    /// <param name="dataID">怪物生成条目数据ID</param>
    /// <param name="prefab">怪物预设体</param>
    /// <param name="pos">生成位置</param>
    /// <returns></returns>
    public static GameObject Spawner(int dataID, GameObject prefab, Vector3 pos, Quaternion qua)
    {
        // This overload spawns at the exact position and rotation, and only Normal monsters get
        // the Goddess as originalTarget.
        GameObject result = null;

        if (prefab != null)
        {
            var go = MonoBehaviour.Instantiate(prefab, pos, qua);
            // The MonsterData for dataID must exist, because its category is read without a check.
            MonsterData data = GameData.getSingleData<MonsterData>(dataID);

            var enemy = go.GetComponent<Enemy>();
            //需要变更目标的怪物
            if (data.MonsterCategory == (int)MonsterCategory.Normal)
            {
                enemy.originalTarget = GetGoddess();
            }

            enemy.UnitGroup = UnitGroup.邪恶;
            // DreamVillageController.enemys must be non-null here, unlike in Enemy, which checks
            // it first.
            DreamVillageController.enemys.Add(enemy);

            // The global mode rate is handed to SetData together with the monster's data.
            var rate = GlobalManager.GetModeRate();
            enemy.SetData(data, rate);

            result = go;
        }
        return result;
    }

    /// <summary>
    /// 怪物生成
    /// </summary>
    /// <param name="dataID">怪物生成条目数据ID</param>
    /// <param name="prefab">怪物预设体</param>
    /// <param name="pos">生成位置</param>
    /// <returns></returns>
    public static GameObject Spawner(int dataID, GameObject prefab, Vector3 pos)
    {
        GameObject result = null;

        if (prefab != null)
        {
            // Monsters are scattered within one unit of the point on the XZ plane and face the
            // identity rotation.
            var getPosition = UnityEngine.Random.insideUnitCircle * 1f;
            var go = MonoBehaviour.Instantiate(prefab, pos + new Vector3(getPosition.x, 0f, getPosition.y), Quaternion.identity);

            MonsterData data = GameData.getSingleData<MonsterData>(dataID);

            var enemy = go.GetComponent<Enemy>();
            //需要变更目标的怪物
            if (data.MonsterCategory == (int)MonsterCategory.Normal || data.MonsterCategory == (int)MonsterCategory.BryPig)
            {
                enemy.originalTarget = GetGoddess();
            }

            enemy.UnitGroup = UnitGroup.邪恶;
            DreamVillageController.enemys.Add(enemy);

            var rate = GlobalManager.GetModeRate();
            enemy.SetData(data, rate);

            result = go;
        }

        return result;
    }

    /// <summary>
    /// Returns the object tagged "Goddess", or null when Unity finds none.
    /// </summary>
    private static GameObject GetGoddess()
    {
        return GameObject.FindGameObjectWithTag("Goddess");
    }
}
