using System;
using UnityEngine;

public class GuardKnowledgeBook : Prop {
    /// <summary>
    /// One value is added to power, agility and intelligence alike, so Params[0] = 5 gives +5 to
    /// each.
    /// </summary>
    public override void BuyExecute() {
        int intelligence = Convert.ToInt32(Params[0]);
        if (Goddess.localGoddess != null) {
            Goddess.localGoddess.AddPower(intelligence);
            Goddess.localGoddess.AddAgile(intelligence);
            Goddess.localGoddess.AddIntelligence(intelligence);
        }
    }
}
