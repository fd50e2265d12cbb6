/*
 * Summons Params[0] creatures around the releasing unit. Each one is spawned from the controller's
 * Bear prefab and given the monster-table data for ID 51. Its attack equals the releaser's
 * Intelligence and its HP is Intelligence times Params[1]. It gets a lifetime from Params[2],
 * takes the releaser's group and search range, and is added to the friends list.
 */
using System;
using UnityEngine;

/// <summary>
/// 召唤野猪
/// </summary>
public class SummonHerd : Ability
{
    /// <summary>
    /// 测试数据中野猪对应monster表中的编号    
    /// </summary>
    public const int monserID = 51;

    /// <summary>
    /// 外部调用接口
    /// </summary>
    public override void InitiativeExecute()
    {
        //召唤怪物数量
        int count = Convert.ToInt32(Params[0]);
        //血量倍数
        int hpTime = Convert.ToInt32(Params[1]);
        //持续时间
        float time = Convert.ToSingle(Params[2]);

        // A count of zero or less spawns nothing.
        for (int i = 0; i < count; ++i)
        {
            createBear(ReleaseUnit, hpTime, time);
        }
    }


    /// <summary>
    /// 创建熊
    /// </summary>
    /// <param name="sourceUnit">召唤者</param>
    /// <param name="hpTimes">血量倍数</param>
    /// <param name="time">持续时间</param>
    private void createBear(Unit sourceUnit, int hpTimes, float time)
    {
        // A random offset of up to 3 units. The circle's x/y are mapped onto world x/z, so the
        // summons spread over the ground plane around the summoner.
        Vector2 posVector = (UnityEngine.Random.insideUnitCircle * 3);
        Summoner summoner = GameObject.Instantiate(GameObject.FindObjectOfType<DreamVillageController>().specialMonsterPrefabs[(int)SpecialMonsterCategory.Bear],
            sourceUnit.transform.position + new Vector3(posVector.x, 0, posVector.y), Quaternion.identity).GetComponent<Summoner>();
        MonsterData data = GameData.getSingleData<MonsterData>(monserID);
        summoner.SetData(data, 1);
        summoner.AttackForce = ReleaseUnit.Intelligence;
        summoner.HP = ReleaseUnit.Intelligence * hpTimes;
        summoner.keepTime = time;
        summoner.parentObject = sourceUnit;
        summoner.specialMonsterCategory = SpecialMonsterCategory.Bear;
        summoner.SearchRange = sourceUnit.SearchRange;
        summoner.UnitGroup = sourceUnit.UnitGroup;
        if (DreamVillageController.friends != null)
            DreamVillageController.friends.Add(summoner);
    }
}
