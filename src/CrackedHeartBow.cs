/*
 * Equipment that raises the owner's SuppressionCount by Params[0] and agility by Params[1] on
 * install, and lowers both on uninstall. Params are parsed again at uninstall, so a change to
 * Params in between would leave a net difference.
 */
using UnityEngine;

public class CrackedHeartBow : Prop
{
    public override void InstallExecute()
    {
        int buff1 = System.Convert.ToInt32(Params[0]);
        int buff2 = System.Convert.ToInt32(Params[1]);

        if (ParentUnit != null)
        {
            ParentUnit.SuppressionCount += buff1;
            ParentUnit.AddAgile(buff2);
        }
    }

    public override void UnInstallExecute()
    {
        int buff1 = System.Convert.ToInt32(Params[0]);
        int buff2 = System.Convert.ToInt32(Params[1]);

        if (ParentUnit != null)
        {
            ParentUnit.SuppressionCount -= buff1;
            ParentUnit.AddAgile(-buff2);
        }
    }
}
