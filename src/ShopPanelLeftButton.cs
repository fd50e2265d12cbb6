/*
 * Switches the shop's sale grid to this button's category. It clears the grid and the details
 * area, then creates one item button per prop in the category whose ID is categoryID in shop
 * shopID. Items flagged IsRender are shown grey with their Button disabled, as in
 * ShopPanel.OnEnable.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanelLeftButton : MonoBehaviour
{
    public int shopID;
    public Text txtTitle;
    public int categoryID;

    void Start()
    {

    }
    void Update()
    {

    }
    public void LeftButtonClick()//Button_Event
    {
        ShopPanel shopPanel = FindObjectOfType<ShopPanel>();

        if (shopPanel != null)
        {
            //删除所有商品按钮
            GameObjectEx.RemoveAllChildren(shopPanel.commodityContent);
            shopPanel.Eliminate();

        }

        ShopData shopData = GameData.getSingleData<ShopData>(shopID);
        var sellCategory = shopData.SellCategories.FirstOrDefault(a => a.ID == categoryID);

        foreach (var sellProp in sellCategory.SellProps)
        {
            GameObject go = GameObject.Instantiate(shopPanel.commodityPrefabs, Vector3.zero, Quaternion.identity);
            // Passing false keeps the prefab's local layout values under the grid, so no scale
            // reset is needed here, unlike in ShopPanel.OnEnable.
            go.transform.SetParent(shopPanel.commodityContent.transform, false);

            PropData propData = GameData.getSingleData<PropData>(sellProp.PropID);
            Prop prop = Prop.getSingle(sellProp.PropID);
            if (!prop.IsRender)
            {
                go.GetComponent<ShopPanelCommodityButton>().icon.sprite = Resources.Load(prop.Icon, typeof(Sprite)) as Sprite;
                go.GetComponent<ShopPanelCommodityButton>().ID = prop.ID;
            }
            else
            {
                go.GetComponent<ShopPanelCommodityButton>().icon.sprite = Resources.Load(prop.Icon, typeof(Sprite)) as Sprite;
                go.GetComponent<ShopPanelCommodityButton>().ID = prop.ID;
                go.GetComponent<ShopPanelCommodityButton>().icon.color = Color.gray;
                go.GetComponent<Button>().enabled = false;
            }
        }

    }
}
