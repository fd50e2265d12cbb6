/*
 * Runs a summoned unit's life: Start wires hit and health callbacks, loads abilities, starts auto
 * recovery every five seconds and calls Dead at once if HP is zero. Each frame, a non-permanent
 * summon past keepTime is removed from the friends or enemys list and destroyed. Otherwise buffs,
 * abilities and state update, and a summon with no target follows parentObject. Dead halts
 * movement and starts the death animation, and Death fades and destroys non-permanent summons once
 * that clip ends.
 */
using System;
using UnityEngine;

public class Summoner : Enemy
{
    /// <summary>
    /// At 2 units or less from parentObject, a targetless summon idles instead of walking.
    /// </summary>
    public const float FLOOW_RANGE = 2;
    /// <summary>
    /// ИИЕЅЮЛ
    /// </summary>
    [NonSerialized]public Unit parentObject;
    /// <summary>
    /// ЬиЪтЙжЮяРраЭ
    /// </summary>
    public SpecialMonsterCategory specialMonsterCategory;
    /// <summary>
    /// КеЯЇЕШМЖ
    /// </summary>
    public int Grade;
    /// <summary>
    /// и§ЕЅЮЛИДЛюДЮЪ§
    /// </summary>
    public int resurrectionCount;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        dui = GameObject.Find("UI").GetComponent<DreamVillageUIController>();
        dvc = GameObject.Find("Controller").GetComponent<DreamVillageController>();
        agent = base.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
        agent.Warp(this.transform.position);
        agent.speed = (float)MoveSpeed;
        animator = transform.GetComponentInChildren<Animator>();
        // Start time for the keepTime expiry checked in Update.
        timeStart = Time.time;
        EnemyBloodStrip.gameObject.SetActive(false);
        cc = GetComponent<CharacterController>();
        // Hits play a sound and an effect destroyed after one second, and show damage text: red at
        // 200 for critical hits, white at 100 otherwise. The health bar is shown even when dui is
        // null.
        onTakeDamage = (hurt, attacker, isCritical) =>
        {
            if (dui != null)
            {
                AudioUtils.PlayAudio(audioSource, dvc.cuttingAudios[1]);
                GameObject.Destroy(GameObject.Instantiate(dvc.effectPrefab[2], transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity), 1);
                if (isCritical)
                {
                    InitTextDamage(Color.red, hurt.ToString(), this, 200);
                }
                else
                {
                    InitTextDamage(Color.white, hurt.ToString(), this, 100);
                }
            }
            EnemyBloodStrip.gameObject.SetActive(true);
        };
        onLifeChange = () =>
        {
            // For example, 30 HP of a base 120 gives a bar value of 0.25.
            EnemyBloodStrip.value = (float)HP / (float)baseData.HP;
        };
        LoadAbilitys();
        InvokeRepeating("AutoRecovery", 5, 5);
        // Checked last so a summon spawned with zero HP dies with its callbacks already set.
        if (HP == 0)
        {
            Dead(null);
        }
    }
    public override void Dead(Unit attacker)
    {
        if (EnemyBloodStrip.gameObject.activeSelf)
        {
            EnemyBloodStrip.gameObject.SetActive(false);
        }
        UnitState = UnitState.Death;
        SetAnimationState(MonsterAnimationState.Death);
        // Stops the agent on the spot before disabling it and the CharacterController.
        agent.SetDestination(transform.position);
        agent.enabled = false;
        cc.enabled = false;
        target = null;
    }
    public override void Death()
    {
        // Permanent summons are never faded or destroyed here, and they also skip the
        // timed expiry in Update.
        if (baseData.MonsterCategory != (int)MonsterCategory.Permanent)
        {
            AnimatorStateInfo animatorInfo = animator.GetCurrentAnimatorStateInfo(0);
            // Waits until the Death clip has played through before fading, leaving its group list
            // and destroying after one second.
            if (animatorInfo.normalizedTime >= 1 && animatorInfo.IsName("Death"))
            {
                DeadTransperentSetup();
                DeadTransperentAlpha();
                (UnitGroup == UnitGroup.正义 ? DreamVillageController.friends : DreamVillageController.enemys).Remove(this);
                GameObject.Destroy(this.gameObject, 1);
            }
        }
    }

    void Update()
    {
        if (baseData.MonsterCategory != (int)MonsterCategory.Permanent)
        {
            // Expiry skips Dead and the death animation and destroys the object at once.
            if (Time.time - timeStart > keepTime)
            {
                if (UnitGroup == UnitGroup.正义)
                {
                    if (DreamVillageController.friends != null)
                    {
                        DreamVillageController.friends.Remove(this);
                    }
                }
                else
                {
                    if (DreamVillageController.enemys != null)
                    {
                        DreamVillageController.enemys.Remove(this);
                    }
                }
                Destroy(transform.gameObject);
                return;
            }
        }
        BuffUpdate();
        AbilityUpdate();
        EnemyState();
        EnemyBloodStrip.transform.parent.transform.LookAt(Camera.main.transform);
        //ЯЇЛРЙжЮлг2УзМфЗћЧвУЛгабЁжаФПБъ гадиЦї ВЂЧввЊЛюзХ КѓЭЃЯТРД
        if (target == null && parentObject != null && UnitState != UnitState.Death)
        {
            if (Vector3.Distance(transform.position, parentObject.transform.position) <= FLOOW_RANGE)
            {
                UnitState = UnitState.Idle;
                agent.SetDestination(transform.position);
            }
            else
            {
                UnitState = UnitState.Walk;
                SetAnimationState(MonsterAnimationState.Walk);
                agent.SetDestination(parentObject.transform.position);
            }
        }
    }
}
