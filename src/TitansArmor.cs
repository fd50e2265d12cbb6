/*
 * Equipment that adds Params[0] armor while installed and removes it on uninstall. Using it taunts
 * nearby visible units: each entry in the enemys list from another group within Params[1] units
 * has its Enemy target set to the wearer. Each such unit also receives a RidiculeBuff ending
 * Params[2] seconds from now.
 */
using System;
using UnityEngine;

/// <summary>
/// ЙсителФЛЄМз
/// </summary>
public class TitansArmor : Prop
{
    /// <summary>
    ///  ЙстЧАЦкзЊЕФжИСюЗДРЁЛж
    /// </summary>
    public override void InstallExecute()
    {
        int value = Convert.ToInt32(Params[0]);
        if (ParentUnit != null)
        {
            ParentUnit.Armor += value;
        }
    }
    /// <summary>
    ///  УтвпЪБЪЉЗХЕФжИСюЗДРЁЛж
    /// </summary>
    public override void UnInstallExecute()
    {
        int value = Convert.ToInt32(Params[0]);
        if (ParentUnit != null)
        {
            ParentUnit.Armor -= value;
        }
    }
    /// <summary>
    /// ЪЉЗХЕФжИСюЗДРЁЛж
    /// </summary>
    public override void UseExecute()
    {
        float radius = Convert.ToSingle(Params[1]);
        float ridiculeTime = Convert.ToSingle(Params[2]);
        if (DreamVillageController.enemys != null)
        {
            for (int i = 0; i < DreamVillageController.enemys.Count; i++)
            {
                Unit target = DreamVillageController.enemys[i];
                // Skips entries of the enemys list that share the wearer's group.
                if (ParentUnit.UnitGroup != target.UnitGroup)
                {
                    if (!target.IsHide && Vector3.Distance(ParentUnit.transform.position, target.transform.position) <= radius)
                    {
                        Enemy enemy = target.GetComponent<Enemy>();
                        // Units without an Enemy component get neither the target change nor the
                        // buff.
                        if (enemy != null)
                        {
                            enemy.target = ParentUnit.gameObject;
                            RidiculeBuff r = new RidiculeBuff();
                            // With Params[2] of 3, the buff ends 3 seconds after use.
                            r.EndTime = Time.time + ridiculeTime;
                            r.PropID = ID;
                            r.ExecuteCategory = ExecuteCategory.单次;
                            target.addNoRepeatBuff(r);
                        }
                    }
                }
            }
        }
    }
}
