/*
 * On purchase, adds Params[0] intelligence to this prop's carrier unit, if one is set.
 */
using System;
using UnityEngine;

public class IntelligenceBook : Prop {
    public override void BuyExecute() {
        int intelligence = Convert.ToInt32(Params[0]);
        if (ParentUnit != null) {
            ParentUnit.AddIntelligence(intelligence);
        }
    }
}
