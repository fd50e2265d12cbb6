/*
 * Turns a dropped pile of gold or wood into a pickup. After 0.8 s it slides toward target, and
 * within 0.5 units it plays a sound, credits its amount through the controller's AddCoin or
 * AddWood, and destroys itself. If 30 s pass, the amount is credited and the object removed
 * whether or not it was reached. None of this runs while the local character is dead, although
 * elapsedTime keeps counting.
 */
using UnityEngine;

public class ExplosiveProp : MonoBehaviour
{
    /// <summary>
    /// Pickup travel speed in units per second.
    /// </summary>
    public const float PROP_MOVE_SPEED = 13f;

    [System.NonSerialized]
    public SupplyThingCagegory supplyThingCagegory;
    [System.NonSerialized]
    public int numberEquipment;
    [System.NonSerialized]
    public GameObject target;
    private DreamVillageController dvc;
    /// <summary>
    /// Seconds since the pickup appeared; it drives both the 0.8 s delay and the 30 s auto-collect.
    /// </summary>
    private float elapsedTime;

    void Start()
    {
        dvc = GameObject.Find("Controller").GetComponent<DreamVillageController>();
        if (target != null)
        {
            var le = Vector3.Distance(target.transform.position, transform.position);
        }
    }

    void Update()
    {
        // The visual child is turned to face the camera every frame.
        transform.GetChild(0).LookAt(Camera.main.transform);
        elapsedTime += Time.deltaTime;
        if (Character.localCharacter.UnitState != UnitState.Death)
        {
            if (target != null && elapsedTime > 0.8f)
            {
                // The destination keeps the pickup's own height, so it glides level toward the
                // target's X and Z.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z), PROP_MOVE_SPEED * Time.deltaTime);
                if (Vector3.Distance(transform.position, target.transform.position) <= 0.5f)
                {
                    AudioUtils.PlayAudio(Character.localCharacter.audioSource, dvc.cuttingAudios[5]);
                    switch (supplyThingCagegory)
                    {
                        case SupplyThingCagegory.Gold:
                            dvc.AddCoin(numberEquipment);
                            break;
                        case SupplyThingCagegory.Wood:
                            dvc.AddWood(numberEquipment);
                            break;
                        default:
                            break;
                    }
                    Destroy(this.gameObject);
                }
            }
            // Auto-collect after 30 s credits only Gold and Wood; any other category is simply
            // destroyed.
            if (elapsedTime > 30f)
            {
                switch (supplyThingCagegory)
                {
                    case SupplyThingCagegory.Gold:
                        dvc.AddCoin(numberEquipment);
                        break;
                    case SupplyThingCagegory.Wood:
                        dvc.AddWood(numberEquipment);
                        break;
                    default:
                        break;
                }
                Destroy(this.gameObject);
            }
        }
    }
}
