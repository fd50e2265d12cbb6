/*
 * Equipment that adds the integer Params[0] to AttackForce and the float Params[1] to
 * BloodSuckRate on install, and subtracts both on uninstall. Params[1] is read as a float, so
 * lifesteal can be fractional, such as 0.1.
 */
using UnityEngine;

public class CrusaderSword : Prop
{
    public override void InstallExecute()
    {
        int buff1 = System.Convert.ToInt32(Params[0]);
        float buff2 = System.Convert.ToSingle(Params[1]);

        if (ParentUnit != null)
        {
            ParentUnit.AttackForce += buff1;
            ParentUnit.BloodSuckRate += buff2;
        }
    }

    public override void UnInstallExecute()
    {
        int buff1 = System.Convert.ToInt32(Params[0]);
        float buff2 = System.Convert.ToSingle(Params[1]);

        if (ParentUnit != null)
        {
            ParentUnit.AttackForce -= buff1;
            ParentUnit.BloodSuckRate -= buff2;
        }
    }
}
