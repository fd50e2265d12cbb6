/*
 * Dropped equipment in the world: Start hides its pickup button and labels it with the title from
 * equipmentID's prop data, so equipmentID must be set before Start. While the player is in the
 * trigger, the button is shown and the object is pinned to the position and rotation it had on
 * entry; leaving hides the button. EquipmentPickup gives the item to the local character and
 * destroys the drop, or shows a tip when six props are already held.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ЩшжУВиБІЯф
/// </summary>
public class TreasurePreset : MonoBehaviour
{
    [NonSerialized] public int equipmentID;
    [NonSerialized] public int equipmentNumber;
    public Button equipmentButton;
    private GameObject equipmentContent;
    private GameObject equipmentContentOutside;
    public Text equipmentName;
    private DreamVillageController dvc;
    private DreamVillageUIController dui;

    void Start()
    {
        equipmentButton.gameObject.SetActive(false);                           //КѓУцадФмРДВЛДцдкИФЭЌШЮЮёЧАдкЕигааЉЯћЯЂ ВЛашвЊЕтВт
        dvc = GameObject.Find("Controller").GetComponent<DreamVillageController>();
        dui = GameObject.Find("UI").GetComponent<DreamVillageUIController>();
        equipmentContent = dui.shopPanel.GetComponent<ShopPanel>().equipmentContent;
        equipmentContentOutside = dui.shopPanel.GetComponent<ShopPanel>().equipmentContentOutside;
        PropData data = GameData.getSingleData<PropData>(equipmentID);
        equipmentName.text = data.Title;
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player")
        {
            equipmentButton.gameObject.SetActive(true);
            enterPosition = transform.position;
            enterRotation = transform.rotation;
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" && equipmentButton != null && equipmentButton.gameObject.activeInHierarchy)
        {
            transform.position = enterPosition;
            transform.rotation = enterRotation;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            equipmentButton.gameObject.SetActive(false);
        }
    }
    void Update()
    {
        // Turns the button's parent toward the main camera every frame.
        equipmentButton.transform.parent.LookAt(Camera.main.transform);
    }
    /// <summary>
    /// ајБІЛёШЁ
    /// </summary>
    public void EquipmentPickup()
    {
        // For example, five held props allow the pickup, while six do not.
        if (Character.localCharacter.UnitProps.Count < 6)
        {
            Character.localCharacter.AddProp(equipmentID, dui.shopPanel.GetComponent<ShopPanel>(), equipmentNumber);
            Destroy(this.gameObject);
        }
        else
        {
            TipsUtils.ShowTips(GameData.getText("47"), 10f);
        }
    }

    private Vector3 enterPosition;
    private Quaternion enterRotation;
}
