/*
 * On purchase, finds the scene's DreamVillageController and adds Params[0] wood through it;
 * nothing happens if none exists.
 */
using System;

/// <summary>
/// рОюЁЕФТЗыЩг
/// </summary>
public class WoodPile : Prop
{
    /// <summary>
    ///  ТђЕУЪБЪЉЗХЕФжИСюЗДРЁЛж
    /// </summary>
    public override void BuyExecute()
    {
        int value = Convert.ToInt32(Params[0]);
        DreamVillageController dvc = UnityEngine.Object.FindObjectOfType<DreamVillageController>();
        if (dvc != null) 
        {
            dvc.AddWood(value);
        }
    }
}
