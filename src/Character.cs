/*
 * The player-controlled hero. Each frame, Update runs buffs, abilities and props, then maps
 * UnitState to an Animator integer. It then reads the joystick for camera-relative movement,
 * drives auto-attack, and hands itself as target to ExplosiveProp colliders nearby. Attack picks
 * enemies in range and rolls damage into fields; PreFrameAttackTargets applies that damage once
 * the attack animation passes halfway, then returns to Idle. Death pauses time and offers an ad
 * revive or a timed resurrection screen. The prop methods keep the static localCharacter's prop
 * list, the shop panel and the equipment panel in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using System.Linq;
using DG.Tweening;
using CnControls;

public class Character : Unit
{
    /// <summary>
    /// Rebuilt from input only on grounded frames; OnControllerColliderHit can also overwrite its
    /// y.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;
    /// <summary>
    /// Used only as a downward y component added to moveDirection on each grounded frame in
    /// ControlMove.
    /// </summary>
    private float jumpSpeed = 50f;
    /// <summary>
    /// Scales moveDirection, but ControlMove normalizes the move vector, so step length comes from
    /// MoveSpeed and Time.deltaTime instead.
    /// </summary>
    private float speed = 2f;
    public bool attackBool = true;
    public float pushPower = 2.0f;
    public GameObject auraRing;
    public GameObject fireStromPrefab;

    [NonSerialized]
    public Animator animator;
    [NonSerialized]
    public AudioSource audioSource;
    private CharacterController controller;
    private DreamVillageUIController dui;
    private DreamVillageController dvc;
    [NonSerialized]
    public NavMeshAgent agent;
    private CameraOrbit came;
    private float fixedY;
    [NonSerialized]
    public List<Unit> targets;
    /// <summary>
    /// Damage figures rolled in Attack and applied later by PreFrameAttackTargets. A multiplier
    /// above 1 marks a critical hit and selects the critical animation for sword and magic.
    /// </summary>
    private int currentAttackHurt;
    private int currentcriticalHurt;
    private float currentCriticalTimes;
    [NonSerialized]
    public bool autoAttackSwitch = false;
    [NonSerialized]
    public bool movingState = false;
    /// <summary>
    /// Counts targets kept by Attack, capped by SuppressionCount.
    /// </summary>
    private int onceAttackTargetCount;
    /// <summary>
    /// Set in Awake, so it exists before any Start runs; every Character that awakes overwrites it.
    /// The prop methods act on this reference, not on this.
    /// </summary>
    public static Character localCharacter = null;

    void Awake()
    {
        localCharacter = this;
    }

    // Use this for initialization
    void Start()
    {
        // The chained GetComponent calls need objects named Panel, Main Camera, UI and Controller
        // to exist in the scene.
        audioSource = GetComponent<AudioSource>();
        agent = gameObject.GetComponent<NavMeshAgent>();
        // Warp puts the agent on the navmesh at the current position before anything steers it.
        agent.Warp(transform.position);
        agent.speed = (float)MoveSpeed;
        GameObject.Find("Panel").GetComponent<ChangeViewPanel>().SetTarget(gameObject.transform);
        came = GameObject.Find("Main Camera").GetComponent<CameraOrbit>();
        animator = GetComponent<Animator>();
        UnitState = UnitState.Idle;
        controller = GetComponent<CharacterController>();
        dui = GameObject.Find("UI").GetComponent<DreamVillageUIController>();
        dvc = GameObject.Find("Controller").GetComponent<DreamVillageController>();

        // The agent starts off, so joystick movement goes through the CharacterController.
        // Resurrection turns it back on only when auto-attack is active.
        agent.enabled = false;

        // Hit feedback: a hit sound, an effect destroyed after one second, and a white floating
        // damage number at size 100, all skipped when dui is null.
        onTakeDamage = (hurt, attacker, isCritical) =>
        {
            if (dui != null)
            {
                AudioUtils.PlayAudio(audioSource, dvc.cuttingAudios[1]);
                var tempEffect = Instantiate(dvc.effectPrefab[2], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
                Destroy(tempEffect, 1);
                InitTextDamage(Color.white, hurt.ToString(), this, 100);
            }
        };
        // The following hooks redraw the matching UI element whenever the base class reports a
        // stat change.
        onExperienceChange = () =>
        {
            if (dui != null)
            {
                ChangeExperienceBar();
            }
        };
        onLifeChange = () =>
        {
            if (dui != null)
            {
                BloodChangeLifeBar();
            }
        };
        onMagicChange = () =>
        {
            if (dui != null)
            {
                BlueChangeLifeBar();
            }
        };
        onLevelChange = () =>
        {
            ChangeLevelText();
        };

        // Initial UI sync. BlueChangeLifeBar and the heroLevel write do not check dui, so the UI
        // object must be found.
        BloodChangeLifeBar();
        BlueChangeLifeBar();
        dui.heroLevel.text = Level.ToString();
        ChangeExperienceBar();
        ChangeLevelText();
        if (dui != null)
        {
            dui.attackAndAbilityPanel.GetComponent<AttackAndAbilityPanel>().LoadAbilitys();
        }
        // Attack, AutoSearchTarget and DetectArea all skip units whose group equals their own.
        UnitGroup = UnitGroup.正义;
        controller.stepOffset = 0.200f;
        controller.slopeLimit = 30;
        // Registers the hero in the shared friends list when that list exists.
        if (DreamVillageController.friends != null)
        {
            DreamVillageController.friends.Add(this);
        }

        // AutoRecovery every 5 s after a 5 s delay, and AutoSearchTarget every second after one
        // second. Invoke finds methods by name, so renaming them stops these calls.
        InvokeRepeating("AutoRecovery", 5, 5);
        InvokeRepeating("AutoSearchTarget", 1, 1);
    }

    public void InitTextDamage(Color colorText, string damageGet, Unit target, int size)
    {
        // The damage text spawns one unit above the target; its TextDamage child receives the
        // string, colour and size.
        var effect = Instantiate(dui.hurtText, target.transform.position + Vector3.up * 1, Quaternion.identity);
        effect.GetComponentInChildren<TextDamage>().SetDamage(damageGet, colorText, size);
    }

    void ChangeLevelText()
    {
        if (dui != null)
        {
            dui.heroLevel.text = Level.ToString();
        }
    }

    void ChangeExperienceBar()
    {
        // EXPERIENCE_STORE is indexed by Level - 1. Example: Level 3, 150 experience, 300 required
        // gives a fill of 0.5. Past the table's end, the bar keeps its last fill.
        if (Level <= GameConsts.EXPERIENCE_STORE.Length)
        {
            int currentLevelReqExp = GameConsts.EXPERIENCE_STORE[Level - 1];
            float xpPercentage = Experience / (float)currentLevelReqExp;
            dui.heroExprienceBar.fillAmount = xpPercentage;
        }
    }
    public void BloodChangeLifeBar()
    {
        if (dui != null)
        {
            // Fraction of the base maximum. Example: 75 of 300 gives a slider value of 0.25 and
            // the text "75/300".
            dui.heroBlood.value = HP / (float)baseData.HP;
            dui.heroBloodText.text = HP + "/" + baseData.HP;
        }
    }
    void BlueChangeLifeBar()
    {
        dui.heroBlue.value = MP / (float)baseData.MP;
        dui.heroBlueText.text = MP + "/" + baseData.MP;
    }

    void Update()
    {
        // HeroState runs before ControlMove, so a state set by input this frame reaches the
        // animator on the next frame.
        BuffUpdate();
        AbilityUpdate();
        PropUpdate();
        HeroState();
        ControlMove();
        AutoAttack();
        GoldCoinPickup();
    }

    void GoldCoinPickup()
    {
        // Only colliders on layer 13 within one unit are tested.
        var overlappedColliders = Physics.OverlapSphere(transform.position, 1, 1 << 13);
        foreach (var col in overlappedColliders)
        {
            if (col.tag == "ExplosiveProp")
            {
                col.GetComponent<ExplosiveProp>().target = gameObject;
            }
        }
    }

    void HeroState()
    {
        // Runs every frame. In Attack state it also watches for the hit point of the animation.
        if (UnitState == UnitState.Attack)
        {
            switch (AttackMode)
            {
                case AttackMode.Arrow:
                    SetAnimationState(HeroAnimationState.Shoot);
                    break;
                case AttackMode.Sword:
                case AttackMode.Magic:
                    // Only sword and magic attacks have a critical animation; arrows always use
                    // Shoot.
                    if (currentCriticalTimes > 1)
                    {
                        SetAnimationState(HeroAnimationState.Critical);
                    }
                    else
                    {
                        SetAnimationState(HeroAnimationState.Attack);
                    }
                    break;
            }

            // Called every frame in Attack state. Damage lands only once, because
            // PreFrameAttackTargets switches to Idle after applying it.
            PreFrameAttackTargets();
        }
        if (UnitState == UnitState.Idle)
        {
            SetAnimationState(HeroAnimationState.Idle);
            // Setting the destination to the current position halts the agent while idle.
            if (agent != null && agent.enabled)
            {
                agent.SetDestination(transform.position);
            }
        }
        if (UnitState == UnitState.Walk)
        {
            SetAnimationState(HeroAnimationState.Walk);
        }
        if (UnitState == UnitState.Death)
        {
            SetAnimationState(HeroAnimationState.Death);
            // Called each frame while dead until the Die1 animation ends.
            Death();
        }
        if (UnitState == UnitState.Skill)
        {
            SetAnimationState(HeroAnimationState.Skill);
        }
    }

    /// <summary>
    /// Writes the Animator integer "Int". Integer Random.Range excludes its upper bound, so Attack
    /// sets 100 or 101.
    /// </summary>
    public void SetAnimationState(HeroAnimationState state)
    {
        switch (state)
        {
            case HeroAnimationState.Walk:
                animator.SetInteger
        ("Int", 2);
                break;
            case HeroAnimationState.Attack:
                animator.SetInteger("Int", UnityEngine.Random.Range(100, 102));
                break;
            case HeroAnimationState.Critical:
                animator.SetInteger("Int", 110);
                break;
            case HeroAnimationState.Shoot:
                animator.SetInteger("Int", 4);
                break;
            case HeroAnimationState.Death:
                animator.SetInteger("Int", 3);
                break;
            case HeroAnimationState.Idle:
                animator.SetInteger("Int", 0);
                break;
            case HeroAnimationState.Skill:
                animator.SetInteger("Int", 10);
                break;
            default:
                break;
        }
    }

    void ControlMove()
    {
        // Stick axes arrive as x and y. Subtracting 180 from the camera yaw and negating the input
        // makes movement camera-relative. Example: yaw 0 and stick up (0,1) give moveDirection
        // (0,0,-2), which the rotation turns into (0,0,2), i.e. forward along +z.
        Vector3 input = new Vector3(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical"));
        float tempDirectionY = came.transform.eulerAngles.y;
        Quaternion tempQuaternion = Quaternion.Euler(0, tempDirectionY - 180, 0);
        
        if (controller.isGrounded) {
            moveDirection = new Vector3(-input.x, 0.0f, -input.y);
            moveDirection *= speed;
        }

        // Movement is applied only while grounded and only in Walk or Idle, so Attack, Skill and
        // Death states ignore the stick. With no input, the normalized vector points straight
        // down, so the hero is only pressed down.
        if (controller.isGrounded) {
            if (UnitState == UnitState.Walk || UnitState == UnitState.Idle)
            {
                moveDirection.y -= jumpSpeed * Time.deltaTime;
                // Normalizing makes the step Time.deltaTime * MoveSpeed regardless of stick
                // deflection. The downward y also takes part of that length; at 60 fps it adds
                // about -0.8 before normalizing.
                controller.Move((tempQuaternion * moveDirection).normalized * Time.deltaTime * (float)MoveSpeed);
                if (input.x != 0 || input.y != 0)
                {
                    // Example: stick right (1,0) with camera yaw 0. GetRotation((-1,0)) returns
                    // 270, and adding -180 gives 90, which faces +x, the same way the move vector
                    // goes.
                    transform.rotation = Quaternion.Euler(GetRotation(-input) + new Vector3(0f, tempDirectionY - 180, 0f));
                }
                if (input.x != 0 || input.y != 0)
                {
                    // The state set here is what HeroState animates next frame.
                    UnitState = UnitState.Walk;
                }
                else
                {
                    UnitState = UnitState.Idle;
                }
            }
        }

        // Any input, even in the air or mid-attack, cancels auto-attack and turns the agent off,
        // so only the CharacterController moves the hero.
        if (input.x != 0 || input.y != 0)
        {
            autoAttackSwitch = false;
            movingState = true;
            agent.enabled = false;
        }
        else
        {      
            movingState = false;
        }
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Touching a unit of another group writes the hero's world y into moveDirection.y. The
        // next grounded frame rebuilds moveDirection and replaces that value.
        if (hit.gameObject.GetComponent<Unit>() != null && hit.gameObject.GetComponent<Unit>().UnitGroup != UnitGroup)
        {
            moveDirection.y = transform.position.y;
        }
    }

    private Vector3 GetRotation(Vector3 temp)
    {
        float rad;
        Vector3 tempV3 = Vector3.zero;
        // rad is the angle between temp and +x in degrees, from 0 to 180. Because acos drops the
        // sign of y, temp.y picks between 90 - rad and 90 + rad. Examples: (0,1) gives 0, (0,-1)
        // gives 180, and (-1,0) gives 270.
        rad = (Mathf.Acos(temp.x / Mathf.Sqrt(temp.x * temp.x + temp.y * temp.y)) * 180 / 3.1415926f);
        // Zero input gives NaN, which fails this check, so the result stays zero.
        if (rad >= 0)
        {
            if (rad <= 90)
            {
                if (temp.y > 0)
                    tempV3 = new Vector3(0f, -rad + 90, 0f);
                else
                    tempV3 = new Vector3(0f, rad + 90, 0f);
            }
            else if (rad > 90)
            {
                if (temp.y > 0)
                    tempV3 = new Vector3(0f, -rad + 90, 0f);
                else
                    tempV3 = new Vector3(0f, rad + 90, 0f);
            }
        }
        // Zero is both the result for no input and the yaw for input straight along +y, so the
        // caller tests the input itself.
        if (tempV3 == Vector3.zero)
        {
            return Vector3.zero;
        }
        return tempV3;
    }

    public void Attack()
    {
        // Each call starts a fresh target list and enters Attack state even if nothing is found.
        onceAttackTargetCount = 0;
        targets = new List<Unit>();
        UnitState = UnitState.Attack;
        if (agent != null && agent.enabled)
        {
            agent.SetDestination(transform.position);
        }
        // No layer mask here, unlike the auto-search, so any collider carrying a Unit counts.
        // Hidden units are skipped as well as dead ones and allies.
        var overlappedColliders = Physics.OverlapSphere(transform.position, (float)AttackRange);
        var tempList = new List<TargetUnitAngle>();

        for (int i = 0; i < overlappedColliders.Length; i++)
        {
            var coll = overlappedColliders[i];
            var u = coll.GetComponent<Unit>();
            if (u != null && u.UnitGroup != UnitGroup && u.UnitState != UnitState.Death && !u.IsHide)
            {
                // The angle is unsigned, so enemies the same angle to the left and right rank
                // equally.
                float tempAngle = Vector3.Angle(coll.transform.position - transform.position,transform.forward);
                TargetUnitAngle tuang = new TargetUnitAngle();
                tuang.Target = u;
                tuang.Angle = tempAngle;
                tempList.Add(tuang);
            }
        }
        // Targets nearest the facing direction come first. Example: SuppressionCount 2 and enemies
        // at 10°, 60° and 120° keep the first two. The cap is tested after adding, so at least one
        // target is kept even when SuppressionCount is 0 or less.
        tempList = tempList.OrderBy(a => a.Angle).ToList();
        foreach (var item in tempList)
        {
            if (item != null)
            {
                targets.Add(item.Target);
                onceAttackTargetCount++;
                if (onceAttackTargetCount >= SuppressionCount)
                {
                    break;
                }
            }
        }
        
        if (targets != null && targets.Count > 0)
        {
            // Damage varies by ±10%, so an AttackForce of 100 gives 90 to 110. The multiplier from
            // CheckForCritial then scales it; with a multiplier of 2, a roll of 100 becomes 200.
            // With a multiplier of 1, both figures are equal.
            currentAttackHurt = (int)(AttackForce * Random.Range(0.9f, 1.1f));
            currentCriticalTimes = CheckForCritial();
            currentcriticalHurt = (int)(currentAttackHurt * currentCriticalTimes);
            var tempTargetVec3 = new Vector3(targets[0].transform.position.x, transform.position.y, targets[0].transform.position.z);
            transform.LookAt(tempTargetVec3);
            // Receives the critical-scaled figure when the attack starts, before
            // PreFrameAttackTargets applies any damage.
            BloodSuck(currentcriticalHurt);
            if (autoAttackSwitch)
            {
                agent.SetDestination(transform.position);
            }
        }
        else
        {
            // Resetting the multiplier to 1 makes HeroState choose the normal animation for a
            // swing at nothing.
            currentCriticalTimes = 1;
        }

        if (targets != null && targets.Count > 0)
        {
            // Unlike the first LookAt, this one uses the target's own height, so the final
            // rotation can pitch toward targets above or below.
            transform.LookAt(targets[0].transform.position);
        }
    }

    void PreFrameAttackTargets()
    {
        // The hit lands once the layer-0 animation is past its midpoint in one of the listed
        // attack states. Before that, the stored damage waits.
        var temp = animator.GetCurrentAnimatorStateInfo(0);
        if (temp.normalizedTime > 0.5f)
        {

            if (temp.IsName("Attack") || temp.IsName("CriticalAttack") || temp.IsName("Attack2") || temp.IsName("Attack3") || temp.IsName("Shoot"))
            {
                if (UnitState == UnitState.Attack)
                {
                    AudioUtils.PlayAudio(audioSource, dvc.cuttingAudios[4]);
                    foreach (var item in targets)
                    {
                        AttackHandle(item, currentcriticalHurt, currentAttackHurt, currentCriticalTimes > 1);
                    }

                    if (targets.Count == 0 && UnitState == UnitState.Attack)
                    {
                        // With no targets, AttackHandle is still called, with a null unit and zero
                        // damage.
                        AttackHandle(null, 0, 0, currentCriticalTimes > 1);
                    }

                    UnitState = UnitState.Idle;
                    // lastAttackTime is recorded when the hit lands, not when Attack began.
                    lastAttackTime = Time.time;
                }
            }
        }
    }

    public void Hurt(Unit item, int criticalHurt, int hurt, bool isCritical)
    {
        // Chooses the figure by the flag and passes false as the third TakeDamage argument in both
        // cases.
        if (isCritical)
        {
            item.TakeDamage(criticalHurt, this, false);
        }
        else
        {
            item.TakeDamage(hurt, this, false);
        }
    }

    public override void Dead(Unit attacker)
    {
        // Stops both movers, forces Death, runs HeroState once right away, then starts the revive
        // flow.
        controller.enabled = false;
        agent.enabled = false;
        UnitState = UnitState.Death;
        HeroState();
        AdvertisingRevives();
    }

    void AdvertisingRevives()
    {
        // Time stops while the revive choice is pending. Each continuation shown (ad success, ad
        // failure, no cached ad) sets it back to 1.
        Time.timeScale = 0;
        if (AdvertisingController.advertisingController.adcCache)
        {
            AdvertisingController.advertisingController.InitPlayAds(TypesAdvertisements.玩家死亡,
            () =>
            {
                Time.timeScale = 1;
                Resurrection();
            },
            () =>
            {
                Currency();
            }
             );  
        }
        else
        {
            Currency();
        }
        
    }

    void Currency()
    {
        // Time must be resumed first: Invoke counts scaled time and would never fire at a time
        // scale of 0.
        Time.timeScale = 1;
        dui.ResurrectionStart();
        dui.shadowMask.gameObject.SetActive(true);
        Invoke("LensPosition", 2f);
        dui.ClosingInterface();
    }

    void LensPosition()
    {
        // Still dead at the two-second mark: orbiting stops and the camera jumps to the goddess
        // point. Resurrection calls this after setting Idle, which takes the branch back to the
        // start point and re-enables orbiting.
        if (UnitState == UnitState.Death)
        {
            Camera.main.GetComponent<CameraOrbit>().enabled = false;
            Camera.main.transform.position = dvc.goddessCameraPoint.transform.position;
            Camera.main.transform.rotation = dvc.goddessCameraPoint.transform.rotation;
        }
        else
        {
            Camera.main.transform.position = dvc.startCameraPoint.transform.position;
            Camera.main.transform.rotation = dvc.startCameraPoint.transform.rotation;
            Camera.main.GetComponent<CameraOrbit>().enabled = true;
        }
    }

    void Death()
    {
        var temp = animator.GetCurrentAnimatorStateInfo(0);
        // Triggers ExecuteDeadProp once layer 0 is in Die1 and its normalized time has reached 1.
        if (temp.normalizedTime >= 1 && temp.IsName("Die1"))
        {
            ExecuteDeadProp();
        }
    }
    //复活
    public void Resurrection()
    {
        controller.enabled = true;
        // The agent is restored only for auto-attack; ordinary play moves through the
        // CharacterController.
        if (autoAttackSwitch)
        {
            agent.enabled = true;
        }
        AudioUtils.PlayAudio(audioSource, dvc.cuttingAudios[6]);
        dui.shadowMask.gameObject.SetActive(false);
        UnitState = UnitState.Idle;
        HP = baseData.HP;
        MP = baseData.MP;
        transform.position = dvc.spawnPointHero.transform.position;
        LensPosition();
    }

    public override void LevelUp()
    {
        // The effect follows the hero when it has a FollowTarget and is destroyed after one
        // second.
        var temp = Instantiate(dvc.effectPrefab[1], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        var ftTemp = temp.GetComponent<FollowTarget>();
        if (ftTemp != null)
        {
            ftTemp.target = gameObject;
        }
        AudioUtils.PlayAudio(audioSource, dvc.cuttingAudios[2]);
        Destroy(temp, 1);
        // Level rises before the stat gain, so AddLevelUpBaseProperty uses the new level.
        Level++;
        AddLevelUpBaseProperty();
        HP = baseData.HP;
        MP = baseData.MP;

        if (dui != null)
        {
            var panel = dui.attackAndAbilityPanel.GetComponent<AttackAndAbilityPanel>();
            // The buttons are shown only if hidden, but showCount rises on every level-up, so
            // several level-ups can pile up behind one display.
            if (!panel.isLevelUpButtonShow)
            {
                panel.ShowLevelUpButtons();
            }
            panel.showCount++;
        }
    }

    void AddLevelUpBaseProperty()
    {
        // Integer division: levels 1 to 9 give 1 per stat, levels 10 to 19 give 2. The hero's main
        // category gets the amount a second time. Example: a Power hero reaching level 12 gains 4
        // power and 2 agile and intelligence.
        AddPower(Level / 10 + 1);
        AddAgile(Level / 10 + 1);
        AddIntelligence(Level / 10 + 1);
        switch (HeroCategory)
        {
            case HeroCategory.Power:
                AddPower(Level / 10 + 1);
                break;
            case HeroCategory.Agile:
                AddAgile(Level / 10 + 1);
                break;
            case HeroCategory.Intelligence:
                AddIntelligence(Level / 10 + 1);
                break;
            default:
                break;
        }
    }

    
    public void AddPropCount(int propID,int add)
    {
        // Changes only the first Drug entry with that ID in localCharacter's list; a negative add
        // decreases it. If nothing matches, nothing changes.
        foreach (var item in localCharacter.UnitProps)
        {
            if (item.Prop != null && item.Prop.PropCategory == PropCategory.Drug && item.Prop.ID == propID)
            {
                item.Count += add;
                return;
            }
        }
    }

    public void RemoveUnitProp(int propID)
    {
        // Removes only the first entry with that ID from this unit's list.
        var item = UnitProps.FirstOrDefault(a => a.Prop.ID == propID);
        if (item != null)
        {
            UnitProps.Remove(item);
        }
    }

    public void showAuraRing(bool show)
    {
        auraRing.SetActive(show);
    }

    public void showFireStromEffect(bool show)
    {
        fireStromPrefab.SetActive(show);
    }

    public void AddProp(int selectionEquipment,ShopPanel sp,int propCount)
    {
        // The stacking check runs before the new prop is built, against the props already held.
        bool isSuper = IsSuperimpose(selectionEquipment, propCount);
        if (localCharacter != null)
        {
            var p = Prop.getSingle(selectionEquipment);
            p.ParentUnit = localCharacter;
            // A Fix prop is consumed on purchase and never stored.
            if (p.PropCategory == PropCategory.Fix)
            {
                p.BuyExecute();
                return;
            }
            if (!isSuper)
            {
                localCharacter.UnitProps.Add(new UnitProp() {
                    Count = propCount,
                    Prop = p 
                });
                // A new entry is mirrored into the shop panel and the outside equipment panel; a
                // stacked purchase only raises the counts in all three places.
                sp.AddProp(selectionEquipment, propCount);
                sp.equipmentContentOutside.GetComponent<PropContractionPanel>().AddProp(p, true, propCount);
            }
            else
            {
                localCharacter.AddPropCount(selectionEquipment, propCount);
                sp.AddPropCount(selectionEquipment, propCount);
                sp.equipmentContentOutside.GetComponent<PropContractionPanel>().AddPropCount(selectionEquipment,propCount);
            }
        }
    }

    public bool IsSuperimpose(int propID,int propCount = 1)
    {
        // Returns true only when a Drug entry with this ID is already held, which tells AddProp to
        // raise its count. Props of other categories always get a new entry.
        bool isSuper = false;
        var units = localCharacter.UnitProps;
        if (units != null)
        {
            var up = units.FirstOrDefault(a => a.Prop != null && a.Prop.ID == propID);
            if (propCount > 1 && up == null)
            {
                isSuper = false;
                return isSuper;
            }
        }
        if (localCharacter != null)
        {
            foreach (var item in localCharacter.UnitProps)
            {
                if (item.Prop != null && item.Prop.PropCategory == PropCategory.Drug && item.Prop.ID == propID)
                {
                    isSuper = true;
                    break;
                }
            }
        }
        return isSuper;
    }
    
    public void RemoveProp(int equipmentIndex, int propCount)
    {
        // equipmentIndex is a slot of the equipment panel, not a position in UnitProps. Example: a
        // slot of 5 potions with 2 removed leaves 3; removing 5 drops the entry.
        var epc = dui.equipmentContentOutside.GetComponent<PropContractionPanel>();
        var sp = dui.shopPanel.GetComponent<ShopPanel>();
        var item = epc.GetGroove(equipmentIndex);
        var pd = GameData.getSingleData<PropData>(item.propID);
        // A Drug prop with more units than are removed only decreases the count. Otherwise the whole entry
        // is removed.
        if (pd.PropCategory == (int)PropCategory.Drug && item.propCount > propCount)
        {
            localCharacter.AddPropCount(item.propID,-propCount);
            sp.AddPropCount(item.propID, -propCount);
            sp.equipmentContentOutside.GetComponent<PropContractionPanel>().AddPropCount(item.propID, -propCount);
            return;
        }           
        localCharacter.RemoveUnitProp(item.propID);
        sp.RemoveProp(item.equipmentIndex);
        sp.equipmentContentOutside.GetComponent<PropContractionPanel>().RemoveProp(item.equipmentIndex);
    }

    void AutoSearchTarget()
    {
        // Runs every second. It acts only with auto-attack on, no current targets and the hero
        // alive.
        if (autoAttackSwitch)
        {
            if (targets == null || targets.Count == 0)
            {
                if (UnitState != UnitState.Death)
                {
                    // Only layers 8, 10, 11 and 14 within SearchRange are searched. Hidden units
                    // are not excluded here, unlike in Attack.
                    var overlappedColliders = Physics.OverlapSphere(transform.position, SearchRange, (1 << 8) | (1 << 10) | (1 << 11) | (1 << 14));
                    var tempList = new List<TargetUnitDistance>();

                    for (int i = 0; i < overlappedColliders.Length; i++)
                    {
                        var coll = overlappedColliders[i];
                        var u = coll.GetComponent<Unit>();
                        if (u != null && u.UnitGroup != UnitGroup && u.UnitState != UnitState.Death)
                        {
                            
                             var tempDistanance = Vector3.Distance(coll.transform.position,transform.position);
                             TargetUnitDistance tuang = new TargetUnitDistance();
                             tuang.Target = u;
                             tuang.Distance = tempDistanance;
                             tempList.Add(tuang);
                        }
                    }

                    // The single nearest enemy becomes the target. If none is found, targets stays
                    // as it was.
                    tempList = tempList.OrderBy(a => a.Distance).ToList();
                    if (tempList != null && tempList.Count > 0)
                    {
                        targets = new List<Unit>();
                        targets.Add(tempList[0].Target);
                    }
                }
            }
        }
    }

    void AutoAttack()
    {
        // Returning while in Attack lets the running swing finish before any new decision.
        if (!autoAttackSwitch || UnitState == UnitState.Death || UnitState == UnitState.Attack)
        {
            return;
        }

        if (targets != null && targets.Count > 0)
        {
            var target = targets[0];
            if (target != null && target.UnitState != UnitState.Death)
            {
                var tempDistance = Vector3.Distance(target.transform.position, transform.position);
                if (tempDistance <= AttackRange)
                {
                    // In range but still on cooldown, the hero just waits.
                    if (CanAttack())
                    {
                        Attack();
                    }
                }
                else
                {
                    if (tempDistance > SearchRange)
                    {
                        // Beyond SearchRange the target is dropped; the next AutoSearchTarget tick
                        // can pick a new one.
                        targets = new List<Unit>();
                        UnitState = UnitState.Idle;
                    }
                    else if (tempDistance > AttackRange)
                    {
                        // Between attack range and search range, the agent chases the target's
                        // current position each frame.
                        agent.SetDestination(targets[0].transform.position);
                        UnitState = UnitState.Walk;
                        SetAnimationState(HeroAnimationState.Walk);
                    }
                }
            }
            else
            {
                // A dead or destroyed target is cleared and a new one searched for at once, not on
                // the next tick.
                targets = new List<Unit>();
                UnitState = UnitState.Idle;
                AutoSearchTarget();
            }
        }
    }
}
/// <summary>
/// Pairs a unit with its angle from the hero's forward so Attack can sort candidates.
/// </summary>
class TargetUnitAngle
{
    public Unit Target { get; set; }
    public float Angle { get; set; }
}

/// <summary>
/// Pairs a unit with its distance so the auto-search and DetectArea can pick the nearest.
/// </summary>
class TargetUnitDistance
{
    public Unit  Target {get;set;}
    public float Distance {get;set;}
}
