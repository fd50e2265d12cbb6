/*
 * Equipment that adds Params[0] attack and Params[1] life-steal rate while installed and subtracts
 * the same amounts on uninstall. Both values are parsed again each time, so Params must not change
 * in between.
 */
using System;

/// <summary>
/// ШКНфЕФЫРГН
/// </summary>
public class TitansSword : Prop
{
    /// <summary>
    /// ЧАЦкзЊЕФжИСюЗДРЁЛж
    /// </summary>
    public override void InstallExecute()
    {
        int value = Convert.ToInt32(Params[0]);
        float value1 = Convert.ToSingle(Params[1]);
        if (ParentUnit != null)
        {
            ParentUnit.AttackForce += value;
            ParentUnit.BloodSuckRate += value1;
        }
    }
    /// <summary>
    /// УтвпЪБЪЉЗХЕФжИСюЗДРЁЛж
    /// </summary>
    public override void UnInstallExecute()
    {
        int value = Convert.ToInt32(Params[0]);
        float value1 = Convert.ToSingle(Params[1]);
        if (ParentUnit != null)
        {
            ParentUnit.AttackForce -= value;
            ParentUnit.BloodSuckRate -= value1;
        }
    }
}
