/*
 * On purchase, lowers by Params[0] the cooldown of each local goddess ability above 10; e.g. 12
 * with Params[0] 5 becomes 7.
 */
using System;
using UnityEngine;

public class GoddessCoolingTime : Prop {
    public override void BuyExecute() {
        int time = Convert.ToInt32(Params[0]);
        if (Goddess.localGoddess != null) {
            foreach (var skill in Goddess.localGoddess.Abilitys) {
                if (skill.CoolingTime > 10) {
                    skill.CoolingTime -= time;
                }
            }
        }
    }
}
