using UnityEngine;

/// <summary>
/// 减速Buff
/// </summary>
public class DecelerateBuff : Buff
{
    /// <summary>
    /// 速度
    /// </summary>
    public float value;
    /// <summary>
    /// 特效
    /// </summary>
    public GameObject effect;
    public float speed;

    /// <summary>
    /// 添加buff
    /// </summary>
    /// <param name="unit"></param>
    public override void execute(Unit unit)
    {
        if (effect != null)
        {
            // The effect follows the target's blank point. A target given an effect must carry
            // Enemy.
            effect.transform.parent = unit.GetComponent<Enemy>().blankPoint.transform;
        }
        // The slow is truncated. For example, value 0.3 on speed 5 cuts 1, and removal adds the
        // same back.
        speed = (int)(value * unit.MoveSpeed);
        unit.MoveSpeed = unit.MoveSpeed - (int)speed;

    }

    /// <summary>
    /// 移除
    /// </summary>
    /// <param name="unit"></param>
    public override void removeFrom(Unit unit)
    {
        if (effect != null)
            GameObject.Destroy(effect);
        unit.MoveSpeed = unit.MoveSpeed + speed;
    }
}
