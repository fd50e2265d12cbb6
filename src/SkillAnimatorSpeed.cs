/*
 * SpeedSkillAdjustment waits 0.5 s, then SpeedAnimator restores the linked enemy's MoveSpeed from
 * baseData and sets it to Idle.
 */
using UnityEngine;

/// <summary>
/// 每个技能结束播放时恢复动画速度
/// </summary>
public class SkillAnimatorSpeed : MonoBehaviour
{
    public Enemy enemy;
    public void SpeedSkillAdjustment()
    {
        Invoke("SpeedAnimator", 0.5f);
    }

    public  void SpeedAnimator()
    {
        enemy.MoveSpeed = enemy.baseData.MoveSpeed;
        enemy.UnitState = UnitState.Idle;
    }
}
