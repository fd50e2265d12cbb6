/*
 * Equipment that, while installed, adds a critical entry with Probability Params[1] and Times
 * Params[2] to the carrier's pool, along with Params[0] to each of power, agility and
 * intelligence. UnInstallExecute removes that entry and adds the negated amount to the same three
 * attributes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 震撼之书
/// </summary>
public class Shocked : Prop {
    /// <summary>
    /// Keeps the entry added at install so uninstall can pass that same object to Remove.
    /// </summary>
    private CriticalInfo criticalInfo = new CriticalInfo();

    public override void InstallExecute() {
        int attribute = Convert.ToInt32(Params[0]);
        float probability = Convert.ToSingle(Params[1]);
        int times = Convert.ToInt32(Params[2]);

        if (ParentUnit != null) {
            criticalInfo = new CriticalInfo {
                Probability = probability,
                Times = times
            };
            ParentUnit.CriticalPool.Add(criticalInfo);

            ParentUnit.AddPower(attribute);
            ParentUnit.AddAgile(attribute);
            ParentUnit.AddIntelligence(attribute);
        }
    }
    public override void UnInstallExecute() {
        int attribute = Convert.ToInt32(Params[0]);

        if (ParentUnit != null) {
            if (ParentUnit.CriticalPool.Count > 0) {
                ParentUnit.CriticalPool.Remove(criticalInfo);
            }

            ParentUnit.AddPower(-attribute);
            ParentUnit.AddAgile(-attribute);
            ParentUnit.AddIntelligence(-attribute);
        }
    }
}
