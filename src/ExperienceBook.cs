/*
 * On purchase, gives the owning unit Params[0] experience once. Without an owner nothing happens.
 */
using UnityEngine;

public class ExperienceBook : Prop
{
    public override void BuyExecute()
    {
        int buff = System.Convert.ToInt32(Params[0]);

        if (ParentUnit != null)
        {
            ParentUnit.AddExperience(buff);
        }
    }
}
