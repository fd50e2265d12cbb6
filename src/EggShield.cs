/*
 * Shield that adds Params[0] armor while installed and reflects part of each hit back at a living
 * attacker. Uninstall adds the negated armor value.
 */
using UnityEngine;

public class EggShield : Prop
{
    public override void InstallExecute()
    {
        int buff = System.Convert.ToInt32(Params[0]);

        if (ParentUnit != null)
        {
            ParentUnit.Armor += buff;
        }
    }

    public override void TakeDamageExecute(Unit attacker, int hurt)
    {
        float buff = System.Convert.ToSingle(Params[1]);

        if (attacker != null)
        {
            if (attacker.UnitState != UnitState.Death)
            {
                // The reflected amount is hurt times Params[1], truncated: a 40 hit with 0.25
                // returns 10. It is ordinary damage credited to the owner.
                attacker.TakeDamage((int)(hurt * buff), ParentUnit, false);
            }
        }
    }

    public override void UnInstallExecute()
    {
        int buff = -System.Convert.ToInt32(Params[0]);

        if (ParentUnit != null)
        {
            ParentUnit.Armor += buff;
        }
    }
}
