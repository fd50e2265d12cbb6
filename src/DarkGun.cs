/*
 * Equipment that raises the owner's AttackForce by Params[0] while installed. Uninstall subtracts
 * the same value, and both steps are skipped when there is no owner.
 */
using UnityEngine;

public class DarkGun : Prop
{
    public override void InstallExecute()
    {
        int buff = System.Convert.ToInt32(Params[0]);

        if (ParentUnit != null)
        {
            ParentUnit.AttackForce += buff;
        }
    }

    public override void UnInstallExecute()
    {
        int buff = System.Convert.ToInt32(Params[0]);

        if (ParentUnit != null)
        {
            ParentUnit.AttackForce -= buff;
        }
    }
}
