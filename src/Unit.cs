/*
 * Holds one combat unit's stats and runs its damage, healing, experience, buff and attack logic.
 * SetData loads the stats and keeps a scaled copy in baseData, which serves as the cap for HP and
 * MP and is grown by the attribute methods, so SetData must run before anything that reads
 * baseData. Changes to HP, MP, Level and Experience fire the matching callbacks. Damage flows
 * through TakeDamage or TakeMagicDamage to the callbacks, the prop hooks and Dead. AttackHandle
 * either hits a target directly or spawns a projectile that carries the damage values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Unit : MonoBehaviour
{
    //受击委托，第一个int带是掉血值，Unit是攻击者
    public Action<int, Unit,bool> onTakeDamage;
    //受魔法攻击的委托（魔法攻击不掉血，掉蓝）
    public Action<int, Unit> onTakeMaGicDamage;

    //生命值改变
    public Action onLifeChange;
    //魔法值改变
    public Action onMagicChange;
    //经验值改变
    public Action onExperienceChange;
    //等级改变
    public Action onLevelChange;


    //--------------------------基本数值-------------------------//
    //用于保存单位的编号
    public int ID { get; set; }
    //单位的名字
    public string Title { get; set; }
    //血量
    private int hp;
    /// <summary>
    /// The setter fires onLifeChange on every assignment, even when the value is unchanged.
    /// Clamping sequences such as the one in AddLife can therefore fire it three times in one call.
    /// </summary>
    public int HP
    {
        get { return hp; }
        set
        {
            hp = value;
            if (onLifeChange != null)
            { onLifeChange(); }
        }
    }
    //魔法量
    private int mp;
    /// <summary>
    /// Like HP, the setter fires onMagicChange on every assignment, including each step of the
    /// clamping in AddMagic.
    /// </summary>
    public int MP
    {
        get { return mp; }
        set
        {
            mp = value;
            if (onMagicChange != null)
            { onMagicChange(); }
        }
    }
    //攻击力
    public int AttackForce { get; set; }
    //攻击间隔
    public double AttackInterval { get; set; }
    //攻击距离
    public double AttackRange { get; set; }
    //跟随距离
    public double FollowRange { get; set; }
    //移动速度
    public double MoveSpeed { get; set; }
    //护甲
    public double Armor { get; set; }
    //力量
    public int Power { get; set; }
    //敏捷
    public int Agile { get; set; }
    //智力
    public int Intelligence { get; set; }
    //攻击分类
    public AttackCategory AttackCategory { get; set; }
    //护甲分类
    public ArmorCategory ArmorCategory { get; set; }

    //供应的经验
    public int SupplyExperience { get; set; }
    //攻击类型
    public AttackMode AttackMode { get; set; }
    //英雄类型：力量，敏捷，智力
    public HeroCategory HeroCategory { get; set; }
    //寻敌视野--原版搜索范围
    public float SearchRange { get; set; }
    
    //等级
    private int level;
    /// <summary>
    /// The constructor sets Level to 1 through this setter, but no handler is attached yet, so
    /// nothing fires at that point.
    /// </summary>
    public int Level
    {
        get { return level; }
        set
        {
            level = value;
            if (onLevelChange != null)
            { onLevelChange(); }
        }
    }
    //当前的经验
    private int experience;
    /// <summary>
    /// The setter fires onExperienceChange, including when AddExperience carries leftover
    /// experience or resets it to 0.
    /// </summary>
    public int Experience
    {
        get { return experience; }
        set
        {
            experience = value;
            if (onExperienceChange != null)
            { onExperienceChange(); }
        }
    }

    public bool IsWalk { get; set; }
    //是否处于无敌（不受任何伤害）
    public bool IsProtection { get; set; }

    //攻击次数-AOE用来实现重复攻击当前的单位（避免重复计算）
    public int SuppressionCount { get; set; }
    //吸血比率
    public float BloodSuckRate { get; set; }
    
    //单位分类：己方...
    public UnitGroup UnitGroup { get; set; }
    //当前状态
    public UnitState UnitState { get; set; }
    //每次攻击的暴击概率
    public List<CriticalInfo> CriticalPool = new List<CriticalInfo>();
    //Buff池
    public List<Buff> Buffs = new List<Buff>();

    //被动技能列表
    [NonSerialized]
    public List<Ability> Abilitys = new List<Ability>();

    //状态列表
    public List<UnitProp> UnitProps = new List<UnitProp>();
    //基础属性，用于遇到菩提树恢复所用
    [NonSerialized]
    public UnitData baseData;
    /// <summary>
    /// This is a read-only view of the reference only. The Add* methods and SetData still change
    /// the fields of baseData in place.
    /// </summary>
    public UnitData BaseData { get { return baseData; } }

    //当前是否处于隐形状态
    public bool IsHide { get; set; }
    //英雄吸血标识--只触发一次
    [NonSerialized]
    public bool IsBloodSuck;

    //炮弹
    public GameObject shellPrefabs;
    //炮弹发射点
    public GameObject launchPoint;
    //空白点
    public GameObject blankPoint;
    //上一次攻击的时间
    [NonSerialized]
    public float lastAttackTime = 0;
    public bool isDidDamage = false;

    /// <summary>
    /// Level is assigned through its property, so a handler attached before construction would see
    /// this first level change.
    /// </summary>
    public Unit()
    {
        SuppressionCount = 1;
        IsHide = false;
        Level = 1;
    }

    /// <summary>
    /// 每一帧之前，执行被动技能
    /// </summary>
    public void AbilityUpdate()
    {
        // Passive abilities run in list order. They must not add or remove entries in Abilitys
        // during the loop, or the enumerator throws.
        foreach (Ability ability in Abilitys)
        { ability.PassiveExecute(); }
    }

    /// <summary>
    /// 每一帧之前，执行道具被动技能
    /// </summary>
    public void PropUpdate()
    {
        foreach (UnitProp prop in UnitProps)
        {
            if (prop.Prop != null)
            {
                prop.Prop.PassiveExecute();
            }
        }
    }

    /// <summary>
    /// The rate scales only HP, MP, AttackForce and Armor, and each is truncated to int. For
    /// example, data HP 333 with rate 1.5 gives 499.5, stored as 499. Intervals, ranges, speed and
    /// attributes are copied unscaled.
    /// </summary>
    public void SetData(UnitData data, float rate = 1f)
    {
        Title = data.Title;
        ID = data.ID;

        HP = (int)(data.HP * rate);//变强系数
        MP = (int)(data.MP * rate);

        AttackForce = (int)(data.AttackForce * rate);
        AttackInterval = data.AttackInterval;
        AttackRange = data.AttackRange;
        FollowRange = data.FollowRange;
        MoveSpeed = data.MoveSpeed;
        // Armor is a double but is truncated after scaling, so 3 × 1.5 = 4.5 becomes 4.
        Armor = (int)((float)data.Armor * rate);
        Power = data.Power;
        Agile = data.Agile;
        Intelligence = data.Intelligence;

        this.AttackCategory = (AttackCategory)(data.AttackCategory);
        this.ArmorCategory = (ArmorCategory)(data.ArmorCategory);
        SupplyExperience = data.SupplyExperience;
        this.HeroCategory = (HeroCategory)(data.HeroCategory);

        this.AttackMode = (AttackMode)(data.AttackMode);

        // The clone is then overwritten with the same scaled values, so the unit starts at full HP
        // and MP, and later caps match them.
        baseData = data.Clone() as UnitData;

        baseData.HP = (int)(data.HP * rate);//变强系数
        baseData.MP = (int)(data.MP * rate);
        baseData.AttackForce = (int)(data.AttackForce * rate);
        baseData.Armor = (int)((float)data.Armor * rate);
        SearchRange = data.SearchRange;
    }

    /// <summary>
    /// 自动每秒恢复的生命
    /// </summary>
    public virtual void AutoRecovery()
    {
        // Each call restores HP equal to Power and MP equal to Intelligence, clamped to the
        // baseData maxima. For example, Power 12 and Intelligence 8 give +12 HP and +8 MP. A dead
        // unit recovers nothing.
        if (this.UnitState != UnitState.Death)
        {
            AddLife(Power);
            AddMagic(Intelligence);
        }
    }

    /// <summary>
    /// 加寿命
    /// </summary>
    /// <param name="life"></param>
    public void AddLife(int life)
    {
        // Negative amounts are ignored here, unlike AddMagic. AddLife(0) still reruns the clamp,
        // which AddPower uses to pull HP down to a lowered cap.
        if (life < 0)
        {
            return;
        }
        HP = HP + life;
        // The cap is applied before the floor, so the result always ends within 0 to baseData.HP.
        HP = HP > baseData.HP ? baseData.HP : HP;
        HP = HP < 0 ? 0 : HP;
        
    }

    /// <summary>
    /// 加魔法
    /// </summary>
    /// <param name="magic"></param>
    public void AddMagic(int magic)
    {
        // Negative amounts are allowed, and the floor at 0 keeps MP from going negative.
        MP = MP + magic;
        MP = MP > baseData.MP ? baseData.MP : MP;
        MP = MP < 0 ? 0 : MP;
    }

    /// <summary>
    /// 受到魔法伤害
    /// </summary>
    /// <param name="hurt"></param>
    public void TakeMaGicDamage(int hurt, Unit attacker)
    {
        // A unit with no MP takes no drain and fires no callback.
        if (MP <= 0)
        { return; }
        MP = MP - hurt;
        MP = MP > baseData.MP ? baseData.MP : MP;
        MP = MP < 0 ? 0 : MP;
        if (onTakeMaGicDamage != null)
        {
            // The callback receives the requested drain, not the MP actually removed. For example,
            // with MP 30 and hurt 50, MP becomes 0 but the callback gets 50.
            onTakeMaGicDamage(hurt, attacker);
        }
    }

    /// <summary>
    /// 受到物理伤害
    /// </summary>
    /// <param name="hurt">受击值</param>
    /// <param name="attacker">自己</param>
    public void TakeDamage(int hurt, Unit attacker,bool isCritical=false)
    {
        if (IsProtection) { return; }
        if (HP <= 0) { return; }
        //受击减免：
        if (this.Armor >= 0)
        {
            // The damage reduction is 0.05A / (1 + 0.05A). Armor 10 removes a third, so 100
            // becomes 66 after truncation.
            hurt = (int)(hurt * (1 - (this.Armor * 0.05f) / (1 + this.Armor * 0.05f)));
        }
        else
        {
            // Negative armor raises damage by the mirrored ratio. Armor -10 adds a third, so 100
            // becomes 133.
            hurt = (int)(hurt * (1 + (-this.Armor * 0.05f) / (1 - this.Armor * 0.05f)));
        }
       
        HP = HP - hurt;
        //触发吸血---英雄吸血
        if (attacker!=null&&!attacker.IsBloodSuck && attacker.BloodSuckRate > 0)
        {
            // Lifesteal uses the post-armor damage before the HP clamp. For example, rate 0.2 and
            // hurt 66 heal the attacker 13. The flag limits this to one heal per attacker, and
            // this class never clears it.
            attacker.AddLife((int)(attacker.BloodSuckRate * hurt));
            attacker.IsBloodSuck = true;
        }
        HP = HP > baseData.HP ? baseData.HP : HP;
        HP = HP < 0 ? 0 : HP;

        // Prop reactions to being hit run only while a damage handler is attached.
        if (onTakeDamage != null)
        {
            onTakeDamage(hurt, attacker,isCritical);
            ExecuteTakeDamageProp(attacker, hurt);

        }

        // The HP <= 0 check at the top of this method keeps Dead and DeathHitAbility from running
        // twice for the same unit. DeathHitAbility runs the dying unit's own abilities.
        if (HP <= 0)
        {
            Dead(attacker);
            //触发能力的死亡处理
            DeathHitAbility();
        }


    }

    /// <summary>
    /// This path drains HP with no armor reduction, no lifesteal and no prop hooks. Apart from that
    /// it matches TakeDamage. TakeMaGicDamage is the separate method that drains MP.
    /// </summary>
    public void TakeMagicDamage(int hurt, Unit attacker,bool isCritical = false)
    {
        if (IsProtection) { return; }
        if (HP <= 0) { return; }
        HP = HP - hurt;
        HP = HP > baseData.HP ? baseData.HP : HP;
        HP = HP < 0 ? 0 : HP;
        if (onTakeDamage != null)
        {
            onTakeDamage(hurt, attacker, isCritical);
        }

        if (HP <= 0)
        {
            Dead(attacker);
            //触发能力的死亡处理
            DeathHitAbility();
        }

    }

    /// <summary>
    /// 死亡
    /// </summary>
    /// <param name="attacker"></param>
    public virtual void Dead(Unit attacker)
    { }

    /// <summary>
    /// 添加经验--带升级
    /// </summary>
    /// <param name="add">添加的经验</param>
    public virtual void AddExperience(int add)
    {
        //是否满级了---抵达饱和状态
        if (Character.localCharacter.UnitState == UnitState.Death || Level < 1 || Level > GameConsts.EXPERIENCE_STORE.Length)
            return;
        // The bounds check above keeps this index in range, and each entry is the experience
        // needed at that level. For example, with a threshold of 100, Experience 80 and add 50,
        // the total of 130 triggers LevelUp and leaves 30.
        int max = GameConsts.EXPERIENCE_STORE[Level - 1];

        //如果目前的经验+将要增加的经验>=升级所需要的经验
        if ((Experience + add) >= max)
        {
            //先升级
            LevelUp();
            //如果满级了，那么经验条=0
            if (Level == GameConsts.EXPERIENCE_STORE.Length + 1)
            {
                Experience = 0;//满级之后
                return;
            }//=目前1级的经验+2级-当前1级
            Experience = (Experience + add) - max;
            // Calling again with 0 rechecks the leftover against the threshold of the level
            // LevelUp left behind, so a large gain can pass several thresholds.
            AddExperience(0);
        }
        else
        {
            Experience = Experience + add;
        }
    }

    /// <summary>
    /// Expired buffs are undone and dropped first. A buff not yet executed runs execute once and
    /// stamps LastExecuteTime. Periodic buffs then tick each time more than IntervalTime has passed
    /// and are removed after IntervalCount ticks. For example, IntervalTime 1 and IntervalCount 3
    /// give three ticks about a second apart.
    /// </summary>
    public void BuffUpdate()
    {
        for (int i = 0; i < Buffs.Count; i++)
        {
            Buff buff = Buffs[i];

            if (Time.time >= buff.EndTime)
            {
                //从英雄身上移除Buff效果
                buff.removeFrom(this);
                //从buff池中移除Buff
                Buffs.Remove(buff);
                // Remove shifts later buffs down one slot, so stepping back keeps the next buff
                // from being skipped.
                i--;
                continue;
            }

            ///添加Buff：将一次性的和周期性的技能全部实现
            if (!buff.isFirstExecute)
            {
                //执行一次性的技能
                buff.execute(this);
                buff.isFirstExecute = true;
                buff.LastExecuteTime = Time.time;
            }
            //执行周期性的技能
            if (buff.ExecuteCategory == ExecuteCategory.周期)
            {
                if (Time.time - buff.LastExecuteTime > buff.IntervalTime)
                {
                    buff.executeInterval(this);
                    buff.LastExecuteTime = Time.time;

                    if (--buff.IntervalCount <= 0)
                    {
                        //从英雄身上移除Buff效果
                        buff.removeFrom(this);
                        //从buff池中移除Buff
                        Buffs.Remove(buff);
                        // This step-back is the last statement of the iteration, so the loop
                        // revisits the same index, which now holds the next buff.
                        i--;
                    }


                }
            }

        }
    }

    /// <summary>
    /// 指定避免重复的方法：加不重复的BUFF--判断依据：技能类型，BUFF属性继续（技能/道具）
    /// </summary>
    /// <param name="buff"></param>
    public void addNoRepeatBuff(Buff buff)
    {
        // Unlike addLocalBuff, this keeps the existing buff. The new one is rejected if any buff
        // shares its AbilityCategory ID or its positive PropID.
        if (this.UnitState == UnitState.Death)
        { return; }
        if (buff.Ability != null && buff.Ability.AbilityCategory != null)
        {
            Buff onewant = null;

            foreach (Buff item in Buffs)
            {
                if (item.Ability != null && item.Ability.AbilityCategory != null)
                {
                    //重复的技能
                    if (item.Ability.AbilityCategory.ID == buff.Ability.AbilityCategory.ID)
                    {
                        onewant = item;
                        break;//选择到了就退出
                    }
                }
                
            }
            //如果指定重复的buff存在那么不加入
            if (onewant != null)
            { return; }
        }

        //检查是否是道具（状态）类型
        if (buff.PropID > 0)
        {
            // Only positive PropIDs take part, so buffs with PropID 0 or less never block each
            // other here.
            Buff onewant = null;

            foreach (Buff item in Buffs)
            {
                if (item.PropID > 0)
                {
                   //判断是否重复
                    if (item.PropID == buff.PropID)
                    {
                        onewant = item;
                        break;//选择到了就退出
                    }
                }
            }
            //如果指定重复的buff存在那么不加入--监测表里
            if (onewant != null)
            { return; }
        }
        //添加
        addBuff(buff);
    }


    /// <summary>
    /// 添加Buff效果（如果重复则上次的失效在添加后启动的BUFF）
    /// </summary>
    /// <param name="buff"></param>
    /// 添加Buff效果
    public void addBuff(Buff buff)
    {
        // Replacement behaviour comes from addLocalBuff, so a same-kind buff is swapped out rather
        // than kept.
        addLocalBuff(buff);
    }


    //本地添加
    private void addLocalBuff(Buff buff)
    {
        // A dead unit takes no buffs. The new buff is only queued here, and its first execute
        // happens in BuffUpdate.
        if (this.UnitState == UnitState.Death)
        { return; }
        //去掉同类能力
        if (buff.Ability != null && buff.Ability.AbilityCategory != null)
        {
            Buff onewant = null;

            foreach (Buff item in Buffs)
            {
                if (item.Ability != null && item.Ability.AbilityCategory != null)
                {
                    //重复的技能
                    if (item.Ability.AbilityCategory.ID == buff.Ability.AbilityCategory.ID)
                    {
                        onewant = item;
                        break;//选择到了就退出
                    }
                }
            }
            if (onewant != null)
            {
                // The old buff is undone before the new one is added, so effects of the same kind
                // do not stack.
                onewant.removeFrom(this);
                //从buff池中移除Buff
                Buffs.Remove(onewant);
            }
        }

        //检查是否是道具（状态）类型
        if (buff.PropID > 0)
        {
            Buff onewant = null;

            foreach (Buff item in Buffs)
            {
                if (item.PropID > 0)
                {
                    //判断是否重复
                    if (item.PropID == buff.PropID)
                    {
                        onewant = item;
                        break;//选择到了就退出
                    }
                }
            }
            if (onewant != null)
            {
                onewant.removeFrom(this);
                //从buff池中移除Buff
                Buffs.Remove(onewant);
            }
        }

        // At most one same-ability buff and one same-prop buff were removed above.
        Buffs.Add(buff);
    }

    /// <summary>
    /// 移除所有Buff
    /// </summary>
    public void removeAllBuff()
    {
        // Each buff's effect is undone before the list is emptied.
        foreach (Buff buff in Buffs)
        {
            buff.removeFrom(this);
        }
        Buffs.Clear();
    }

    /// <summary>
    /// 攻击时触发相关的技能
    /// </summary>
    /// <param name="target"></param>
    public void ExecuteHitAbility(Unit target)
    {
        foreach (Ability ability in Abilitys)
        {
            ability.HitExecute(target);
        }
    }

    /// <summary>
    ///被攻击者死亡时触发相关的技能--主要需要判断自己是不杀了对方
    /// </summary>
    public void DeathHitAbility()
    {
        foreach (Ability ability in Abilitys)
        {
            ability.DeathAbilityExecute();
        }
    }

    /// <summary>
    /// 攻击时触发道具（道具带状态）
    /// </summary>
    /// <param name="target"></param>
    public void ExecuteHitProp(Unit target,ref float propTimes)
    {
        // propTimes is passed by reference, so each prop can adjust the multiplier that
        // AttackHandle applies to the damage.
        foreach (UnitProp item in UnitProps)
        {
            if (item.Prop != null)
            {
                item.Prop.HitExecute( target,ref propTimes);
            }
        }
    }

    /// <summary>
    /// 受到伤害
    /// </summary>
    /// <param name="target"></param>
    public void ExecuteTakeDamageProp(Unit target,int hurt)
    {
        // The unit passed in is the attacker supplied by TakeDamage.
        foreach (UnitProp item in UnitProps)
        {
            if (item.Prop != null)
            {
                item.Prop.TakeDamageExecute(target,hurt);
            }
        }
    }

    /// <summary>
    /// 死亡被动：保命处理
    /// </summary>
    public void ExecuteDeadProp()
    {
        // An indexed loop with a null check per prop, so empty slots are skipped.
        if (UnitProps != null)
        {
            for (int i = 0; i < UnitProps.Count; i++)
            {
                UnitProp item = UnitProps[i];
                if (item.Prop != null)
                {
                    item.Prop.RebirthExecute();
                }
            }
        }
    }


    /// <summary>
    /// 子类重写：每次升级之后需要计算的并且提示给用户（UI）
    /// 特点：没法单位不同计算方式不同所以需要虾皮
    /// </summary>
    public virtual void LevelUp()
    {

    }

    /// <summary>
    /// 加力量（回血，升级增加攻击力,满血上线提升）
    /// </summary>
    /// <param name="add"></param>
    public void AddPower(int add)
    {
        //战力添加
        Power += add;
        //基础值添加
        baseData.Power += add;
        //战力添加之后血量上限提升--看基础数据表里怎么算的
        baseData.HP += add * 20;
        
        // Each point of Power adds 20 max HP, heals 20 HP and, for Power heroes, adds one attack.
        // For example, +3 gives 60 more max HP and 60 HP. A negative add lowers the cap, and
        // AddLife(0) clamps HP to it.
        if (add > 0)
        {
            AddLife(add * 20);
        }
        else {
            AddLife(0);
        }


        //攻击力
        if (HeroCategory == HeroCategory.Power)
        {
            //战力添加
            AttackForce += add;
            //基础值添加
            baseData.AttackForce += add;
        }
    }

    /// <summary>
    /// 加敏捷（升级增加攻击力，攻击间隔减小）
    /// </summary>
    /// <param name="add"></param>
    public void AddAgile(int add)
    {
        //加敏捷值
        Agile += add;
        //基础值中敏捷添加
        baseData.Agile += add;
       
        //添加护甲值
        Armor += add / 9f;
        // Armor rises by add/9, so 9 agility gives +1 armor and 4 gives about 0.44.
        baseData.Armor += add / 9f;

        //加敏捷进攻间隔减小
        if (add >= 0)
        {
            //标准敏捷增加
            AttackInterval -= 0.005 * add;
            // Each point cuts 0.005 s from the interval, floored at 0.4. For example, 1.0 with +20
            // becomes 0.9.
            baseData.AttackInterval -= 0.005 * add;
            //攻击间隔最小值限制
            if (AttackInterval < 0.4f)
            {
                AttackInterval = 0.4f;
                baseData.AttackInterval = 0.4f;
            }
        }
        else
        {
            // The table data is chosen by tag. Units tagged neither "Player" nor "Enemy" keep
            // their interval when agility drops.
            UnitData tempUnitData = null;
            if (tag == "Player")
            {
                tempUnitData = GameData.getSingleData<CharacterData>(ID);
            }
            else if (tag == "Enemy")
            {
                tempUnitData = GameData.getSingleData<MonsterData>(ID);
            }
            if (tempUnitData != null)
            {
                //计算人物和当前差多少
                int cha_agile = Agile - tempUnitData.Agile;
                // This counts the 0.01 s steps between the table interval and 0.4, so a table
                // interval of 1.0 gives 60. cha_agile is the current agility above the table
                // value, after the reduction.
                int jg_agile = Mathf.RoundToInt((float)(tempUnitData.AttackInterval - 0.4f) / 0.01f);
                //防止大于了填充策划填写的值
                if (jg_agile > cha_agile)
                {
                    int step = add;
                    // Otherwise the interval grows by 0.01 per lost point. For example, add -5
                    // with cha_agile 10 adds 0.05 s. A drop larger than cha_agile instead adds
                    // jg_agile steps, such as 0.6 s.
                    if (Mathf.Abs(add) > cha_agile)
                    { step = -jg_agile; }
                    AttackInterval -= 0.01 * step;
                    baseData.AttackInterval -= 0.01 * step;
                }
            }
        }


        //攻击力
        if (HeroCategory == HeroCategory.Agile)
        {
            AttackForce += add;
            baseData.AttackForce += add;
        }
    }

    /// <summary>
    /// 加智力（升级回蓝、攻击力提升,满蓝上限提升）
    /// </summary>
    /// <param name="add"></param>
    public void AddIntelligence(int add)
    {
        Intelligence += add;
        baseData.Intelligence += add;
        // Each point of Intelligence adds 20 max MP and restores 20 MP. A negative add only clamps
        // MP to the lowered cap.
        baseData.MP += add * 20;
        if (add > 0)
        {
            AddMagic(add * 20);
        }
        else
        {
            AddMagic(0);
        }


        //攻击力
        if (HeroCategory == HeroCategory.Intelligence)
        {
            AttackForce += add;
            baseData.AttackForce += add;
        }
    }

    public void AddAttackForce(int add)
    {
        // Only the current value changes, and baseData is left as is.
        AttackForce += add;
    }

    public void AddArmor(int add)
    {
        Armor += add;
    }

    public void AddHPLimit(int add)
    {
        // This raises the cap without healing, so current HP stays where it was.
        baseData.HP += add;
    }
    
    public void AddAttackInterval(int add)
    {
        // Whole seconds are subtracted with no 0.4 floor, unlike AddAgile.
        AttackInterval -= add;
    }

    /// <summary>
    /// 装备暴击-判断暴击
    /// </summary>
    public float CheckForCritial()
    {
        float criticalTimes = 1f;
        foreach (var item in CriticalPool)
        {
            int r = UnityEngine.Random.Range(0, 1000);
            // Entries are rolled in list order, and the first success sets the multiplier.
            // Probability is 0 to 1 at 0.1% resolution, so 0.25 succeeds for r from 0 to 249. If
            // none succeeds, the result is 1.
            if (item.Probability * 1000 > r)
            {
                criticalTimes = item.Times;
                break;
            }
        }
        return criticalTimes;
    }

    public void BloodSuck(int baseDamage)
    {
        if (BloodSuckRate > 0)
        {
            // Unlike the lifesteal in TakeDamage, this ignores IsBloodSuck and can heal on every
            // call.
            AddLife((int)(BloodSuckRate * baseDamage));
        }
    }

    /// <summary>
    /// 获取英雄类型的名字
    /// </summary>
    /// <returns></returns>
    public string GetHeroCategoryTitle()
    {
        string strCategory = "";
        switch (HeroCategory)
        {
            case HeroCategory.Power:
                strCategory = GameData.getText("20");
                break;
            case HeroCategory.Agile:
                strCategory = GameData.getText("21");
                break;
            case HeroCategory.Intelligence:
                strCategory = GameData.getText("22");
                break;
        }
        // Categories other than these three return an empty string.
        return strCategory;
    }

    /// <summary>
    /// 加载技能
    /// </summary>
    public void LoadAbilitys()
    {
        // Abilities are paired by index with AbilitysLevel. If that list is null or empty, no
        // ability is loaded.
        if (baseData.Abilitys != null && baseData.Abilitys.Count > 0)
        {
            int i = 0;
            foreach (var item in baseData.Abilitys)
            {
                int temp = 0;
                if (baseData.AbilitysLevel != null && baseData.AbilitysLevel.Count > 0)
                {
                    temp = baseData.AbilitysLevel[i];
                    Ability ability = Ability.getSingle(item, temp);
                    Abilitys.Add(ability);
                    // The owner is set before UpgradeExecute runs, so the upgrade sees this unit.
                    ability.ReleaseUnit = this;

                    ability.UpgradeExecute();
                }
                i++;
            }
        }
    }

    /// <summary>
    /// 攻击处理：
    /// 近战：计算技能的触发次数（抵达效果叠加），计算减攻道具的状态放大，对单一目标攻击
    /// 弓箭，魔法：创建子弹，父类重写（在重写技能触发次数及放大状态），攻击目标
    /// </summary>
    /// <param name="target"></param>
    /// <param name="hurt"></param>
    public void AttackHandle(Unit target , int criticalHurt,int hurt,bool isCritical)
    {
        // Melee applies damage immediately. Magic and Arrow only spawn a shell and hand it the
        // values, and its Arms component deals the damage later. Magic spawns with identity
        // rotation, while Arrow uses the unit's rotation.
        switch (AttackMode)
        {
            case AttackMode.Normal:
                if (target != null)
                {
                    //被动能力：近战攻击有满足概率的是被是否触发特殊能力
                    ExecuteHitAbility(target);

                    //近战-攻击之前，看道具（又分项了--触发状态的道具--状态放大之后再进行伤害处理）
                    float propTimes = 1;
                    // propTimes starts at 1, and props can change it. For example, criticalHurt
                    // 150 with propTimes 1.2 deals 180.
                    ExecuteHitProp(target,ref propTimes);

                    if (isCritical)
                    {
                        //从表里加载暴击次数，直接乘，效果等同于放大
                        target.TakeDamage((int)(criticalHurt * propTimes), this,true);

                    }
                    else
                    {
                        //攻击的时候，这是这里被攻击者没有触发什么特效能力（只有i绑定触发技能被动就会相应，如果设置了次数限制就计算被攻击者的）
                        target.TakeDamage((int)(hurt * propTimes), this);//用查询的攻击力
                    }
                }

                break;

            //魔法攻击--带减魔法攻击
            case AttackMode.Magic:
                {
                    ////生成炮弹，击飞效果
                    GameObject shell2 = Instantiate(shellPrefabs, launchPoint.transform.position, Quaternion.identity);
                    shell2.GetComponent<Arms>().target = target;
                    shell2.GetComponent<Arms>().criticalHurt = criticalHurt;
                    shell2.GetComponent<Arms>().hurt = hurt;
                    shell2.GetComponent<Arms>().attacker = this;
                    shell2.GetComponent<Arms>().isCritical = isCritical;
                    break;
                }

            case AttackMode.Arrow:
                {
                    ////生成炮弹，击飞效果
                    GameObject shell1 = Instantiate(shellPrefabs, launchPoint.transform.position, transform.rotation);
                    shell1.GetComponent<Arms>().target = target;
                    shell1.GetComponent<Arms>().criticalHurt = criticalHurt;
                    shell1.GetComponent<Arms>().hurt = hurt;
                    shell1.GetComponent<Arms>().attacker = this;
                    shell1.GetComponent<Arms>().isCritical = isCritical;
                    break;
                }
        }
    }

    /// <summary>
    /// 判断是否可以攻击
    /// </summary>
    /// <returns></returns>
    public bool CanAttack()
    {
        // The comparison is strict. lastAttackTime starts at 0, and this class never updates it,
        // so the caller must set it after each attack.
        if (Time.time - lastAttackTime > AttackInterval)
        {
            return true;
        }
        return false;
    }
    
}

//状态类型
public class UnitProp
{
    //状态类（属性）
    public Prop Prop { get; set; }
    //状态数量
    public int Count { get; set; }
}

//暴击信息类
public class CriticalInfo
{
    //暴击概率
    public float Probability { get; set; }
    //倍数
    public float Times { get; set; }
}
