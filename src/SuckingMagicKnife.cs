using System;

/// <summary>
/// ЮќФЇЕЖ
/// </summary>
public class SuckingMagicKnife : Prop
{
    /// <summary>
    ///  ЙЅЛїБЉЛї
    /// </summary>
    CriticalInfo criticalInfo = new CriticalInfo();

    /// <summary>
    /// ЙЅЛїЪЉЗХЕФжИСюЗДРЁЛј
    /// </summary>
    /// <param name="target"></param>
    /// <param name="propTimes"></param>
    public override void HitExecute(Unit target, ref float propTimes)
    {
        // Params[1] is the magic damage added on every hit, separate from the attack bonus in
        // Params[0].
        int value = Convert.ToInt32(Params[1]);
        target.TakeMaGicDamage(value, ParentUnit);
    }

    /// <summary>
    /// діМгЙЅЛїСІ
    /// </summary>
    public override void InstallExecute()
    {
        // The same Params[0] must be subtracted on uninstall, so install and uninstall stay
        // paired.
        int value = Convert.ToInt32(Params[0]);
        if (ParentUnit != null)
        {
            ParentUnit.AttackForce += value;
        }
    }
    /// <summary>
    /// УтвпМѕЩйЙЅЛїСІ
    /// </summary>
    public override void UnInstallExecute()
    {
        // With no parent unit nothing is removed; this matches install, which also adds nothing
        // then.
        int value = Convert.ToInt32(Params[0]);
        if (ParentUnit != null)
        {
            ParentUnit.AttackForce -= value;
        }
    }
}
