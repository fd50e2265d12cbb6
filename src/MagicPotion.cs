/*
 * When used, restores Params[0] magic to the carrier unit, if one is set.
 */
using System;
using UnityEngine;

public class MagicPotion : Prop {
    public override void UseExecute() {
        int magic = Convert.ToInt32(Params[0]);
        if (ParentUnit != null) {
            ParentUnit.AddMagic(magic);
        }
    }
}
