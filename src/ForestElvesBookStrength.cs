/*
 * On purchase, every EmployElves summoner among DreamVillageController.friends gains Params[0]
 * power and one Grade. The unit holding the prop gets nothing unless it is such an elf.
 */
using UnityEngine;

public class ForestElvesBookStrength : Prop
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
                    item.GetComponent<Summoner>().Grade += 1;
                }
            }
        }
    }
}
