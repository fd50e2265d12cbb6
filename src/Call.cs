using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 召唤图腾（暗黑骑士）: when the owner's HP first falls to Params[0] of its maximum, the owner hides
/// behind four totems (specialMonsterPrefabs[1]). Killing them in the order soil, fire, water, wood
/// brings it back hurt by Params[1]; a wrong kill brings it back healed by Params[1].
/// </summary>
public class Call : Ability
{
    const float TOTEM_RADIUS = 3f;

    bool isCalled;
    List<Totems> totems = new List<Totems>();

    public override void PassiveExecute()
    {
        Unit owner = ReleaseUnit;
        if (isCalled || owner == null || owner.UnitState == UnitState.Death || owner.HP <= 0)
        {
            return;
        }
        if (owner.HP > owner.baseData.HP * Convert.ToSingle(Params[0]))
        {
            return;
        }
        isCalled = true;
        Totems.killOrder.Clear();

        GameObject prefab = GameObject.Find("Controller").GetComponent<DreamVillageController>().specialMonsterPrefabs[1];
        Totems.MinimapSignType[] signs = { Totems.MinimapSignType.water, Totems.MinimapSignType.fire, Totems.MinimapSignType.soil, Totems.MinimapSignType.wood };
        for (int i = 0; i < signs.Length; i++)
        {
            float angle = i * 90f * Mathf.Deg2Rad;
            Vector3 pos = owner.transform.position + new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * TOTEM_RADIUS;
            Totems totem = GameObject.Instantiate(prefab, pos, Quaternion.identity).GetComponent<Totems>();
            totem.signType = signs[i];
            totem.parentAbility = this;
            totems.Add(totem);
        }

        // The owner leaves the field until the totems are settled.
        owner.IsHide = true;
        owner.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called by the totems: true when all four died in the right order, false on a wrong kill.
    /// </summary>
    public void StateExecution(bool success)
    {
        foreach (Totems totem in totems)
        {
            if (totem != null)
            {
                GameObject.Destroy(totem.gameObject);
            }
        }
        totems.Clear();
        Totems.killOrder.Clear();

        Unit owner = ReleaseUnit;
        if (owner == null)
        {
            return;
        }
        owner.gameObject.SetActive(true);
        owner.IsHide = false;

        int amount = Convert.ToInt32(Params[1]);
        if (success)
        {
            owner.TakeMagicDamage(amount, Character.localCharacter);
        }
        else
        {
            owner.AddLife(amount);
        }
    }
}
