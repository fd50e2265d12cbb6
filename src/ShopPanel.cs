/*
 * Runs the shop screen: a column of category buttons, a grid of items for sale, a details area
 * with price and buy or sell buttons, and a copy of the player's six prop slots. OnEnable rebuilds
 * the category buttons and the first category's items for the store ID held by the UI controller.
 * Start builds the six slots once and copies the outside strip into them. Buying and selling hand
 * the change to Character.localCharacter, passing this panel when adding. The slot methods here
 * use numbers 1 to 6 and propID 0 for empty, matching PropContractionPanel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour
{
    [System.NonSerialized]
    public bool display;
    /// <summary>
    /// ID of the item last clicked in the sale grid; ShopPanelCommodityButton sets it and
    /// PurchaseEquipment reads it.
    /// </summary>
    [System.NonSerialized]
    public int selectionEquipment;
    /// <summary>
    /// Slot number, 1 to 6, that SellEquipment sells from.
    /// </summary>
    [System.NonSerialized]
    public int selectionGrooveIndex;
    /// <summary>
    /// The sale button currently highlighted; clicking another sale button resets this one's
    /// background.
    /// </summary>
    [System.NonSerialized]
    public ShopPanelCommodityButton currentSelectedCommodity;
    [System.NonSerialized]
    public ShopPanelPropPanelItem currentSelectedPropanel;
    public Text shopName;
    public GameObject buttonShopContent;
    public GameObject commodityContent;
    public GameObject equipmentContent;
    /// <summary>
    /// The outside strip whose PropContractionPanel slots SyncProp copies in.
    /// </summary>
    public GameObject equipmentContentOutside;
    public GameObject buttonShopPrefabs;
    public GameObject commodityPrefabs;
    public GameObject equipmentPanelPrefabs;
    public Text commodityName;
    public Text commodityInformation;
    public GameObject price;
    public Text goldNumber;
    public Text woodNumber;
    public Button purchaseButton;
    public Button sellButton;
    public DreamVillageUIController dui;
    DreamVillageController dvc;

    /// <summary>
    /// Running counter that numbers category buttons in OnEnable; it is reset to 0 at the end of
    /// each rebuild.
    /// </summary>
    private int i;

    //面板弹出时刷新固定道具，刷新动态道具
    void OnEnable()
    {
        // Old buttons are removed first because OnEnable runs every time the panel is shown.
        GameObjectEx.RemoveAllChildren(buttonShopContent);
        GameObjectEx.RemoveAllChildren(commodityContent);
        commodityName.text = "";
        commodityInformation.text = "";

        ShopData shopData = GameData.getSingleData<ShopData>(dui.storeID);
        shopName.text = shopData.Title;

        foreach (var sellCategory in shopData.SellCategories)
        {
            GameObject go = GameObject.Instantiate(buttonShopPrefabs, Vector3.zero, Quaternion.identity);
            go.transform.SetParent(buttonShopContent.transform);
            go.GetComponent<RectTransform>().localScale = Vector2.one;

            ShopPanelLeftButton shopPanelLeftButton = go.GetComponent<ShopPanelLeftButton>();
            shopPanelLeftButton.shopID = dui.storeID;
            shopPanelLeftButton.txtTitle.text = sellCategory.Title;
            // Buttons are numbered 1, 2, 3 by list position, while LeftButtonClick looks
            // categories up by data ID, so data IDs are expected to follow list order.
            shopPanelLeftButton.categoryID = i + 1;

            i++;
        }

        // The item grid always starts on the category whose ID is 1, whichever button comes first.
        var defaultCategory = shopData.SellCategories.FirstOrDefault(a => a.ID == 1);
        foreach (var sellProp in defaultCategory.SellProps)
        {
            GameObject go = GameObject.Instantiate(commodityPrefabs, Vector3.zero, Quaternion.identity);
            go.transform.SetParent(commodityContent.transform);
            go.GetComponent<RectTransform>().localScale = Vector2.one;

            Prop prop = Prop.getSingle(sellProp.PropID);

            // Props flagged IsRender are still listed, but greyed out and with their Button
            // disabled so they cannot be clicked.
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

        // Reset after the loop so the next OnEnable numbers its buttons from 1 again.
        i = 0;
    }


    void Start()
    {
        // The details area and both action buttons start hidden until Information is called.
        price.gameObject.SetActive(false);
        purchaseButton.gameObject.SetActive(false);
        sellButton.gameObject.SetActive(false);
        dvc = GameObject.Find("Controller").GetComponent<DreamVillageController>();
        //生成装备栏
        for (int i = 0; i < 6; i++)
        {
            GameObject go = GameObject.Instantiate(equipmentPanelPrefabs, Vector3.zero, Quaternion.identity);
            go.transform.SetParent(equipmentContent.transform);
            go.GetComponent<RectTransform>().localScale = Vector2.one;
            ShopPanelPropPanelItem shopPanelPropPanelItem= go.GetComponent<ShopPanelPropPanelItem>();
            // Slots are numbered 1 to 6 like PropContractionPanel's, so a slot number passed
            // between the two panels refers to the same position.
            shopPanelPropPanelItem.equipmentIndex = i + 1;
            shopPanelPropPanelItem.icon.gameObject.SetActive(false);
            shopPanelPropPanelItem.propID = 0;
           
        }

        // Start runs only once, so this copy happens once. Later changes reach these slots only
        // through the add and remove methods below.
        SyncProp();     
    }

    /// <summary>
    /// 同步已有道具到商店
    /// </summary>
    void SyncProp()
    {
        // Each filled outside slot goes into the shop slot with the same equipmentIndex, so a prop
        // in outside slot 4 lands in shop slot 4.
        foreach (Transform children in equipmentContentOutside.GetComponent<PropContractionPanel>().transform)
        {
            PropContractionPanelItem panel = children.GetComponent<PropContractionPanelItem>();
            if (panel != null && panel.propID > 0)
            {
                AddProp(panel.propID, panel.propCount, panel.equipmentIndex);
            }
        }
    }

    //展示商品信息
    public void Information(int id, bool isbay)
    {
        AudioUtils.playSoundEffect( dvc.cuttingAudios[3]);
        // An id of 0 only prints a log line and leaves the details area as it was.
        if (id != 0)
        {
            Prop prop = Prop.getSingle(id);
            prop.BeforeRender();
            commodityName.text = prop.Title;
            commodityInformation.text = prop.Description;
            price.gameObject.SetActive(true);
            goldNumber.text = prop.Price.Coin.ToString();
            woodNumber.text = prop.Price.Wood.ToString();
            // ShopPanelCommodityButton passes true, which shows Buy and hides Sell; false does the
            // reverse.
            if (isbay)
            {
                purchaseButton.gameObject.SetActive(true);
                sellButton.gameObject.SetActive(false);
            }
            else
            {
                purchaseButton.gameObject.SetActive(false);
                sellButton.gameObject.SetActive(true);
            }
        }
        else
        {
            print("无装备");
        }

    }
    //商品信息栏逐出
    public void Eliminate()
    {
        // Clears the details area and hides both action buttons; ShopPanelLeftButton calls this
        // when switching category.
        AudioUtils.playSoundEffect( dvc.cuttingAudios[3]);
        commodityName.text = "";
        commodityInformation.text = "";
        price.gameObject.SetActive(false);
        goldNumber.text = "";
        woodNumber.text = "";
        purchaseButton.gameObject.SetActive(false);
        sellButton.gameObject.SetActive(false);
    }

    void Update()
    {

    }


    //关闭面板
    public void CloseButton()
    {
        AudioUtils.playSoundEffect( dvc.cuttingAudios[3]);
        gameObject.SetActive(false);
    }

    //购买装备按钮
    public void PurchaseEquipment()
    {
        // Buys the item in selectionEquipment, and only if IsPurchaseExecute allows it. The
        // combine path checks owned ingredients; the plain path checks coin, wood and room in the
        // slots.
        AudioUtils.playSoundEffect( dvc.cuttingAudios[3]);
        Prop prop = Prop.getSingle(selectionEquipment);
        prop.BeforeRender();
        // This local shadows the price GameObject field for the rest of the method.
        var price = prop.Price;
        if (prop.IsPurchaseExecute())
        {
            // Combines lists ingredient prop IDs, with an ID repeated when more than one unit is
            // needed.
            if (prop.Combines != null)//合成
            {
                // Each owned unit fills at most one ingredient still missing. For example,
                // Combines [5,5] and one owned prop 5 gives flag 1, which fails the check.
                int flag = 0;
                // Works on a copy, so each matched ingredient is struck off once and prop.Combines
                // itself is untouched.
                var missing = prop.Combines.ToList();
                foreach (var unitProp in Character.localCharacter.GetComponent<Unit>().UnitProps)
                {
                    // Each unit of a stack counts separately, so a stack of 2 of prop 5 satisfies
                    // Combines [5,5].
                    for (int i = 0; i < unitProp.Count; i++)
                    {
                        if (missing.Remove(unitProp.Prop.ID))
                        {
                            flag++;
                        }
                    }
                }

                // flag never exceeds Combines.Count, because it only grows when an entry is struck
                // from missing.
                if (flag >= prop.Combines.Count)
                {
                    for (int i = 0; i < prop.Combines.Count; i++)
                    {
                        // Ingredients are removed one unit at a time by slot number. For Combines
                        // [5,5] with one slot holding 2, that slot is found twice and loses one
                        // unit each time.
                        int grooveIndex = GetGrooveID(prop.Combines[i]);
                        Character.localCharacter.RemoveProp(grooveIndex, 1);//商店面板和实际面板同时移除已合成的道具
                    }

                    // The result is added after the ingredients are gone, so their slots can be
                    // reused.
                    Character.localCharacter.AddProp(selectionEquipment, this, 1);
                    TipsUtils.ShowTips(GameData.getText("49"),10f); 
                }
                else
                {
                    TipsUtils.ShowTips(GameData.getText("40"),10f);
                }
            }
            else
            {
                // Equal amounts are enough: a price of 100 coin passes with exactly 100 coin.
                if (price.Coin <= dvc.coinCount && price.Wood <= dvc.woodCount)
                {
                    bool isSuperimpose = Character.localCharacter.IsSuperimpose(selectionEquipment, 1);

                    // A full slot bar still allows the purchase when IsSuperimpose returns true or
                    // the prop is PropCategory.Fix. When none of these hold, nothing happens and
                    // no tip is shown.
                    if (!IsPropFull() || isSuperimpose || prop.PropCategory == PropCategory.Fix)
                    {
                        // The cost is taken by adding negative amounts, before the prop is added.
                        dvc.AddCoin(-price.Coin);
                        dvc.AddWood(-price.Wood);

                        Character.localCharacter.AddProp(selectionEquipment, this, 1);

                        //购买成功
                        TipsUtils.ShowTips(GameData.getText("48"),10f);
                    }
                }
                else
                {
                    //金币不足
                    TipsUtils.ShowTips(GameData.getText("35"),10f);

                }
            }
        }
        else
        {
            TipsUtils.ShowTips(GameData.getText("46"),10f);
        }
    }

    //出售物品
    public void SellEquipment()
    {
        // Sells one unit from slot selectionGrooveIndex for half its coin and wood price. Integer
        // division rounds down, so a 25-coin item returns 12.
        AudioUtils.playSoundEffect( dvc.cuttingAudios[3]);
        ShopPanelPropPanelItem tmpUIEquipmentGroove = GetGroove(selectionGrooveIndex);
        if (tmpUIEquipmentGroove != null)
        {
            // An empty slot, or a number with no slot, sells nothing.
            if (tmpUIEquipmentGroove.propID > 0)
            {
                PropData equipmentData = GameData.getSingleData<PropData>(tmpUIEquipmentGroove.propID);//获取道具数据

                dvc.AddCoin(equipmentData.Price.Coin / 2);
                dvc.AddWood(equipmentData.Price.Wood / 2);

                // Only one unit is removed even from a stack, matching the single half-price
                // payout.
                Character.localCharacter.RemoveProp(tmpUIEquipmentGroove.equipmentIndex, 1);
            }
        }
    }

    //判断是否超出装备栏
    bool IsPropFull()
    {
        // Full means every shop slot has a positive propID; the shop copy is counted, not the
        // outside strip.
        int filledCount = 0;
        for (int i = 0; i < equipmentContent.transform.childCount; i++)
        {
            if (equipmentContent.transform.GetChild(i).GetComponent<ShopPanelPropPanelItem>().propID > 0)
            {
                filledCount++;
            }
        }
        if (filledCount == equipmentContent.transform.childCount)
        {
            return true;
        }
        return false;
    }
    #region 增加删除道具栏道具
    //将道具添加到道具栏中(自动添加)
    public void AddProp(int propID, int count)
    {
        // Non-positive IDs are ignored. Otherwise the first empty slot in child order gets the
        // prop, and with no empty slot nothing is placed.
        if (propID > 0)
        {
            foreach (Transform children in equipmentContent.transform)
            {
                ShopPanelPropPanelItem uIEquipmentGroove = children.GetComponent<ShopPanelPropPanelItem>();
                if (uIEquipmentGroove.propID == 0)
                {
                    PropData propData = GameData.getSingleData<PropData>(propID);
                    uIEquipmentGroove.propID = propID;
                    uIEquipmentGroove.propCount = count;
                    uIEquipmentGroove.icon.gameObject.SetActive(true);
                    uIEquipmentGroove.icon.sprite = Resources.Load<Sprite>(propData.Icon);

                    if (uIEquipmentGroove.propCount > 1)
                    {
                        uIEquipmentGroove.txtCount.gameObject.SetActive(true);
                        uIEquipmentGroove.txtCount.text = uIEquipmentGroove.propCount.ToString();
                    }
                    else
                    {
                        uIEquipmentGroove.txtCount.gameObject.SetActive(false);
                    }
                    break;
                }
            }
        }
    }

    //将道具添加到道具栏指定格子中
    public void AddProp(int propID, int count, int grooveIndex)
    {
        // Places the prop only if the slot with this number is empty; an occupied slot is left as
        // it is. Start numbers the slots uniquely, so at most one slot matches even though the
        // loop does not break.
        if (propID > 0)
        {
            foreach (Transform children in equipmentContent.transform)
            {
                ShopPanelPropPanelItem uIEquipmentGroove = children.GetComponent<ShopPanelPropPanelItem>();
                if (grooveIndex == uIEquipmentGroove.equipmentIndex)
                {
                    if (uIEquipmentGroove.propID == 0)
                    {
                        PropData propData = GameData.getSingleData<PropData>(propID);
                        uIEquipmentGroove.propID = propID;
                        uIEquipmentGroove.propCount = count;
                        uIEquipmentGroove.icon.gameObject.SetActive(true);
                        uIEquipmentGroove.icon.sprite = Resources.Load<Sprite>(propData.Icon);

                        if (uIEquipmentGroove.propCount > 1)
                        {
                            uIEquipmentGroove.txtCount.gameObject.SetActive(true);
                            uIEquipmentGroove.txtCount.text = uIEquipmentGroove.propCount.ToString();
                        }
                        else
                        {
                            uIEquipmentGroove.txtCount.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    //增加道具数量
    public void AddPropCount(int propID, int add)
    {
        // Changes every slot holding this propID. For example, add -1 on a count of 2 leaves 1 and
        // hides the label; RemoveProp, not this method, empties a slot.
        foreach (Transform children in equipmentContent.transform)
        {
            ShopPanelPropPanelItem uIEquipmentGroove = children.GetComponent<ShopPanelPropPanelItem>();
            if (uIEquipmentGroove.propID == propID)
            {
                uIEquipmentGroove.propCount += add;

                if (uIEquipmentGroove.propCount > 1)
                {
                    uIEquipmentGroove.txtCount.gameObject.SetActive(true);
                    uIEquipmentGroove.txtCount.text = uIEquipmentGroove.propCount.ToString();
                }
                else
                {
                    uIEquipmentGroove.txtCount.gameObject.SetActive(false);
                }
            }
        }
    }

    //删除道具栏道具
    public void RemoveProp(int grooveIndex)
    {
        // Clears only the shop copy of slot grooveIndex; unlike PropContractionPanel.RemoveProp,
        // there is no Prop here to uninstall.
        foreach (Transform children in equipmentContent.transform)
        {
            ShopPanelPropPanelItem uIEquipmentGroove = children.GetComponent<ShopPanelPropPanelItem>();
            if (uIEquipmentGroove.equipmentIndex == grooveIndex)
            {
                uIEquipmentGroove.propID = 0;
                uIEquipmentGroove.propCount = 0;
                uIEquipmentGroove.icon.gameObject.SetActive(false);
                uIEquipmentGroove.txtCount.gameObject.SetActive(false);
                break;
            }
        }
    }
    #endregion

    //获取道具栏
    ShopPanelPropPanelItem GetGroove(int grooveIndex)
    {
        // Negative numbers such as -1 return null without searching.
        if (grooveIndex >= 0)
        {
            foreach (Transform children in equipmentContent.transform)
            {
                ShopPanelPropPanelItem uIEquipmentGroove = children.GetComponent<ShopPanelPropPanelItem>();
                if (uIEquipmentGroove.equipmentIndex == grooveIndex)
                {
                    return uIEquipmentGroove;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the number of the first slot holding propID, or -1.
    /// </summary>
    int GetGrooveID(int propID)
    {
        // Searches in child order, so when the same prop sits in two slots the earlier child's
        // number is returned.
        foreach (Transform children in equipmentContent.transform)
        {
            ShopPanelPropPanelItem uIEquipmentGroove = children.GetComponent<ShopPanelPropPanelItem>();
            if (uIEquipmentGroove.propID == propID)
            {
                return uIEquipmentGroove.equipmentIndex;
            }
        }

        return -1;
    }

    void JudgmentExists()
    {
    }
}
