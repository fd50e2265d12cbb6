/*
 * On purchase, adds Params[0] to the carrier's power, agility and intelligence, if a carrier is
 * set.
 */
using System;
using UnityEngine;

public class KnowledgeBook : Prop {
    public override void BuyExecute() {
        int attribute = Convert.ToInt32(Params[0]);
        if (ParentUnit != null) {
            ParentUnit.AddPower(attribute);
            ParentUnit.AddAgile(attribute);
            ParentUnit.AddIntelligence(attribute);
        }
    }
}
