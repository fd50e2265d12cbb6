/*
 * Handles a click on one item in the shop's sale grid. It clears any highlighted slot, resets the
 * previous item's background, shows this item's details with the buy button, and records this item
 * as the selection and highlight. The panel is found by scene search, so the first ShopPanel found
 * is the one used.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPanelCommodityButton : MonoBehaviour
{
    public Image icon;
    public int ID;

    public Image bg;
    public Sprite defaultBgTexure;
    public Sprite selectBgTexure;
    void Start()
    {

    }
    void Update()
    {

    }
    public void CommodityButton()
    {
        ShopPanel tmpShopPanel = FindObjectOfType<ShopPanel>();
        if (tmpShopPanel.currentSelectedPropanel != null)
        {
            tmpShopPanel.currentSelectedPropanel.bg.sprite = tmpShopPanel.currentSelectedPropanel.GetComponent<ShopPanelPropPanelItem>().defaultBgTexure;
            tmpShopPanel.currentSelectedPropanel = null;
        }

        if (tmpShopPanel.currentSelectedCommodity != null)
        {
            tmpShopPanel.currentSelectedCommodity.bg.sprite = defaultBgTexure;
        }

        tmpShopPanel.Information(ID, true);
        tmpShopPanel.selectionEquipment = ID;
        tmpShopPanel.currentSelectedCommodity = this;
        bg.sprite = selectBgTexure;
    }
}
