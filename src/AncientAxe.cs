/*
 * Equipment that adds Params[0] to the owner's AttackForce and Params[1] power on install.
 * Uninstall subtracts the same amounts, so a matched pair leaves both stats unchanged. Nothing
 * happens without a ParentUnit.
 */
using UnityEngine;

public class AncientAxe : Prop
{
    public override void InstallExecute()
    {
        int buff1 = System.Convert.ToInt32(Params[0]);
        int buff2 = System.Convert.ToInt32(Params[1]);

        if (ParentUnit != null)
        {
            ParentUnit.AttackForce += buff1;
            ParentUnit.AddPower(buff2);
        }
    }

    public override void UnInstallExecute()
    {
        int buff1 = System.Convert.ToInt32(Params[0]);
        int buff2 = System.Convert.ToInt32(Params[1]);

        if (ParentUnit != null)
        {
            ParentUnit.AttackForce -= buff1;
            ParentUnit.AddPower(-buff2);
        }
    }
}
