/*
 * On purchase, each friendly Summoner of category EmployMage gains Params[0] power and its Grade
 * rises by one; friends of other kinds, and non-Summoners, are left unchanged.
 */
using System;
using UnityEngine;

public class JusticeSacrificesBookStrength : Prop
{
    public override void BuyExecute()
    {
        int power = Convert.ToInt32(Params[0]);
        foreach (var unit in DreamVillageController.friends)
        {
            Summoner summoner = unit as Summoner;
            if (summoner != null && summoner.specialMonsterCategory == SpecialMonsterCategory.EmployMage)
            {
                unit.AddPower(power);
                unit.GetComponent<Summoner>().Grade += 1;
            }
        }
    }
}
