/*
 * Runs a totem in a kill-order puzzle. Each totem loads MonsterData 61 in its own Start, and its
 * Update only turns the health bar toward the camera. Each death appends the totem's sign to the
 * static killOrder and compares it with setOrder (soil, fire, water, wood). A wrong order reports
 * false to parentAbility, and the fourth kill in the correct order reports true.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Totems : Enemy
{
    public enum MinimapSignType
    {
        water,
        fire,
        soil,
        wood
    }

    public static List<MinimapSignType> setOrder = new List<MinimapSignType>() { MinimapSignType.soil, MinimapSignType.fire, MinimapSignType.water, MinimapSignType.wood };
    /// <summary>
    /// Shared by all totems, so kills on different instances build a single sequence.
    /// </summary>
    public static List<MinimapSignType> killOrder = new List<MinimapSignType>();

    public MinimapSignType signType;

    public Call parentAbility;

    void Start()
    {
        MonsterData data = GameData.getSingleData<MonsterData>(61);
        UnitGroup = UnitGroup.邪恶;
        
        var rate = GlobalManager.GetModeRate();
        SetData(data, rate);

        dui = GameObject.Find("UI").GetComponent<DreamVillageUIController>();

        dvc = GameObject.Find("Controller").GetComponent<DreamVillageController>();

        // Hits on a totem only pop damage text, with no tint or hit effect.
        onTakeDamage = (int hurt, Unit attacker, bool isCritical) =>
        {
            if (dui != null)
            {
                if (isCritical)
                {
                    InitTextDamage(Color.red, hurt.ToString(), this, 200);
                }
                else
                {
                    InitTextDamage(Color.white, hurt.ToString(), this, 100);
                }
            }
        };
    }

    public bool IsAgreement()
    {
        // Compares killOrder with setOrder position by position, e.g. [soil, water] fails at index
        // 1 because fire was expected. An empty list counts as a match.
        for (int i = 0; i < killOrder.Count; i++)
        {
            if (killOrder[i] != setOrder[i])
            {
                return false;
            }
        }
        return true;
    }

    public override void Dead(Unit attacker)
    {
        // Unity defers Destroy to the end of the frame, so the order check below still runs.
        killOrder.Add(signType);
        Destroy(this.gameObject);
        if (!IsAgreement())
        {
            if (parentAbility != null)
            {
                parentAbility.StateExecution(false);
            }
        }
        else if (IsAgreement() && killOrder.Count == 4 && parentAbility != null)
        {
            parentAbility.StateExecution(true);
        }
    }

    void Update()
    {
        EnemyBloodStrip.transform.parent.transform.LookAt(Camera.main.transform);
    }
}
