/*
 * Equipment that adds Params[0] intelligence and cuts each carrier ability's cooldown by 30% while
 * installed, saving each cut in coolingTime in ability order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 填时空手套
/// </summary>
public class StickTimeSpace : Prop {
    List<double> coolingTime = new List<double>();
    public override void InstallExecute() {
        int attribute = Convert.ToInt32(Params[0]);

        if (ParentUnit != null) {
            ParentUnit.AddIntelligence(attribute);
        }

        foreach (var skillItem in ParentUnit != null ? ParentUnit.Abilitys : new List<Ability>()) {
            double ratio = skillItem.CoolingTime * 0.3;
            coolingTime.Add(ratio);
            skillItem.CoolingTime -= (float)ratio;
        }
    }
    public override void UnInstallExecute() {
        int attribute = -Convert.ToInt32(Params[0]);
        if (ParentUnit != null) {
            ParentUnit.AddIntelligence(attribute);
        }

        List<Ability> abilitys = ParentUnit != null ? ParentUnit.Abilitys : new List<Ability>();

        for (int i = 0; i < abilitys.Count; i++) {
            // Restores by index: a cooldown of 10 was cut by 3 to 7 and gets the 3 back, which
            // relies on the ability list keeping its order and length since install.
            abilitys[i].CoolingTime += (float)coolingTime[i];
        }
    }
}
