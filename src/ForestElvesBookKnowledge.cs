/*
 * On purchase, each EmployElves summoner in DreamVillageController.friends gains Params[0] power,
 * agility and intelligence, plus one Grade. A value of 5 means +5 to all three stats.
 */
using UnityEngine;

public class ForestElvesBookKnowledge : Prop
{
    public override void BuyExecute()
    {
        int buff = System.Convert.ToInt32(Params[0]);

        foreach (Unit item in DreamVillageController.friends)
        {
            if (item is Summoner)
            {
                Summoner summoner = item as Summoner;

                if (summoner.specialMonsterCategory == SpecialMonsterCategory.EmployElves)
                {
                    item.AddPower(buff);
                    item.AddAgile(buff);
                    item.AddIntelligence(buff);

                    item.GetComponent<Summoner>().Grade += 1;
                }
            }
        }
    }
}
