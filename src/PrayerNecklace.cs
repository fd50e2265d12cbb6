/*
 * Equipment giving Params[0] attack force and a shorter attack interval while installed.
 */
using System;
using UnityEngine;

/// <summary>
/// 祈祷项链
/// </summary>
public class PrayerNecklace : Prop
{
    public override void InstallExecute()
    {
        int attackForce = Convert.ToInt32(Params[0]);
        float speed = Convert.ToSingle(Params[1]);

        if (ParentUnit != null)
        {
            ParentUnit.AttackForce += attackForce;
            // Shortens the interval by the fraction Params[1] of its current value.
            ParentUnit.AttackInterval -= (ParentUnit.AttackInterval * speed);
        }
    }
    public override void UnInstallExecute()
    {
        int attackForce = Convert.ToInt32(Params[0]);
        float speed = Convert.ToSingle(Params[1]);
        if (ParentUnit != null)
        {
            ParentUnit.AttackForce -= attackForce;
            if (speed < 1)
            {
                // Dividing by (1 - speed) undoes the install step: 2.0 with speed 0.25 becomes
                // 1.5, and 1.5 / 0.75 restores 2.0; with speed 1 or more the interval is left as
                // it is.
                ParentUnit.AttackInterval /= (1 - speed);
            }
        }
    }
}
