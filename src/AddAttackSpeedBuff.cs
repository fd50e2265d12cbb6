/*
 * Cuts a unit's attack interval by rate times its current value, floored at 0.4, and gives the
 * same amount back on removal.
 */
using UnityEngine;


/// <summary>
/// 增加攻击速度Buff
/// </summary>
public class AddAttackSpeedBuff : Buff
{
    public float rate;

    private float addAttackSpeed;

    public override void execute(Unit unit)
    {
        
        addAttackSpeed = (float)unit.AttackInterval * rate;
        // E.g. interval 1.0, rate 0.8: 0.2 falls below 0.4, so the cut becomes 0.6 instead.
        if (unit.AttackInterval - addAttackSpeed < 0.4f)
        {
            addAttackSpeed = ((float)unit.AttackInterval - 0.4f);
        }
        unit.AttackInterval -= addAttackSpeed;

    }

    public override void removeFrom(Unit unit)
    {
        unit.AttackInterval += addAttackSpeed;
    }



}
