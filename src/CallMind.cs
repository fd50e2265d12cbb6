/*
 * Grants Params[0] agility while installed and, when used, summons bear allies whose stats scale
 * with the owner's agility. Uninstall adds the negated Params[0], undoing the install bonus.
 */
using UnityEngine;

public class CallMind : Prop
{
    public override void InstallExecute()
    {
        int buff = System.Convert.ToInt32(Params[0]);

        if (ParentUnit != null)
        {
            ParentUnit.AddAgile(buff);
        }
    }

    /// <summary>
    /// The loop runs while i &lt; count, so a fractional count rounds up: 2.5 gives three bears.
    /// FB, FZ and time are truncated to int after parsing, so 2.9 becomes 2.
    /// </summary>
    public override void UseExecute()
    {
        //获取召唤个数
        float count = System.Convert.ToSingle(Params[1]);

        //获取攻击倍率
        float FF = System.Convert.ToSingle(Params[2]);

        //获取血量倍率
        int FB = (int)System.Convert.ToSingle(Params[3]);

        //获取防御倍率
        int FZ = (int)System.Convert.ToSingle(Params[4]);

        //持续时间
        int time = (int)System.Convert.ToSingle(Params[5]);

        //创建熊复制人
        for (int i = 0; i < count; i++)
        {
            // Picks a random point within radius 3 of the owner, mapped onto the XZ plane, so
            // bears appear around the owner at its own height.
            Vector2 disPoint = Random.insideUnitCircle * 3;

            Summoner summonerClassObject = GameObject.Instantiate(
                GameObject.FindObjectOfType<DreamVillageController>().specialMonsterPrefabs[(int)SpecialMonsterCategory.Bear],
                this.ParentUnit.transform.position + new Vector3(disPoint.x, 0, disPoint.y),
                Quaternion.identity).GetComponent<Summoner>();

            MonsterData md = GameData.getSingleData<MonsterData>(51);

            summonerClassObject.SetData(md);
            // Stats come from the owner's Agile at the time of use. With Agile 30, FF 1.5, FB 10
            // and FZ 5, each bear gets 45 attack, 300 HP and 6 armor.
            summonerClassObject.AttackForce = (int)(ParentUnit.Agile * FF);
            summonerClassObject.HP = (int)((float)ParentUnit.Agile * (float)FB);
            summonerClassObject.Armor = (int)((float)ParentUnit.Agile / (float)FZ);
            summonerClassObject.keepTime = time;
            summonerClassObject.parentObject = ParentUnit;
            summonerClassObject.specialMonsterCategory = SpecialMonsterCategory.Bear;
            summonerClassObject.SearchRange = this.ParentUnit.SearchRange;
            summonerClassObject.UnitGroup = ParentUnit.UnitGroup;
            if (DreamVillageController.friends != null)
            {
                DreamVillageController.friends.Add(summonerClassObject);
            }
        }

    }


    public override void UnInstallExecute()
    {
        int buff = -System.Convert.ToInt32(Params[0]);

        if (ParentUnit != null)
        {
            ParentUnit.AddAgile(buff);
        }
    }
}
