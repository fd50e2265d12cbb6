/*
 * On purchase, adds Params[0] agility to the local goddess, if one exists.
 */
using System;
using UnityEngine;

public class GuardAgileBook : Prop {
    public override void BuyExecute() {
        int agile = Convert.ToInt32(Params[0]);
        if (Goddess.localGoddess != null) {
            Goddess.localGoddess.AddAgile(agile);
        }
    }
}
