/*
 * Runs a wild enemy tied to a spawn point. It starts Idle, and each Update ticks buffs and the
 * inherited state machine but not abilities. If it strays more than 10 units from its point while
 * it has a target, it drops the target and walks home; without a target it walks back and goes
 * Idle within 0.5 units. Every 5 s with no target its HP is reset to the base value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

/// <summary>
/// 野外敌人
/// </summary>
public class WildEnemy : Enemy
{
    [System.NonSerialized]
    public GameObject spawnPoint;

    /// <summary>
    /// Leash radius around spawnPoint.
    /// </summary>
    private const float ACTIVITY_RANGE = 10f;

    private void Start()
    {
        var canvas = EnemyBloodStrip.transform.parent.GetComponent<Canvas>();
        canvas.worldCamera = Camera.main;
        EnemyBloodStrip.value = 1f;
        EnemyBloodStrip.transform.GetChild(0).GetComponent<Image>().color = Color.red;
        EnemyBloodStrip.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = Color.green;
        EnemyBloodStrip.gameObject.SetActive(false);

        audioSource = GetComponent<AudioSource>();

        dui = GameObject.Find("UI").GetComponent<DreamVillageUIController>();

        dvc = GameObject.Find("Controller").GetComponent<DreamVillageController>();

        agent = gameObject.GetComponent<NavMeshAgent>();
        agent.Warp(transform.position);
        agent.speed = (float)MoveSpeed;
        animator = transform.GetChild(1).GetComponent<Animator>();
        UnitState = UnitState.Idle;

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

            // Unlike Enemy, the health bar is shown on the first hit rather than on a life change.
            EnemyBloodStrip.gameObject.SetActive(true);
        };

        onLifeChange = () =>
        {
            EnemyBloodStrip.value = (float)HP / (float)baseData.HP;
        };

        // First call after 5 s, then every 5 s.
        InvokeRepeating("RecoveHP", 5, 5);
    }

    //没有目标时每5秒回满血
    private void RecoveHP()
    {
        if (target == null)
        {
            HP = baseData.HP;
        }
    }

    void Update()
    {
        BuffUpdate();
        EnemyState();
        EnemyBloodStrip.transform.parent.transform.LookAt(Camera.main.transform);
        //检测怪物位置 不能离出生点太远
        if (UnitState != UnitState.Death)
        {
            // spawnPoint must already be set; WildEnemyPoint assigns it right after spawning.
            var length = Vector3.Distance(transform.position, spawnPoint.transform.position);
            if (target != null)
            {
                if (length > ACTIVITY_RANGE)
                {
                    target = null;
                    // SearchRange stays zero on the way home and is restored from baseData only
                    // once the enemy is back within 0.5 units.
                    SearchRange = 0;
                    UnitState = UnitState.Walk;
                    agent.SetDestination(spawnPoint.transform.position);
                    SetAnimationState(MonsterAnimationState.Walk);
                }
            }
            else
            {
                if (length < 0.5f)
                {
                    UnitState = UnitState.Idle;
                    SearchRange = baseData.SearchRange;
                    // The Lerp factor is Time.time * 0.01, so it grows with play time: 50 s in,
                    // the rotation moves halfway each frame, and from 100 s on it snaps.
                    transform.rotation = Quaternion.Lerp(transform.rotation, spawnPoint.transform.rotation, Time.time * 0.01f);
                }
                else
                {
                    UnitState = UnitState.Walk;
                    agent.SetDestination(spawnPoint.transform.position);
                    SetAnimationState(MonsterAnimationState.Walk);
                }
            }
        }
    }
}
