/*
 * Shop prop that revives fallen EmployMage helpers. IsPurchaseExecute allows the purchase only
 * while at least one friendly EmployMage is dead, and BeforeRender sets the coin price from the
 * first EmployMage found. BuyExecute brings back every dead one at full base HP and MP, increments
 * its resurrectionCount and places it within 3 units of the local goddess.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class ResurrectionJustice : Prop {
    public override void BuyExecute() {
        foreach (var item in DreamVillageController.friends) {
            Summoner friend = item as Summoner;
            if (friend != null&& friend.specialMonsterCategory == SpecialMonsterCategory.EmployMage && item.UnitState==UnitState.Death) {
                item.GetComponent<Summoner>().cc.enabled = true;
                item.GetComponent<Summoner>().agent.enabled = true;
                item.UnitState = UnitState.Idle;
                item.HP = item.baseData.HP;
                item.MP = item.baseData.MP;
                item.GetComponent<Summoner>().EnemyBloodStrip.gameObject.SetActive(true);

                item.GetComponent<Summoner>().resurrectionCount += 1;

                Vector2 offset = UnityEngine.Random.insideUnitCircle * 3;
                Goddess goddess= Goddess.localGoddess;
                // The offset from insideUnitCircle * 3 goes on X and Z, keeping the goddess's
                // height.
                item.transform.position= goddess.transform.position + new Vector3(offset.x,0,offset.y);
            }
        }
    }
    public override void BeforeRender() {
        foreach (var item in DreamVillageController.friends) {
            Summoner friend = item as Summoner;
            if (friend != null && friend.specialMonsterCategory == SpecialMonsterCategory.EmployMage) {
               // Price grows by 200 per past revival: a count of 2 gives 2 * 200 + 200 = 600
               // coins.
               this.Price.Coin = item.GetComponent<Summoner>().resurrectionCount * 200 + 200;
                break;
            }
        }
    }
    public override bool IsPurchaseExecute() {
        foreach (var item in DreamVillageController.friends) {
            Summoner friend = item as Summoner;
            if (friend != null && friend.specialMonsterCategory == SpecialMonsterCategory.EmployMage && item.UnitState == UnitState.Death) {
                return true;           
            }
        }

        return false;
    }
}
