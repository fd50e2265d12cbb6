/*
 * Shield that adds Params[0] armor while installed. Through PassiveExecute it deals Params[2]
 * magic damage once a second to visible units of another group in DreamVillageController.enemys
 * that are within Params[1] of the owner. Uninstall removes the armor.
 */
using UnityEngine;

public class DeathLordShield : Prop
{
    //间隔时间
    private float interval = 1f;

    //防止被恶性修改时间
    private float timeRecord;

    public override void InstallExecute()
    {
        int buff = System.Convert.ToInt32(Params[0]);

        if (ParentUnit != null)
        {
            ParentUnit.Armor += buff;
        }
    }

    public override void PassiveExecute()
    {
        // timeRecord starts at 0, so the first pulse fires once Time.time reaches 1. After that it
        // is reset to the pulse time, so frame lag carries over: a pulse at 1.02 s makes the next
        // one due at 2.02 s.
        if (Time.time - timeRecord >= interval)
        {
            if (ParentUnit.UnitState != UnitState.Death)
            {
                float range = System.Convert.ToSingle(Params[1]);
                int hurt = System.Convert.ToInt32(Params[2]);

                if (ParentUnit != null)
                {
                    if (DreamVillageController.enemys != null)
                    {
                        for (int i = 0; i < DreamVillageController.enemys.Count; i++)
                        {
                            Unit target = DreamVillageController.enemys[i];

                            if (ParentUnit.UnitGroup != target.UnitGroup)
                            {
                                if (target.IsHide == false)
                                {
                                    if (Vector3.Distance(ParentUnit.transform.position, target.transform.position) <= range)
                                    {
                                        target.TakeMagicDamage(hurt, ParentUnit, false);

                                        if (target.UnitState == UnitState.Death)
                                        {
                                            // Re-reads index i on the next pass. If the dead unit
                                            // has been taken out of enemys, the next unit now sits
                                            // at that index and would otherwise be skipped.
                                            i--;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                timeRecord = Time.time;
            }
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
