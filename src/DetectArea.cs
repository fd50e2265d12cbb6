/*
 * Drives an Enemy's choice and pursuit of a target. Start copies originalTarget into target and
 * schedules DetectionRange once a second. Every frame, Update attacks the target when it is within
 * AttackRange and CanAttack allows; otherwise it sets Walk, dropping the target beyond SearchRange
 * unless it is originalTarget. DetectionRange picks the nearest live unit of another group and
 * falls back to originalTarget. Update does nothing while the enemy is hidden, dead, attacking or
 * using a skill.
 */
using System.Linq;
using UnityEngine;

public class DetectArea : MonoBehaviour
{
    [HideInInspector]
    public Enemy controller;
    
    void Start()
    {
        // The Enemy must be on the same GameObject.
        controller = transform.GetComponent<Enemy>();
        if(controller.originalTarget != null)
        {
            controller.target = controller.originalTarget;
        }
        InvokeRepeating("DetectionRange", 1, 1);
    }

    void Update()
    {
        if (controller.IsHide || controller.UnitState == UnitState.Death || controller.UnitState == UnitState.Attack || controller.UnitState == UnitState.Skill)
        {
            return;
        }

        if (controller.target != null)
        {
            // The target GameObject must carry a Unit.
            var targetUnit = controller.target.GetComponent<Unit>();
            if (targetUnit.UnitState != UnitState.Death)
            {
                var distanceStore = Vector3.Distance(targetUnit.transform.position, transform.position);
                if (distanceStore <= controller.AttackRange)
                {
                    if (controller.CanAttack())
                    {
                        controller.AttackTarget();
                    }
                }
                else
                {
                    // originalTarget is never dropped for distance, so the enemy keeps walking
                    // toward it.
                    if (distanceStore > controller.SearchRange && controller.target != controller.originalTarget)
                    {
                        controller.target = null;
                        controller.UnitState = UnitState.Walk;
                    }
                    else
                    {
                        controller.UnitState = UnitState.Walk;
                    }
                }
            }
            else
            {
                // A dead target is cleared and a new search runs at once.
                controller.target = null;
                controller.UnitState = UnitState.Idle;
                DetectionRange();
            }
        }
    }

    void DetectionRange()
    {
        // A search also runs while chasing originalTarget, so a nearer enemy can replace it. A
        // target found by search is kept until dropped.
        if (controller.target == null || controller.target == controller.originalTarget)
        {
            if (controller.UnitState != UnitState.Death)
            {
                // Same layers and filters as the hero's auto-search: live units of another group,
                // hidden ones included.
                var overlappedColliders = Physics.OverlapSphere(transform.position, controller.SearchRange, (1 << 8) | (1 << 10) | (1 << 11) | (1 << 14));
                var tempList = new System.Collections.Generic.List<TargetUnitDistance>();

                for (int i = 0; i < overlappedColliders.Length; i++)
                {
                    var coll = overlappedColliders[i];
                    var u = coll.GetComponent<Unit>();
                    if (u != null && u.UnitGroup != controller.UnitGroup && u.UnitState != UnitState.Death)
                    {
                        var tempDistanance = Vector3.Distance(coll.transform.position, transform.position);
                        TargetUnitDistance tuang = new TargetUnitDistance();
                        tuang.Target = u;
                        tuang.Distance = tempDistanance;
                        tempList.Add(tuang);
                    }
                }

                tempList = tempList.OrderBy(a => a.Distance).ToList();
                if (tempList != null && tempList.Count > 0)
                {
                    controller.target = tempList[0].Target.gameObject;
                }
                // With nothing found, the enemy returns to its originalTarget.
                if (controller.target == null && controller.originalTarget != null)
                {
                    controller.target = controller.originalTarget;
                }
            }
        }
    }
}
