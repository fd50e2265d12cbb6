/*
 * A player-side unit in group 正义 that fights on its own. Start loads data template 1, overlays
 * saved progress when loading, hooks HP and MP changes to the UI bars, joins
 * DreamVillageController.friends and starts AutoRecovery every 5 s. Each Update, unless the game
 * has ended, it searches SearchRange until an enemy is seen, then runs an attack cycle timed while
 * idle within AttackRange. The animator state then drives GoddessAttack, which lands the hit once
 * per swing. Dead either offers an ad revival or ends the game.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 女神类
/// </summary>
public class Goddess : Unit
{

    /// <summary>
    /// Found by name in Start. NonSerialized keeps Unity from storing it or showing it in the
    /// inspector.
    /// </summary>
    [System.NonSerialized]
    public DreamVillageController dvc;

    /// <summary>
    /// Static handle set in Awake; FollowProtagonist uses it as a unit to follow. If there are
    /// several goddesses, the last one to wake wins.
    /// </summary>
    public static Goddess localGoddess;
    private DreamVillageUIController dui;

    /// <summary>
    /// 动画器组件
    /// </summary>
    private Animator animator;

    /// <summary>
    /// 用于判断是否搜到敌人
    /// </summary>
    private bool resultRang = false;
    /// <summary>
    /// 攻击目标
    /// </summary>
    private GameObject target = null;


    /// <summary>
    /// 用于判断女神是否存活
    /// </summary>
    public bool goddessSurvival = false;

    /// <summary>
    /// 攻击间隔的时间积累
    /// </summary>
    private float i;

    /// <summary>
    /// 音乐播放组件
    /// </summary>
    [System.NonSerialized]
    public AudioSource audioSource;

    /// <summary>
    /// Disabled while dead and re-enabled on revival, so physics scans such as OverlapSphere do not
    /// find her while she is down.
    /// </summary>
    public CapsuleCollider controller;

    private void Awake()
    {
        // Set in Awake rather than Start so that other scripts' Start methods can already read
        // localGoddess.
        localGoddess = this;
    }

    private void Start()
    {
        // Needs scene objects named "UI" and, further down, "Controller" that carry these
        // components.
        dui = GameObject.Find("UI").GetComponent<DreamVillageUIController>();
        audioSource = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();

        // Template id 1 supplies the defaults; a saved game overwrites them below.
        GoddessData dataTemplate = GameData.getSingleData<GoddessData>(1);//获取数据源.

        Goddess goddessClassObject = GetComponent<Goddess>();
        goddessClassObject.SetData(dataTemplate);

        goddessSurvival = true;

        /***************************加载专属数据-开始*******************************/
        dvc = GameObject.Find("Controller").GetComponent<DreamVillageController>();
        if (GlobalManager.isLoadProgress == true)
        {
            ProgressData pd = GlobalManager.GetProgress();

            if (pd != null)
            {
                if (pd.Goddess != null)
                {
                    // The saved base data is applied first, and current HP, MP, their bases, level
                    // and experience are written after it, so the saved numbers are the final
                    // values.
                    UnitData tempGoddessData = pd.Goddess.BaseData;

                    goddessClassObject.SetData(tempGoddessData);

                    goddessClassObject.HP = pd.Goddess.HP;
                    goddessClassObject.BaseData.HP = pd.Goddess.HPBase;
                    goddessClassObject.MP = pd.Goddess.MP;
                    goddessClassObject.BaseData.MP = pd.Goddess.MPBase;
                    goddessClassObject.Level = pd.Goddess.Level;
                    goddessClassObject.Experience = pd.Goddess.Experience;
                    //存活状态不需要保存

                    dui.goddessBlood.value = (float)HP / (float)BaseData.HP;
                    dui.goddessBloodText.text = this.HP + "/" + this.BaseData.HP;
                }
            }

        }


        /***************************加载专属数据-结束*******************************/


        this.onTakeDamage = (int hurt, Unit attacker, bool isCritical) =>
        {
            // Plays the hit effect and shows a white damage number of size 100. The isCritical
            // flag is not used here.
            if (dui != null)
            {
                Effect();
                InitTextDamage(Color.white, hurt.ToString(), this, 100);
            }

        };

        this.onLifeChange = () =>
        {
            if (dui != null)
            {
                // The bar shows the HP fraction: 250 of 500 gives 0.5, with the text "250/500".
                dui.goddessBlood.value = (float)HP / (float)BaseData.HP;
                dui.goddessBloodText.text = this.HP + "/" + this.BaseData.HP;
            }

        };

        this.onMagicChange = () => {

            if (dui != null)
            {
                dui.goddessBlue.value = (float)MP / (float)BaseData.MP;
                dui.goddessBlueText.text = this.MP + "/" + this.BaseData.MP;
            }


        };

        // Sets the text labels once so they are correct before the first change event.
        dui.goddessBloodText.text = this.HP + "/" + this.BaseData.HP.ToString();
        dui.goddessBlueText.text = this.MP + "/" + this.BaseData.MP.ToString();

        this.UnitGroup = UnitGroup.正义;
        this.UnitState = UnitState.Idle;

        if (DreamVillageController.friends != null)
        {
            DreamVillageController.friends.Add(this);
        }

        // AutoRecovery is invoked by name, first after 5 s and then every 5 s. Renaming the method
        // would stop these calls.
        InvokeRepeating("AutoRecovery", 5f, 5f);


        LoadAbilitys();

    }


    /// <summary>
    /// 主角升级方法
    /// </summary>
    public void WaveLevelUp()
    {
        // Level is raised before the bonus is computed, so the gain uses the new level.
        Level++;
        AddLevelUpBaseProperty();
    }

    /// <summary>
    /// 添加初始属性
    /// </summary>
    private void AddLevelUpBaseProperty()
    {
        // Every stat gets Level/10 + 1 (integer division), the hero's main stat gets it twice, and
        // all totals are then doubled. At level 15 a Power hero gains 8 power, 4 agility and 4
        // intelligence; at level 9 an Agile hero gains 2, 4 and 2.
        int power = 0;
        int agile = 0;
        int insight = 0;

        power += (this.Level / 10) + 1;
        agile += (this.Level / 10) + 1;
        insight += (this.Level / 10) + 1;

        switch (this.HeroCategory)
        {
            case HeroCategory.Power:
                power += (this.Level / 10) + 1;
                break;
            case HeroCategory.Agile:
                agile += (this.Level / 10) + 1;
                break;
            case HeroCategory.Intelligence:
                insight += (this.Level / 10) + 1;
                break;
        }

        AddPower(power * 2);
        AddAgile(agile * 2);
        AddIntelligence(insight * 2);
    }

    /// <summary>
    /// 受击时播放音效和特效
    /// </summary>

    public void Effect()
    {

        AudioUtils.PlayAudio(audioSource, dvc.cuttingAudios[1]);
        // The spark appears 1.5 units above her feet and is destroyed after one second.
        GameObject hitEffect = Instantiate(dvc.effectPrefab[2], this.transform.position + new Vector3(0f, 1.5f, 0), Quaternion.identity);//生成特效

        Destroy(hitEffect, 1.0f);//销毁特效

    }



    /// <summary>
    /// 实例化对象并将属性传送到伤害信息上
    /// </summary>
    /// <param name="colorText"></param>
    /// <param name="damageGet"></param>
    /// <param name="target"></param>
    /// <param name="size"></param>
    public void InitTextDamage(Color colorText, string damageGet, Unit target, int size)
    {
        // Spawns the damage-number prefab 2 units above the target and passes it the text, color
        // and size.
        GameObject hurtText = GameObject.Instantiate(dui.hurtText, target.transform.position + Vector3.up * 2, Quaternion.identity);
        hurtText.GetComponentInChildren<TextDamage>().SetDamage(damageGet, colorText, size);
    }

    /// <summary>
    /// 女神攻击方法
    /// </summary>
    private void GoddessAttack()
    {
        //找到了攻击目标
        if (target)
        {
            // Damage is dealt only once the Attack state on layer 0 is past its midpoint, and the
            // state is then set back to Idle, so each swing hits once. For example, AttackForce
            // 100 rolling 1.05 gives 105; a critical multiplier of 1.5 makes 157 and flags a
            // critical hit.
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);//获取动画状态机

            //动画执行时间大于0.5且处于攻击动作时触发伤害
            if (info.normalizedTime > 0.5f && info.IsName("Attack"))
            {
                //伤害增加浮动数值，每次伤害=攻击力*Random.Range(0.9f，1.1f)
                int randomAttack = (int)((this.AttackForce) * (Random.Range(0.9f, 1.1f)));

                //暴击率每次伤害=攻击力*暴击系数*Random.Range(0.9f，1.1f)
                float isCriticalValue = CheckForCritial();

                //根据isCriticalValue是否大于1判断是否暴击，大于1则暴击
                int isAttackDamage = (int)((randomAttack) * (isCriticalValue));

                //吸血系统
                BloodSuck(isAttackDamage);

                //获取目标目标组件,调用受攻击方法,isCriticalValue大于1 则暴击
                target.GetComponent<Unit>().TakeDamage(isAttackDamage, this, isCriticalValue > 1);

                // Returning to Idle ends the swing and lets AttackDetectionRange start timing the
                // next attack.
                UnitState = UnitState.Idle;
            }
        }

        //没找到攻击目标直接重置
        else
        {
            // Unity treats a destroyed target as false, so a target that died mid-swing also drops
            // her back to Idle.
            UnitState = UnitState.Idle;
        }

    }

    /// <summary>

    /// 死亡方法
    /// 有复活效果，则展示广告，
    /// 没有复活效果则触发游戏结束的方法
    /// </summary>
    public override void Dead(Unit attacker)
    {
        // goddessSurvival and the collider are switched off at once, before any ad plays, so she
        // stays out of physics scans while down.
        this.UnitState = UnitState.Death;
        SetAnimationState(MonsterAnimationState.Death);

        goddessSurvival = false;
        controller.enabled = false;

        // With adcCache set, an ad is offered: the first callback revives her at full HP and MP
        // and refreshes the HP bar, and the second ends the game. Without it, defeat is immediate.
        if (AdvertisingController.advertisingController.adcCache)
        {
            AdvertisingController.advertisingController.InitPlayAds(TypesAdvertisements.女神死亡, () =>
            {
                UnitState = UnitState.Idle;
                SetAnimationState(MonsterAnimationState.Idle);

                goddessSurvival = true;
                controller.enabled = true;

                Goddess goddess = this.GetComponent<Goddess>();
                goddess.HP = goddess.BaseData.HP;
                goddess.MP = goddess.BaseData.MP;

                dui.goddessBlood.value = (float)HP / (float)BaseData.HP;
                dui.goddessBloodText.text = this.HP + "/" + this.BaseData.HP;
            },
            () =>
            {
                dvc.GameFailure();
            });
        }
        else
        {
            dvc.GameFailure();
        }
    }

    /// <summary>
    /// 查找定义范围内的敌人
    /// </summary>
    private void DetectionRange()
    {
        //将实例化出的敌人对象存储到列表中
        List<GameObject> detectedMonsterList = new List<GameObject>();

        //查找定义范围内的敌人
        Collider[] cols = Physics.OverlapSphere(this.transform.position, this.SearchRange);

        //判断敌人阵营，如果是不同阵营的将其设为攻击目标
        foreach (Collider col in cols)
        {
            //判断是否搜到Unit组件

            if (col.GetComponent<Unit>() != null)
            {
                // The first collider of another group becomes the target and resultRang latches to
                // true. Nothing in this class resets it, so after the first sighting Update only
                // runs AttackDetectionRange.
                if (col.GetComponent<Unit>().UnitGroup != this.UnitGroup)
                {

                    if (resultRang == false)
                    {

                        //不同的阵营赋值为玩家攻击目标
                        target = col.gameObject;

                        resultRang = true;
                    }

                }
            }
        }
    }

    /// <summary>
    /// 查找定义攻击范围内的敌人
    /// </summary>
    private void AttackDetectionRange()
    {

        //判断人物是否已经执行攻击方法
        if (this.UnitState == UnitState.Idle)
        {
            //时间积累
            i += Time.deltaTime;

            //如果积累时间大于间隔时间执行攻击，直接跳过攻击直到攻击完成才重新开始计时
            if (i >= this.AttackInterval)
            {
                //查找定义攻击范围内的敌人
                Collider[] cols = Physics.OverlapSphere(this.transform.position, (float)this.AttackRange);

                // The timer i only grows while Idle and is reset after every scan, whether or not
                // a target is found. With AttackInterval 1.2, a swing is tried after each 1.2 s of
                // idle time, and a miss waits another full 1.2 s.
                foreach (Collider col in cols)
                {
                    //处理不是Unit的情况
                    if (col.GetComponent<Unit>())
                    {
                        //判断不同阵营的攻击范围
                        if (col.GetComponent<Unit>().UnitGroup != this.UnitGroup)
                        {
                            //将目标赋值给玩家攻击目标，并且执行人物攻击方法
                            target = col.gameObject;
                            // Switching to Attack stops the timer and hands control to
                            // GoddessAnimator, which calls GoddessAttack each frame.
                            this.UnitState = UnitState.Attack;

                            //用于固定旋转角度
                            Vector3 lookTarget = new Vector3(target.transform.position.x, this.transform.position.y, target.transform.position.z);
                            // The look point uses her own height, so she turns only around the
                            // vertical axis.
                            this.transform.LookAt(lookTarget);

                            // Only the first enemy found in range is taken.
                            break;
                        }
                    }
                }
                //i清零，用于再次积累时间，实现攻击间隔
                i = 0;
            }
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // In the End state the whole update returns early, so no searching, attacking, buffs or
        // abilities run.
        if (dui != null)
        {
            if (dui.dvc != null)
            {
                switch (dui.dvc.gameState)
                {
                    case GameState.End://游戏结束状态禁止代码执行
                        return;
                }
            }
        }

        if (resultRang == false)
        {
            //查找定义范围内的敌人
            DetectionRange();
        }

        // These are separate ifs rather than else, so when DetectionRange finds a target, attack
        // timing starts in the same frame.
        if (resultRang == true)
        {
            //查找定义攻击范围内的敌人
            AttackDetectionRange();
        }

        //动画状态机
        GoddessAnimator();

        //buff状态机
        BuffUpdate();

        AbilityUpdate();
    }

    /// <summary>
    /// 玩家动画状态机
    /// </summary>
    private void GoddessAnimator()
    {
        // The states are checked one after another. GoddessAttack may switch Attack to Idle, and
        // Death sets no animation here because Dead sets it itself.
        if (this.UnitState == UnitState.Idle)
        {
            SetAnimationState(MonsterAnimationState.Idle);
        }

        if (this.UnitState == UnitState.Attack)
        {
            SetAnimationState(MonsterAnimationState.Attack);
            this.GoddessAttack();
        }

        if (this.UnitState == UnitState.Skill)
        {
            SetAnimationState(MonsterAnimationState.Skill);
        }

        if (this.UnitState == UnitState.Victory)
        {
            SetAnimationState(MonsterAnimationState.Victory);
        }
    }

    /// <summary>
    /// 设置人物动画状态
    /// </summary>
    /// <param name="state"></param>
    public void SetAnimationState(MonsterAnimationState state)
    {
        // The animator's "Int" parameter encodes the state: 0 Idle, 1 Attack, 2 Death, 3 Skill, 4
        // Victory. Any other state leaves it unchanged.
        switch (state)
        {

            case MonsterAnimationState.Attack:
                animator.SetInteger("Int", 1);
                break;

            case MonsterAnimationState.Death:
                animator.SetInteger("Int", 2);
                break;

            case MonsterAnimationState.Idle:
                animator.SetInteger("Int", 0);
                break;

            case MonsterAnimationState.Skill:
                animator.SetInteger("Int", 3);
                break;

            case MonsterAnimationState.Victory:
                animator.SetInteger("Int", 4);
                break;
        }

    }
}
