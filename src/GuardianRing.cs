/*
 * Equipment that adds Params[0] armor to its carrier on install and subtracts the same amount on
 * uninstall, so a paired install and uninstall leave armor as it was.
 */
using System;
using UnityEngine;

/// <summary>
/// 护卫指环
/// </summary>
public class GuardianRing : Prop {
    public override void InstallExecute() {
        int armor = Convert.ToInt32(Params[0]);
        if (ParentUnit != null) {
            ParentUnit.Armor += armor;
        }
    }
    public override void UnInstallExecute() {
        int armor = Convert.ToInt32(Params[0]);
        if (ParentUnit != null) {
            ParentUnit.Armor -= armor;
        }
    }
}
