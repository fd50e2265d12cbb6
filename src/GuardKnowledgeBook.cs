/*
 * On purchase, adds the same Params[0] amount to the local goddess's power, agility and
 * intelligence, skipping all three if no local goddess exists.
 */
using System;
using UnityEngine;

public class GuardKnowledgeBook : Prop {
    public override void BuyExecute() {
        int attribute = Convert.ToInt32(Params[0]);
        if (Goddess.localGoddess != null) {
            Goddess.localGoddess.AddPower(attribute);
            Goddess.localGoddess.AddAgile(attribute);
            Goddess.localGoddess.AddIntelligence(attribute);
        }
    }
}
