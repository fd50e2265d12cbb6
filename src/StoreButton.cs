/*
 * While the player is inside this trigger, it shows the UI controller's shared store button and
 * records which store it opens. It hides the button again on exit, and keeps it projected above
 * the trigger on each physics step.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreButton : MonoBehaviour
{
    public enum StorType
    {
        EquipmentStore,
        PharmacyStore,
        BookStore,
        MercenaryStore,
    }
    public StorType storType;
    private DreamVillageUIController dui;

    void Start()
    {
        dui = GameObject.Find("UI").GetComponent<DreamVillageUIController>();
    }

    void OnTriggerEnter(Collider collider) //ЮяЬхЕФДЅЗЂЦї
    {
        if (collider.tag == "Player")
        {
            dui.storeButton.gameObject.SetActive(true);
            if (storType == StorType.EquipmentStore)
            {
                // Store types map to storeID 1 to 4 in enum order.
                dui.storeID = 1;
            }
            else if(storType == StorType.PharmacyStore)
            {
                dui.storeID = 2;
            }
            else if (storType == StorType.BookStore)
            {
                dui.storeID = 3;
            }
            else if (storType == StorType.MercenaryStore)
            {
                dui.storeID = 4;
            }
        }
    }
    void OnTriggerStay(Collider other)
    {
        // Runs for any collider in the trigger, not only the player.
        dui.storeButton.transform.position = ConversionCoordinate();
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            dui.storeButton.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// ПщЕФЩЯТдзјБъзЊбеЮЊЦСФЛзјБъ
    /// </summary>
    /// <returns></returns>
    Vector2 ConversionCoordinate()
    {
        // Lifts the point 2.2 units above the trigger before projecting; the depth is dropped by
        // the Vector2 conversion.
        return Camera.main.WorldToScreenPoint(this.transform.position + new Vector3(0, 2.2f, 0));
    }
}
