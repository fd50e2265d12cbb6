/*
 * On purchase, every Summoner in DreamVillageController.friends whose category is EmployElves
 * gains Params[0] agility and one Grade. With two elves, both level up.
 */
using UnityEngine;

public class ForestElvesBookAgility : Prop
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
                    item.AddAgile(buff);
                    item.GetComponent<Summoner>().Grade += 1;
                }
            }
        }
    }
}
