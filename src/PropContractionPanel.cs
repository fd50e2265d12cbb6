/*
 * Builds and maintains the in-game strip of six prop slots under this object, each a
 * PropContractionPanelItem numbered 1 to 6 by equipmentIndex. Start creates the empty slots first.
 * Then, when a saved game is being loaded, it refills them from the saved character props, running
 * each prop's install step and adding it back to the local character's prop list. Slots are found
 * by walking the transform's children in order, and propID 0 marks an empty slot. The other
 * methods fill the first empty slot, change a count by prop ID, clear a slot by number, or look a
 * slot up by number or by Prop instance.
 */
using UnityEngine;
public class PropContractionPanel:MonoBehaviour
{
    public GameObject equipmentPrefabs;
    void Start()
    {
        // Exactly six slots exist; once all six are filled, AddProp finds no child with propID 0
        // and places nothing.
        for (int i = 0; i < 6; i++)
        {
            GameObject tmpObj = GameObject.Instantiate(equipmentPrefabs, Vector3.zero, Quaternion.identity);
            tmpObj.transform.SetParent(transform);
            PropContractionPanelItem propContractionPanelItem = tmpObj.GetComponent<PropContractionPanelItem>();
            // SetParent keeps world scale by default, so the local scale is reset to 1 after
            // reparenting under this object.
            propContractionPanelItem.GetComponent<RectTransform>().localScale = Vector2.one;
            // Slot numbers start at 1, so RemoveProp and GetGroove take 1 to 6, not a zero-based
            // index.
            propContractionPanelItem.equipmentIndex = i + 1;
            propContractionPanelItem.propID = 0;
            propContractionPanelItem.icon.gameObject.SetActive(false);
        }

        // The slots must already exist at this point, because AddProp only fills existing children
        // whose propID is 0.
        if (GlobalManager.isLoadProgress)
        {
            ProgressData progressData = GlobalManager.GetProgress();
            if (progressData != null && progressData.Character != null)
            {
                foreach (var progressPropData in progressData.Character.UnitProps)
                {
                    var prop = Prop.getSingle(progressPropData.PropID);
                    prop.ParentUnit = Character.localCharacter;
                    // Passing true runs InstallExecute for each restored prop, and the saved count
                    // goes into the slot with it.
                    AddProp(prop, true, progressPropData.PropCount);
                    // The character's prop list is rebuilt alongside the slots, so both hold the
                    // same restored props.
                    Character.localCharacter.UnitProps.Add(new UnitProp()
                    {
                        Count = progressPropData.PropCount,
                        Prop = prop
                    });
                }
            }
        }
    }
    //添加道具
    public void AddProp(Prop prop, bool isInstallExecute, int count)
    {
        // Only the first empty slot in child order is filled, then the loop stops. It never merges
        // with a slot already holding the same prop, and when every slot is taken the prop is not
        // placed.
        foreach (Transform children in transform)
        {
            PropContractionPanelItem propContractionPanelItem = children.GetComponent<PropContractionPanelItem>();
            if (propContractionPanelItem.propID == 0)
            {
                // The icon path comes from the prop's data row looked up by ID, and is loaded from
                // Resources as a Sprite.
                PropData propData = GameData.getSingleData<PropData>(prop.ID);
                propContractionPanelItem.propID = prop.ID;
                propContractionPanelItem.propCount = count;
                propContractionPanelItem.icon.sprite = Resources.Load(propData.Icon, typeof(Sprite)) as Sprite;
                propContractionPanelItem.icon.gameObject.SetActive(true);

                propContractionPanelItem.prop = prop;

                if (isInstallExecute)
                {
                    prop.InstallExecute();
                }

                // The count label appears only for stacks above one: a count of 3 shows "3", while
                // a count of 1 or less hides the label.
                if (propContractionPanelItem.propCount > 1)
                {
                    propContractionPanelItem.txtCount.gameObject.SetActive(true);
                    propContractionPanelItem.txtCount.text = propContractionPanelItem.propCount.ToString();
                }
                else
                {
                    propContractionPanelItem.txtCount.gameObject.SetActive(false);
                }

                break;
            }
        }
    }
    //增加道具数量
    public void AddPropCount(int propID, int add)
    {
        // Unlike AddProp, this keeps going after a match, so every slot holding propID gets the
        // change. add may be negative, as when ChangePropCount consumes a drug. A count that
        // reaches 0 only hides the label; RemoveProp is what empties a slot.
        foreach (Transform children in transform)
        {
            PropContractionPanelItem propContractionPanelItem = children.GetComponent<PropContractionPanelItem>();
            if (propContractionPanelItem.propID == propID)
            {
                propContractionPanelItem.propCount += add;

                if (propContractionPanelItem.propCount > 1)
                {
                    propContractionPanelItem.txtCount.gameObject.SetActive(true);
                    propContractionPanelItem.txtCount.text = propContractionPanelItem.propCount.ToString();
                }
                else
                {
                    propContractionPanelItem.txtCount.gameObject.SetActive(false);
                }
            }
        }
    }
    //删除道具
    public void RemoveProp(int grooveIndex)
    {
        // Clears the slot whose equipmentIndex equals grooveIndex; a number with no matching slot
        // does nothing.
        foreach (Transform children in transform)
        {
            PropContractionPanelItem propContractionPanelItem = children.GetComponent<PropContractionPanelItem>();
            if (propContractionPanelItem.equipmentIndex == grooveIndex)
            {
                propContractionPanelItem.propID = 0;
                propContractionPanelItem.propCount = 0;
                propContractionPanelItem.icon.gameObject.SetActive(false);
                propContractionPanelItem.txtCount.gameObject.SetActive(false);

                // The prop's uninstall step runs before the reference is dropped, while the slot
                // still points to it.
                if (propContractionPanelItem.prop != null)
                {
                    propContractionPanelItem.prop.UnInstallExecute();
                }

                propContractionPanelItem.prop = null;

                break;
            }
        }
    }

    /// <summary>
    /// Returns null when no slot has this number.
    /// </summary>
    public PropContractionPanelItem GetGroove(int grooveIndex)
    {
        foreach (Transform children in transform)
        {
            PropContractionPanelItem propContractionPanelItem = children.GetComponent<PropContractionPanelItem>();
            if (propContractionPanelItem.equipmentIndex == grooveIndex)
            {
                return propContractionPanelItem;
            }
        }

        return null;
    }

    /// <summary>
    /// Compares by reference, so it matches only the exact Prop instance stored by AddProp. A null
    /// argument matches the first slot whose prop field is still null.
    /// </summary>
    public PropContractionPanelItem GetGroove(Prop prop)
    {
        foreach (Transform children in transform)
        {
            PropContractionPanelItem propContractionPanelItem = children.GetComponent<PropContractionPanelItem>();
            if (propContractionPanelItem.prop == prop)
            {
                return propContractionPanelItem;
            }
        }

        return null;
    }
}
