/*
 * Drives one slot in the prop strip: it holds the slot's prop and count, uses the prop on a tap,
 * and drops it into the world when dragged away. Start finds the controller and wires press,
 * release and drag handlers on btnPress. On release, the pointer's distance from where it went
 * down decides the action: under 10 is a tap, over 130 is a drop. Using a drug consumes one unit
 * through the static ChangePropCount, which keeps the character, this strip and the shop panel in
 * step; other props start a cooldown instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class PropContractionPanelItem : MonoBehaviour
{
    /// <summary>
    /// 0 means the slot is empty; PropContractionPanel sets this and the next two fields.
    /// </summary>
    public int propID;
    public int propCount;
    public int equipmentIndex;
    public Image icon;
    public Text txtCount;
    /// <summary>
    /// Not serialized by Unity, so it is only ever set at runtime by PropContractionPanel.AddProp.
    /// </summary>
    [System.NonSerialized]
    public Prop prop;

    DreamVillageController dvc;
    //特效
    public Image coolingImage;
    public GameObject btnPress;

    Vector2 startPosition;
    Vector2 lastPosition;
    Transform iconParent;
    void Start()
    {
        dvc = GameObject.Find("Controller").GetComponent<DreamVillageController>();
        EventTriggerListener.Get(btnPress.gameObject).onDown = ViewPanelDown;
        EventTriggerListener.Get(btnPress.gameObject).onUp = ViewPanelUp;
        EventTriggerListener.Get(btnPress.gameObject).onDrag = ViewPanelDrag;
    }

    //使用道具
    public void UseProp()
    {
        AudioUtils.playSoundEffect(dvc.cuttingAudios[3]);
        // The click sound plays first, so a tap that fails IsUse or IsCanRelease still sounds but
        // does nothing else.
        if (prop != null && prop.IsUse && prop.IsCanRelease())
        {
            prop.UseExecute();

            // Drugs are consumed per use instead of cooling down. The current count is passed
            // along, so a stack of 1 is removed and a larger stack drops by one.
            if (prop.PropCategory == PropCategory.Drug)
            {
                ChangePropCount(propID, propCount, equipmentIndex);
            }
            else
            {
                // The release time is recorded for every non-drug prop, but the cooldown overlay
                // shows only when CoolingTime is non-zero.
                prop.ReleaseTime = Time.time;
                if (prop.CoolingTime != 0)
                {
                    CoolingImage coolingImg = coolingImage.GetComponent<CoolingImage>();
                    coolingImg.coolingTime = (float)prop.CoolingTime;
                    coolingImg.Show();
                }
            }
        }
    }

    /// <summary>
    /// Static, with its targets found by scene search, so any caller can consume one unit by prop
    /// ID. With CPropCount 3, the character, this strip and the shop each drop that prop to 2. With
    /// CPropCount 1, the character's entry is removed and slot cEquipmentIndex is cleared in both
    /// panels.
    /// </summary>
    public static void ChangePropCount(int cPropID, int CPropCount, int cEquipmentIndex)
    {
        DreamVillageUIController dvUI = FindObjectOfType<DreamVillageUIController>();

        PropContractionPanel tmpPanel = FindObjectOfType<PropContractionPanel>();

        ShopPanel dreamShopPanel = dvUI.shopPanel.GetComponent<ShopPanel>();
        if (CPropCount > 1)
        {
            if (Character.localCharacter != null)
            {
                Character.localCharacter.AddPropCount(cPropID, -1);
            }
            tmpPanel.AddPropCount(cPropID, -1);
            if (dreamShopPanel != null)
            {
                dreamShopPanel.AddPropCount(cPropID, -1);

            }
        }
        else
        {
            if (Character.localCharacter != null)
            {
                Character.localCharacter.RemoveUnitProp(cPropID);
            }
            tmpPanel.RemoveProp(cEquipmentIndex);
            dreamShopPanel.RemoveProp(cEquipmentIndex);
        }
    }

    //拖动

    void ViewPanelDown(GameObject go, PointerEventData eventData)
    {
        startPosition = eventData.position;
        iconParent = icon.transform.parent;

        lastPosition = icon.transform.position;
    }

    void ViewPanelUp(GameObject go, PointerEventData eventData)
    {
        // Distances are in screen pixels from PointerEventData. A release between 10 and 130 only
        // snaps the icon back.
        if (Vector2.Distance(eventData.position, startPosition) > 130 && propID != 0)
        {
            // The box appears two units forward and half a unit up in the character's local space,
            // and it carries the whole stack.
            Vector3 pos = Character.localCharacter.transform.TransformPoint(Vector3.forward * 2 + new Vector3(0, 0.5f, 0));
            GameObject go1 = GameObject.Instantiate(dvc.treasureBoxPreset, pos, Quaternion.identity);
            TreasurePreset tmpTreasurePreset = go1.GetComponent<TreasurePreset>();
            tmpTreasurePreset.equipmentID = propID;
            tmpTreasurePreset.equipmentNumber = propCount;

            // The whole stack is removed by slot number after the box has taken its ID and count.
            Character.localCharacter.RemoveProp(equipmentIndex, propCount);

            // Both paths put the icon back under its own slot, at sibling 0 and its starting
            // position, because dragging reparented it.
            icon.transform.SetParent(iconParent, false);
            icon.transform.SetSiblingIndex(0);
            icon.transform.position = lastPosition;
        }
        else
        {
            icon.transform.SetParent(iconParent, false);
            icon.transform.SetSiblingIndex(0);
            icon.transform.position = lastPosition;

            if (Vector2.Distance(eventData.position, startPosition) < 10)
            {
                UseProp();
            }
        }
    }
    void ViewPanelDrag(GameObject go, PointerEventData eventData)
    {
        // While dragging, the icon is reparented to the UI root; true keeps its world position at
        // that moment, and it then follows the pointer.
        icon.transform.SetParent(dvc.dvu.transform, true);
        icon.transform.position = eventData.position;
    }
}
