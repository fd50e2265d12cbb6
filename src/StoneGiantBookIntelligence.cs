/*
 * On purchase, each friendly Summoner of category EmployStoreMan gains Params[0] intelligence and
 * its Grade rises by one; friends of other kinds, and non-Summoners, are left unchanged.
 */
using System;
using UnityEngine;

public class StoneGiantBookIntelligence : Prop {

    public override void BuyExecute() {
        int intelligence = Convert.ToInt32(Params[0]);
        foreach (var unit in DreamVillageController.friends) {
            Summoner summoner = unit as Summoner;
            if (summoner != null && summoner.specialMonsterCategory == SpecialMonsterCategory.EmployStoreMan) {
                unit.AddIntelligence(intelligence);
                unit.GetComponent<Summoner>().Grade += 1;
            }
        }
    }
}
