/*
 * On purchase, each friendly Summoner of category EmployMage gains Params[0] agility and its Grade
 * rises by one; friends of other kinds, and non-Summoners, are left unchanged.
 */
using System;
using UnityEngine;

public class JusticeSacrificesBookAgility : Prop
{
    public override void BuyExecute()
    {
        int agility = Convert.ToInt32(Params[0]);
        foreach (var unit in DreamVillageController.friends)
        {
            Summoner summoner = unit as Summoner;
            if (summoner != null && summoner.specialMonsterCategory == SpecialMonsterCategory.EmployMage)
            {
                unit.AddAgile(agility);
                unit.GetComponent<Summoner>().Grade += 1;
            }
        }
    }
}
