/*
 * On purchase, each friendly Summoner of category EmployStoreMan gains Params[0] agility and its
 * Grade rises by one; all other friends are left unchanged.
 */
using System;
using UnityEngine;

public class StoneGiantBookAgility : Prop {   
    public override void BuyExecute() {
        int agility = Convert.ToInt32(Params[0]);
        foreach (var unit in DreamVillageController.friends) {
            Summoner summoner = unit as Summoner;
            if (summoner != null && summoner.specialMonsterCategory == SpecialMonsterCategory.EmployStoreMan) {
                unit.AddAgile(agility);
                unit.GetComponent<Summoner>().Grade += 1;
            }
        }
    }
}
