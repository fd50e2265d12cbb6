using UnityEngine;
/// <summary>
/// 嘲讽buff
/// </summary>
public class RidiculeBuff : Buff
{
    /// <summary>
    /// 添加buff
    /// </summary>
    /// <param name="unit"></param>
    public override void execute(Unit unit)
    {
        Enemy enemy = unit.GetComponent<Enemy>();
        if(enemy != null)
        {
            // Only Enemy units are affected. Searching is off while the buff lasts and is switched
            // back on at removal.
            enemy.IsSearch = false;
        }
    }
    

    /// <summary>
    /// 移除
    /// </summary>
    /// <param name="unit"></param>
    public override void removeFrom(Unit unit)
    {
        Enemy enemy = unit.GetComponent<Enemy>();
        if (enemy != null)
        {
            enemy.IsSearch = true;
        }
    }

}
