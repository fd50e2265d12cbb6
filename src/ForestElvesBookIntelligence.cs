/*
 * On purchase, walks DreamVillageController.friends and gives each EmployElves summoner Params[0]
 * intelligence plus one Grade. Other units, including non-summoners, are left alone, and with no
 * elves nothing changes.
 */
using UnityEngine;

public class ForestElvesBookIntelligence : Prop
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
                    item.AddIntelligence(buff);
                    item.GetComponent<Summoner>().Grade += 1;
                }
            }

        }
    }
}
