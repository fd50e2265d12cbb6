/*
 * Equipment that adds Params[0] power while installed, removes it again on uninstall, and doubles
 * the hit multiplier against targets below 30% of base HP.
 */
using System;

/// <summary>
/// ЫРГНөДБхЖЬ
/// </summary>
public class SwordDeath : Prop
{
    /// <summary>
    /// ЧАЦкзЊ
    /// </summary>
    public override void InstallExecute()
    {
        int value = Convert.ToInt32(Params[0]);
        if (ParentUnit != null)
        {
            ParentUnit.AddPower(value);
        }
    }
    /// <summary>
    /// ЧАЦкзЊ
    /// </summary>
    public override void UnInstallExecute()
    {
        int value = -Convert.ToInt32(Params[0]);
        if (ParentUnit != null)
        {
            ParentUnit.AddPower(value);
        }
    }
    /// <summary>
    /// ЙЅЛїЪЉЗХЕФжИСюЗДРЁЛј
    /// </summary>
    /// <param name="target">БЛЙЅЛїДђЕФЕЅЮЛ</param>
    /// <param name="propTimes">ЙЅЛїЕФБЖТЪ</param>
    public override void HitExecute(Unit target,ref float propTimes)
    {
        // For example, base HP 200 gives a threshold of 60: a target at 59 sets propTimes to 2,
        // while one at 60 leaves it unchanged.
        if (target.HP < target.baseData.HP * 0.3) //ЕЅЮЛЕФЩњУќаЁгкзюДѓЩњУќЕФ30%
        {
            propTimes = 2f;
        }
    }
}
