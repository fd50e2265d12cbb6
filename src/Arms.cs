/*
 * Moves a projectile each frame toward a point half a unit above its target, at speed units per
 * second. If the target is gone, dead or inactive, the projectile is destroyed and does no damage.
 * Once it is within one frame's step it calls Hit and then destroys itself.
 */
using UnityEngine;

/// <summary>
/// 炮弹（魔法、弓箭）: flies to the target and on arrival hits it like the melee branch of
/// Unit.AttackHandle (the attacker's hit abilities and hit props, then the damage).
/// </summary>
public class Arms : MonoBehaviour
{
    public float speed = 15f;
    [System.NonSerialized]
    public Unit target;
    [System.NonSerialized]
    public Unit attacker;
    [System.NonSerialized]
    public int criticalHurt;
    [System.NonSerialized]
    public int hurt;
    [System.NonSerialized]
    public bool isCritical;

    void Update()
    {
        if (target == null || target.UnitState == UnitState.Death || !target.gameObject.activeInHierarchy)
        {
            Destroy(gameObject);
            return;
        }

        Vector3 aim = target.transform.position + Vector3.up * 0.5f;
        float step = speed * Time.deltaTime;
        // When the remaining distance is at most one step, the projectile arrives this frame
        // instead of overshooting. At speed 15 and a 0.02 s frame, the step is 0.3.
        if (Vector3.Distance(transform.position, aim) > step)
        {
            transform.LookAt(aim);
            transform.position = Vector3.MoveTowards(transform.position, aim, step);
            return;
        }

        Hit();
        Destroy(gameObject);
    }

    void Hit()
    {
        // ExecuteHitProp can change the multiplier by ref. For example, a hurt of 40 times 1.5
        // gives 60, and the cast truncates.
        float propTimes = 1;
        // With no attacker, the hit effects are skipped but damage still lands, with a null
        // source.
        if (attacker != null)
        {
            attacker.ExecuteHitAbility(target);
            attacker.ExecuteHitProp(target, ref propTimes);
        }
        if (isCritical)
        {
            target.TakeDamage((int)(criticalHurt * propTimes), attacker, true);
        }
        else
        {
            target.TakeDamage((int)(hurt * propTimes), attacker);
        }
    }
}
