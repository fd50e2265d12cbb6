/*
 * On purchase, adds Params[0] power to each friendly EmployStoreMan summoner and raises its Grade
 * by one; other friends are skipped.
 */
using System;

/// <summary>
/// 石巨人的力量书
/// </summary>
public class StoneGiantBookStrength : Prop
{
    public override void BuyExecute()
    {
        int value = Convert.ToInt32(Params[0]);
        foreach (var item in DreamVillageController.friends)
        {
            if (item is Summoner summoner && summoner.specialMonsterCategory == SpecialMonsterCategory.EmployStoreMan)
            {
                item.AddPower(value);
                item.GetComponent<Summoner>().Grade++;
            }
        }
    }
}
