using UnityEngine;

public class FollowProtagonist : Prop
{
    private Unit parentObject;

    public Unit currenRole;

    public Summoner currenTarget;

    /// <summary>
    /// 从UI购买技能到添加到召唤油包上会执行此方法
    /// </summary>
    public override void BuyExecute()
    {
        //购买召喚員
        int monsterID = System.Convert.ToInt32(Params[0]);
        int followTarget = System.Convert.ToInt32(Params[1]);

        // Monster ids 57, 58 and 59 select the hired unit type. Any other id leaves currenRole
        // null, and nothing is reassigned.
        if (monsterID == 57)
        {
            currenRole = DreamVillageController.SearchTarget(SpecialMonsterCategory.EmployStoreMan);
        }

        if (monsterID == 58)
        {
            currenRole = DreamVillageController.SearchTarget(SpecialMonsterCategory.EmployMage);
        }

        if (monsterID == 59)
        {
            currenRole = DreamVillageController.SearchTarget(SpecialMonsterCategory.EmployElves);
        }


        // followTarget 1 follows the local character, 2 the goddess.
        if (followTarget == 1)
        {
            parentObject = Character.localCharacter;
        }

        if (followTarget == 2)
        {
            parentObject = Goddess.localGoddess;
        }

        if (currenRole != null && parentObject != null)
        {
            // Re-parents the found hired unit so it follows the chosen character.
            currenTarget = currenRole as Summoner;
            currenTarget.parentObject = parentObject;
        }
    }
}
