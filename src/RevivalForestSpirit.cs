/*
 * Shop prop that revives fallen EmployElves helpers. BuyExecute restores every dead one to its
 * base HP and MP, re-enables its cc, agent and health bar, and increments its resurrectionCount.
 * It also moves the unit within 3 units of the local goddess. IsPurchaseExecute allows the
 * purchase only while such a helper is dead, and BeforeRender prices it from the first EmployElves
 * found.
 */
using System;
using UnityEngine;

public class RevivalForestSpirit : Prop
{
    public override void BuyExecute()
    {
        foreach (var item in DreamVillageController.friends)
        {
            Summoner friend = item as Summoner;
            if (friend != null && friend.specialMonsterCategory == SpecialMonsterCategory.EmployElves && item.UnitState == UnitState.Death)
            {
                item.GetComponent<Summoner>().cc.enabled = true;
                item.GetComponent<Summoner>().agent.enabled = true;
                item.UnitState = UnitState.Idle;
                item.HP = item.baseData.HP;
                item.MP = item.baseData.MP;

                item.GetComponent<Summoner>().EnemyBloodStrip.gameObject.SetActive(true);

                item.GetComponent<Summoner>().resurrectionCount += 1;
                Vector2 offset = UnityEngine.Random.insideUnitCircle * 3;
                Goddess goddess = Goddess.localGoddess;
                // The random offset is applied on X and Z only, so the unit keeps the goddess's
                // height.
                item.transform.position = goddess.transform.position + new Vector3(offset.x, 0, offset.y);
            }

        }
    }
    public override bool IsPurchaseExecute()
    {
        foreach (var item in DreamVillageController.friends)
        {
            Summoner friend = item as Summoner;
            if (friend != null && friend.specialMonsterCategory == SpecialMonsterCategory.EmployElves && item.UnitState == UnitState.Death)
            {
                return true;
            }
        }

        return false;
    }
    public override void BeforeRender()
    {
        foreach (var item in DreamVillageController.friends)
        {
            Summoner friend = item as Summoner;
            if (friend != null && friend.specialMonsterCategory == SpecialMonsterCategory.EmployElves)
            {
                // After one revival the count is 1, so the price becomes 1 * 200 + 200 = 400
                // coins.
                this.Price.Coin = item.GetComponent<Summoner>().resurrectionCount * 200 + 200;
                break;
            }
        }
    }
}
