/*
 * On purchase, raises power, agility and intelligence by Params[0] for every friendly summoner
 * whose special category is EmployStoreMan, and raises that summoner's Grade by one.
 */
using System;

/// <summary>
/// 石巨人的知识书
/// </summary>
public class StoneGiantBookKnowledge : Prop
{ 
    public override void BuyExecute()
    {
        int value = Convert.ToInt32(Params[0]);
        foreach (var item in DreamVillageController.friends)
        {
            if(item is Summoner summoner&&summoner.specialMonsterCategory==SpecialMonsterCategory.EmployStoreMan)
            {
                item.AddPower(value);
                item.AddAgile(value);
                item.AddIntelligence(value);
                item.GetComponent<Summoner>().Grade++;
            }
        }
    }
}
