/*
 * On purchase, adds Params[0] agility to the owning unit once, if there is one.
 */
using UnityEngine;

public class AgileBook : Prop
{
    public override void BuyExecute()
    {
        int buff = System.Convert.ToInt32(Params[0]);

        if (ParentUnit != null)
        {
            ParentUnit.AddAgile(buff);
        }
    }
}
