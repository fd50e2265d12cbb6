/*
 * On purchase, each friendly EmployMage Summoner gains Params[0] to power, agility and
 * intelligence alike, and its Grade rises by one; friends of other kinds, and non-Summoners, are
 * left unchanged.
 */
using System;
using UnityEngine;

public class JusticeSacrificesBookKnowledge : Prop {
    public override void BuyExecute() {
        int knowledge = Convert.ToInt32(Params[0]);
        foreach (var unit in DreamVillageController.friends) {
            Summoner summoner = unit as Summoner;
            if (summoner != null && summoner.specialMonsterCategory == SpecialMonsterCategory.EmployMage) {
                unit.AddPower(knowledge);
                unit.AddAgile(knowledge);
                unit.AddIntelligence(knowledge);
                unit.GetComponent<Summoner>().Grade += 1;
            }
        }
    }
}
