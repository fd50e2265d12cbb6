/*
 * Runs a hostile unit. Start looks up the scene controllers, the nav agent and the animator, sets
 * up the health bar and installs the damage and life callbacks. Each Update ticks abilities and
 * buffs, then runs the EnemyState dispatcher, which calls the attack, walk or death routine or
 * sets an animation for the current UnitState. An attack deals damage at most once per Attack
 * clip, in its second half, and returns to Idle when the clip ends. Dead drops loot, grants
 * experience, removes the enemy from the shared enemys list and switches to Death, after which
 * Death() fades and destroys the body once the death clip has finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using DG.Tweening;

/// <summary>
/// 敌人单位
/// </summary>
public class Enemy : Unit
{
    /// <summary>
    /// Chase and attack target; Walk and PreFrameAttackTarget do nothing while it is null, and Dead
    /// clears it.
    /// </summary>
    [System.NonSerialized]
    public GameObject target;

    /// <summary>
    /// SpawnPoint.Spawner sets this to the object tagged "Goddess" for Normal monsters, and also
    /// for BryPig in the overload without a rotation.
    /// </summary>
    [System.NonSerialized]
    public GameObject originalTarget;

    [System.NonSerialized]
    public Animator animator;

    [System.NonSerialized]
    public NavMeshAgent agent;

    [System.NonSerialized]
    public CharacterController cc;

    [System.NonSerialized]
    public DreamVillageUIController dui;

    [System.NonSerialized]
    public DreamVillageController dvc;

    // 变色
    public GameObject discoloration;

    [System.NonSerialized]
    public AudioSource audioSource;

    // 血条
    public Slider EnemyBloodStrip;

    /// <summary>
    /// Lifetime in seconds for Timed monsters, measured from timeStart in Update.
    /// </summary>
    [System.NonSerialized]
    public float keepTime;

    /// <summary>
    /// Alpha written by DeadTransperentAlpha, lowered by Time.deltaTime * speedFade per call, so at
    /// speedFade 1 it falls from 1 to 0 over about one second of calls.
    /// </summary>
    private float fadeValue = 1.0f;//死亡后逐渐消失
    private float speedFade = 1f;

    /// <summary>
    /// Spawn time recorded in Start, the base for the keepTime check.
    /// </summary>
    public float timeStart;
    [System.NonSerialized]
    public bool IsSearch = true;

    public bool isBoss;//是否是boss

    void Start()
    {
        //记录出生时间
        timeStart = Time.time;
        // The bar's parent Canvas is given the main camera, the bar starts full with a red
        // background (child 0) and green fill (child 1, then its child 0), and stays hidden until
        // onLifeChange first fires.
        var canvas = EnemyBloodStrip.transform.parent.GetComponent<Canvas>();
        canvas.worldCamera = Camera.main;
        EnemyBloodStrip.value = 1f;
        EnemyBloodStrip.transform.GetChild(0).GetComponent<Image>().color = Color.red;
        EnemyBloodStrip.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = Color.green;
        EnemyBloodStrip.gameObject.SetActive(false);

        audioSource = GetComponent<AudioSource>();

        // Lookups by name: the scene needs objects named "UI" and "Controller" carrying these
        // components, otherwise GetComponent is called on null and throws.
        dui = GameObject.Find("UI").GetComponent<DreamVillageUIController>();

        dvc = GameObject.Find("Controller").GetComponent<DreamVillageController>();

        agent = gameObject.GetComponent<NavMeshAgent>();
        // Warp places the agent exactly at the instantiated position so pathing starts from where
        // the prefab appeared.
        agent.Warp(transform.position);
        agent.speed = (float)MoveSpeed;
        cc = GetComponent<CharacterController>();
        // The Animator is expected on the second child of the prefab, so the hierarchy order
        // matters.
        animator = transform.GetChild(1).GetComponent<Animator>();
        // New enemies start in Walk, so the first Update already heads toward target if one is
        // set.
        UnitState = UnitState.Walk;
        UnitGroup = UnitGroup.邪恶;

        // On a hit the body turns red, the hit effect plays and Discoloration restores white 0.2 s
        // later; criticals show red text at size 200, normal hits white at 100. Nothing happens
        // when dui is null.
        onTakeDamage = (int hurt, Unit attacker, bool isCritical) =>
        {
            if (dui != null)
            {
                //变红  
                discoloration.GetComponent<Renderer>().material.color = Color.red; 
                Effect();
                Invoke("Discoloration", 0.2f);
                if (isCritical)
                {
                    InitTextDamage(Color.red, hurt.ToString(), this, 200);
                }
                else
                {
                    InitTextDamage(Color.white, hurt.ToString(), this, 100);
                }
            }
            else
            {
                return;
            }
        };

        // Shows the bar and sets its fill to the HP fraction, e.g. HP 30 of a base 120 gives 0.25.
        onLifeChange = () =>
        {
            EnemyBloodStrip.gameObject.SetActive(true);
            EnemyBloodStrip.value = (float)HP / (float)baseData.HP;
        };

        // Magic damage only pops blue text, with no tint or hit effect.
        onTakeMaGicDamage = (int hurt, Unit attacer) =>
        {
            InitTextDamage(Color.blue, hurt.ToString(), this, 100);
        };

        LoadAbilitys();
    }

    private void BindLifeBar()
    {

    }

    public void Effect()
    {
        AudioUtils.PlayAudio(audioSource, dvc.cuttingAudios[1]);
        // The hit effect is spawned at blankPoint and destroyed after one second.
        var go = Instantiate(dvc.effectPrefab[0], blankPoint.transform.position, Quaternion.identity);
        Destroy(go, 1f);
    }

    public void Discoloration()
    {
        discoloration.GetComponent<Renderer>().material.color = Color.white;
    }

    /// <summary>
    /// 弹出文本
    /// </summary>
    /// <param name="colorText">颜色</param>
    /// <param name="target">受击目标</param>
    /// <param name="size">大小</param>
    public void InitTextDamage(Color colorText, string damageGet, Unit target, int size)
    {
        // The damage text prefab is spawned at this enemy's blankPoint and given its text, colour
        // and size.
        var damage = Instantiate(dui.hurtText, blankPoint.transform.position, Quaternion.identity);
        damage.GetComponentInChildren<TextDamage>().SetDamage(damageGet, colorText, size);
    }

    void Update()
    {
        // Abilities and buffs tick before the state machine, and the bar is turned to face the
        // camera afterwards.
        AbilityUpdate();
        BuffUpdate();
        EnemyState();
        EnemyBloodStrip.transform.parent.transform.LookAt(Camera.main.transform);
        // Timed monsters expire on their own, e.g. keepTime 20 and timeStart 100 remove the enemy
        // once Time.time passes 120; it leaves the enemys list first so the list keeps no
        // destroyed entry.
        if (baseData.MonsterCategory == (int)MonsterCategory.Timed && Time.time - timeStart > keepTime)
        {
            if (DreamVillageController.enemys != null)
            {
                DreamVillageController.enemys.Remove(this);
            }
            UnityEngine.Object.Destroy(this.transform.gameObject);
            return;
        }
    }

    /// <summary>
    /// 敌人状态机
    /// </summary>
    public void EnemyState()
    {
        // These are separate ifs, not else-ifs, so a branch that changes UnitState lets a later
        // check run in the same frame; when an attack finishes and sets Idle, the Idle animation
        // is set that same frame.
        if (UnitState == UnitState.Attack)
        {
            PreFrameAttackTarget();
        }

        if (UnitState == UnitState.Walk)
        {
            Walk();
        }

        if (UnitState == UnitState.Death)
        {
            Death();
        }

        if (UnitState == UnitState.Idle)
        {
            SetAnimationState(MonsterAnimationState.Idle);
        }

        if (UnitState == UnitState.Skill)
        {
            SetAnimationState(MonsterAnimationState.Skill);
        }
    }
    /// <summary>
    /// 直接进入攻击状态 攻击玩家
    /// </summary>
    public void AttackTarget()
    {
        // Ignored while dead or casting a skill; setting the destination to the current position
        // halts the agent in place, and lastAttackTime records when the attack began.
        if (UnitState != UnitState.Death && UnitState != UnitState.Skill)
        {
            UnitState = UnitState.Attack;
            SetAnimationState(MonsterAnimationState.Attack);
            agent.SetDestination(transform.position);
            lastAttackTime = Time.time;
        }
    }

    public virtual void PreFrameAttackTarget()
    {
        //进入攻击状态
        if (target && UnitState != UnitState.Death && UnitState != UnitState.Skill)
        {
            transform.LookAt(target.transform.position);
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
            // Damage lands in the second half of the "Attack" state on layer 0 (normalizedTime
            // between 0.5 and 1), and isDidDamage limits it to once per swing.
            if (info.normalizedTime < 1f && info.normalizedTime > 0.5f && (info.IsName("Attack")))
            {
                if (!isDidDamage)
                {
                    //触发伤害
                    int hurt = (int)(AttackForce * UnityEngine.Random.Range(0.9f, 1.1f));
                    float criticalTimes = CheckForCritial();
                    int criticalHurt = (int)(hurt * criticalTimes);
                    // The target object must carry a Unit component for the damage to be applied.
                    Unit targetUnit = target.GetComponent<Unit>();
                    AttackHandle(targetUnit, criticalHurt, hurt, criticalTimes > 1);
                    isDidDamage = true;
                }
            }
            // When the clip ends the enemy idles and the flag resets, so the next swing can deal
            // damage again.
            if (info.normalizedTime >= 1f && info.IsName("Attack"))
            {
                UnitState = UnitState.Idle;
                isDidDamage = false;
            }
        }
    }

    /// <summary>
    ///  Walk 阶段向目标移动
    /// </summary>
    public virtual void Walk()
    {
        if (target && UnitState != UnitState.Skill && UnitState != UnitState.Death && agent != null)
        {
            // The destination is refreshed every frame so the path follows a moving target.
            agent.SetDestination(target.transform.position);
            SetAnimationState(MonsterAnimationState.Walk);
        }
    }

    /// <summary>
    /// On death the bar is hidden, loot is rolled and the death animation starts. Movement
    /// components are switched off and the enemy leaves the enemys list. The killer gets
    /// SupplyExperience, and the local character gets it too if it is not the killer and is within
    /// 10 units, e.g. an ally kill 8 units away rewards both.
    /// </summary>
    public override void Dead(Unit attacker)
    {
        if (EnemyBloodStrip.gameObject.activeSelf)
        {
            EnemyBloodStrip.gameObject.SetActive(false);
        }
        //怪物掉落
        if (gameObject != null)
        {
            DropEquipment(baseData.SupplyThings);
        }

        UnitState = UnitState.Death;
        SetAnimationState(MonsterAnimationState.Death);

        // The controller and the agent are disabled together, so the corpse stops moving and
        // colliding; this happens only when both exist.
        if (GetComponent<CharacterController>() != null && agent != null)
        {
            GetComponent<CharacterController>().enabled = false;
            agent.enabled = false;
        }

        if (DreamVillageController.enemys != null)
        {
            DreamVillageController.enemys.Remove(this);
        }

        if (attacker != null)
        {
            attacker.AddExperience(SupplyExperience);

            if (attacker != Character.localCharacter && Vector3.Distance(transform.position, Character.localCharacter.transform.position) <= 10f)
            {
                Character.localCharacter.AddExperience(SupplyExperience);
            }
        }

        target = null;
        removeAllBuff();
    }

    public virtual void Death()
    {
        // Called every frame in the Death state. Nothing happens until the "Death" clip has
        // finished; from then on each frame switches the shader, lowers the alpha again and
        // schedules a Destroy one second later.
        var info = animator.GetCurrentAnimatorStateInfo(0);
        if (info.normalizedTime >= 1f && info.IsName("Death"))
        {
            DeadTransperentSetup();
            DeadTransperentAlpha();
            UnityEngine.Object.Destroy(this.gameObject, 1f);
        }
    }

    /// <summary>
    /// 怪物掉落
    /// </summary>
    /// <param name="things"></param>
    private void DropEquipment(List<SupplyThing> things)
    {
        // A null or empty drop list produces no drops.
        if (things == null || things.Count <= 0)
        {
            return;
        }

        foreach (SupplyThing things_C in things)
        {
            var possible = things_C.Probability;
            var num = things_C.Count;
            int equipmentID = things_C.ID;
            // The roll is an integer from 1 to 1000 (the upper bound of the int Range is
            // exclusive), and an item drops when Probability * 1000 reaches the roll, so a
            // Probability of 1 or more always drops and 0 never does.
            var randomProbability = UnityEngine.Random.Range(1, 1001);
            // Each drop is scattered within one unit on the XZ plane and raised 0.5 above the
            // enemy.
            var getPosition = UnityEngine.Random.insideUnitCircle * 1f;
            if (possible * 1000 >= randomProbability)
            {
                switch ((SupplyThingCagegory)things_C.SupplyThingCagegory)
                {
                    case SupplyThingCagegory.Gold:
                        // Gold uses the shared drop prefab with the first material in pictureSet
                        // and stores the amount. Counts 361 to 999 draw it at double size, counts
                        // above 1000 at triple, and exactly 1000 or 360 and below stay at normal
                        // size; e.g. 500 gives double.
                        var cagegoryGold = Instantiate(dvc.dropEquipmentPrefab, transform.position + new Vector3(getPosition.x, 0.5f, getPosition.y), Quaternion.identity);
                        cagegoryGold.transform.GetChild(0).GetChild(0).GetComponent<Renderer>().material = dvc.pictureSet[0];
                        cagegoryGold.GetComponent<ExplosiveProp>().numberEquipment = num;
                        if (num > 360 && num < 1000)
                        {
                            cagegoryGold.transform.GetChild(0).transform.localScale = new Vector3(2, 2, 2);
                        }
                        if (num > 1000)
                        {
                            cagegoryGold.transform.GetChild(0).transform.localScale = new Vector3(3, 3, 3);
                        }
                        cagegoryGold.GetComponent<ExplosiveProp>().supplyThingCagegory = SupplyThingCagegory.Gold;
                        break;
                    case SupplyThingCagegory.Wood:
                        // Wood works like gold with other thresholds: 121 to 399 doubles and above
                        // 400 triples, while exactly 400 keeps normal size.
                        var cagegoryWood = Instantiate(dvc.dropEquipmentPrefab, transform.position + new Vector3(getPosition.x, 0.5f, getPosition.y), Quaternion.identity);
                        cagegoryWood.transform.GetChild(0).GetChild(0).GetComponent<Renderer>().material = dvc.pictureSet[1];
                        cagegoryWood.GetComponent<ExplosiveProp>().numberEquipment = num;
                        if (num > 120 && num < 400)
                        {
                            cagegoryWood.transform.GetChild(0).transform.localScale = new Vector3(2, 2, 2);
                        }
                        if (num > 400)
                        {
                            cagegoryWood.transform.GetChild(0).transform.localScale = new Vector3(3, 3, 3);
                        }
                        cagegoryWood.GetComponent<ExplosiveProp>().supplyThingCagegory = SupplyThingCagegory.Wood;
                        break;
                    case SupplyThingCagegory.Equipment:
                        // Equipment drops only with a nonzero ID, as a treasure box carrying the
                        // ID and count; other categories fall to the default case and drop
                        // nothing.
                        if (equipmentID != 0)
                        {
                            var obj = Instantiate(dvc.treasureBoxPreset, transform.position + new Vector3(getPosition.x, 0.5f, getPosition.y), Quaternion.identity);
                            TreasurePreset treasurePreset = obj.GetComponent<TreasurePreset>();
                            treasurePreset.equipmentID = equipmentID;
                            treasurePreset.equipmentNumber = num;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Switches the body to the "Transparent/Diffuse" shader so the alpha set by
    /// DeadTransperentAlpha has a visible effect.
    /// </summary>
    public void DeadTransperentSetup()
    {
        Shader transparentShader;
        transparentShader = Shader.Find("Transparent/Diffuse");
        if(discoloration != null)
        {
            Renderer bodyRenderer = discoloration.GetComponent<Renderer>();
            if (bodyRenderer != null)
            {
                bodyRenderer.material.shader = transparentShader;
            }
        }
        
    }

    public void DeadTransperentAlpha()
    {
        if (discoloration != null)
        {
            // Keeps the current RGB and replaces only the alpha with fadeValue.
            Color myColor = new Color(discoloration.GetComponent<Renderer>().material.color.r, discoloration.GetComponent<Renderer>().material.color.g, discoloration.GetComponent<Renderer>().material.color.b, fadeValue);
            discoloration.gameObject.GetComponent<Renderer>().material.color = myColor;
            fadeValue -= Time.deltaTime * speedFade;
        }
    }

    /// <summary>
    /// Maps each state to the animator integer "Int": Idle 0, Attack 1, Death 2, Walk 3, Skill 4.
    /// Calls are ignored while animator is null.
    /// </summary>
    public void SetAnimationState(MonsterAnimationState state)
    {
        if (animator != null)
        {
            switch (state)
            {
                case MonsterAnimationState.Idle:
                    animator.SetInteger("Int", 0);
                    break;
                case MonsterAnimationState.Attack:
                    animator.SetInteger("Int", 1);
                    break;
                case MonsterAnimationState.Death:
                    animator.SetInteger("Int", 2);
                    break;
                case MonsterAnimationState.Walk:
                    animator.SetInteger("Int", 3);
                    break;
                case MonsterAnimationState.Skill:
                    animator.SetInteger("Int", 4);
                    break;
                default:
                    break;
            }
        }
    }
}
