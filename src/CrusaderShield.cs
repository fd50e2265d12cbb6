/*
 * Equipment that adds Params[0] armor to the owner on install and removes the same amount on
 * uninstall. Without an owner it has no effect.
 */
using UnityEngine;

public class CrusaderShield : Prop
{
    public override void InstallExecute()
    {
        int buff = System.Convert.ToInt32(Params[0]);

        if (ParentUnit != null)
        {
            ParentUnit.Armor += buff;
        }
    }

    public override void UnInstallExecute()
    {
        int buff = System.Convert.ToInt32(Params[0]);

        if (ParentUnit != null)
        {
            ParentUnit.Armor -= buff;
        }
    }
}
