/*
 * Shop prop that hires a mercenary Summoner next to the goddess. BuyExecute reads the monster ID,
 * prefab category and keep time from Params and spawns the unit through CreateEmployer. It then
 * shows the UI mercenary entry for IDs 57, 58 or 59 as slots 0, 1 or 2. IsPurchaseExecute blocks a
 * second hire of a category already present among friends. CreateEmployer is static; it loads the
 * MonsterData and sets parent, category and group before adding the unit to friends.
 */
using System;
using UnityEngine;

public class RecruitEmployer : Prop
{
    private int specialMonsterCategory;
    public override void BuyExecute()
    {
        int monsterID = Convert.ToInt32(Params[0]);
        specialMonsterCategory = Convert.ToInt32(Params[1]);
        float time = Convert.ToSingle(Params[2]);
        // The mercenary array is fetched before spawning; BuyExecute ignores CreateEmployer's
        // result, so the slot is shown even when no unit was created.
        GameObject[] mercenary = GameObject.Find("UI").GetComponent<DreamVillageUIController>().mercenary;

        CreateEmployer(monsterID ,specialMonsterCategory, time);
        if (monsterID == 57)
        {
            mercenary[0].gameObject.SetActive(true);
        }if (monsterID == 58)
        {
            mercenary[1].gameObject.SetActive(true);
        }if (monsterID == 59)
        {
            mercenary[2].gameObject.SetActive(true);
        }
    }

    public override bool IsPurchaseExecute()
    {
        foreach (var item in DreamVillageController.friends)
        {
            Summoner friend = item as Summoner;
            if (friend != null)
            {
                specialMonsterCategory = Convert.ToInt32(Params[1]);
                if ((int)friend.specialMonsterCategory == specialMonsterCategory) {
                    return false;
                }
            }
        }
        return true;
    }
    public static GameObject CreateEmployer(int monsterID, int specialMonsterCategory, float time)
    {
        GameObject goddess = GameObject.Find("Goddess");

        // A random point within radius 3 of the goddess, applied on the X and Z axes so the height
        // is unchanged.
        Vector2 offset = UnityEngine.Random.insideUnitCircle * 3;

        DreamVillageController vc = GameObject.FindObjectOfType<DreamVillageController>();

        if (goddess != null)
        {
            // 创建雇佣兵
            GameObject summoner = GameObject.Instantiate(vc.specialMonsterPrefabs[specialMonsterCategory],
             goddess.transform.position + new Vector3(offset.x, 0, offset.y), Quaternion.identity);
            Summoner employer = summoner.GetComponent<Summoner>();

            #region 数据加载

            MonsterData data = GameData.getSingleData<MonsterData>(monsterID);

            employer.SetData(data, 1f);

            employer.keepTime = time;

            employer.parentObject = goddess.GetComponent<Unit>();

            employer.specialMonsterCategory = (SpecialMonsterCategory)specialMonsterCategory;

            employer.UnitGroup = UnitGroup.正义;
            #endregion
            if (DreamVillageController.friends != null)
            {
                DreamVillageController.friends.Add(employer);
            }

            return summoner;
        }
        
        // No object named Goddess means no spawn and a null result.
        return null;
    }
}
