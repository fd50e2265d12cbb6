/*
 * Rebirth hook that first looks up the prop panel slot holding this prop and passes that slot's
 * prop ID, count and equipment index to PropContractionPanelItem.ChangePropCount. It then tells
 * the UI controller that resurrection has ended. Each step is skipped when its panel, slot or
 * controller is not found.
 */
using UnityEngine;

public class RebirthChapter : Prop
{
    public override void RebirthExecute()
    {
        PropContractionPanel propContractionPanel= GameObject.FindObjectOfType<PropContractionPanel>();
        if (propContractionPanel != null)
        {
            PropContractionPanelItem propContractionPanelItem = propContractionPanel.GetGroove(this);
            if (propContractionPanelItem != null)
            {
                PropContractionPanelItem.ChangePropCount(propContractionPanelItem.propID, propContractionPanelItem.propCount, propContractionPanelItem.equipmentIndex);
            }
        }

        DreamVillageUIController dreamVillageUIController = GameObject.FindObjectOfType<DreamVillageUIController>();
        if (dreamVillageUIController!=null)
        {
            dreamVillageUIController.ResurrectionEnd();
        }
    }
}
