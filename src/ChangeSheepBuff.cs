using UnityEngine;
/// <summary>
/// 打羊buff
/// </summary>
public class ChangeSheepBuff : Buff
{
    /// <summary>
    /// 添加buff
    /// </summary>
    /// <param name="unit"></param>
    public override void execute(Unit unit)
    {

    }
    
   
    /// <summary>
    /// 移除
    /// </summary>
    /// <param name="unit"></param>
    public override void removeFrom(Unit unit)
    {

    }

}
