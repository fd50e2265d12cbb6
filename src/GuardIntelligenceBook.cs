/*
 * On purchase, adds Params[0] intelligence to the local goddess; with no local goddess the
 * purchase changes nothing.
 */
using System;
using UnityEngine;

public class GuardIntelligenceBook : Prop {
    public override void BuyExecute() {
        int intelligence = Convert.ToInt32(Params[0]);
        if (Goddess.localGoddess != null) {
            Goddess.localGoddess.AddIntelligence(intelligence);
        }
    }
}
