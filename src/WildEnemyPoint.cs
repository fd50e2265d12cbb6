/*
 * Spawns this point's wild monster in Start, at the point's own position and rotation, and links
 * the monster back to the point. When saved progress is loaded, it spawns only if the saved entry
 * with the same ID is marked Alive.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// 野外敌人的生成点
/// </summary>
public class WildEnemyPoint : MonoBehaviour
{
    public int ID;

    public int monsterID;
    public GameObject monsterPrefab;

    [System.NonSerialized]
    public GameObject currentMonster;

    void Start()
    {
        if (!GlobalManager.isLoadProgress)
        {
            var obj = SpawnPoint.Spawner(monsterID, monsterPrefab, transform.position, transform.rotation);
            // The prefab must be set and carry WildEnemy, because the result is used without a
            // null check.
            var monster = obj.GetComponent<WildEnemy>();
            monster.spawnPoint = this.gameObject;
            currentMonster = obj;
        }
        else
        {
            var tmp = GlobalManager.GetProgress();
            if (tmp != null && tmp.WildSpawnPoints != null && tmp.WildSpawnPoints.Count > 0)
            {
                // No saved entry for this ID, or one that is not Alive, leaves the point empty and
                // currentMonster null.
                var sp = tmp.WildSpawnPoints.FirstOrDefault(a => a.ID == this.ID);
                if (sp != null && sp.Alive)
                {
                    var obj = SpawnPoint.Spawner(monsterID, monsterPrefab, transform.position, transform.rotation);
                    var monster = obj.GetComponent<WildEnemy>();
                    monster.spawnPoint = this.gameObject;
                    currentMonster = obj;
                }
            }
        }
    }
}
