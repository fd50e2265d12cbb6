/*
 * Temporary enemy-group unit tied to sourceUnit: it picks a random point within 10 units every 5
 * seconds, walks there and never attacks. Once more than keepTime has passed since Start, it hands
 * its HP back to sourceUnit, reactivates that unit at its own position, leaves the enemys list and
 * destroys itself. If it dies first, sourceUnit is reactivated there and killed by the same
 * attacker.
 */
using System;
using UnityEngine;

public class SummonerRabbit : Summoner
{
    /// <summary>
    /// SEARCH_TIME is the interval of RandomWalk; WALK_RADIUS is the largest step of a random walk.
    /// </summary>
    private const float SEARCH_TIME = 5, WALK_RADIUS = 10;
    /// <summary>
    /// КкЭтЕФГжајЪБМф
    /// </summary>
    [NonSerialized] public float keepTime;
    /// <summary>
    /// и§ЕЅЮЛЕФЪиЩэЃЈдККсГЩЙІЕФЕЅЮЛЃЉ
    /// </summary>
    [NonSerialized] public Unit sourceUnit;
    /// <summary>
    /// Destination chosen by RandomWalk and used by Walk; the unit goes Idle once within 0.5 units
    /// of it.
    /// </summary>
    private Vector3 targetPos;
    /// <summary>
    /// МЧТМПЊЪМЕФЪБМф
    /// </summary>
    private float timeRecord;

    void Start()
    {
        EnemyBloodStrip.gameObject.SetActive(false);
        audioSource = GetComponent<AudioSource>();
        timeRecord = Time.time;
        dui = GameObject.Find("UI").GetComponent<DreamVillageUIController>();
        dvc = GameObject.Find("Controller").GetComponent<DreamVillageController>();
        agent = base.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
        agent.Warp(this.transform.position);
        agent.speed = 2;
        // The Animator comes from the second child, so the prefab needs at least two children.
        animator = transform.GetChild(1).GetComponent<Animator>();
        InvokeRepeating("RandomWalk", 2, SEARCH_TIME);
        // Hits tint discoloration red, play Effect and schedule Discoloration after 0.2 seconds;
        // damage text is red at 200 for critical hits, white at 100 otherwise.
        onTakeDamage = (hurt, attacker, isCritical) =>
        {
            if (dui != null)
            {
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
        };

        onLifeChange = () =>
        {
            EnemyBloodStrip.gameObject.SetActive(true);
            EnemyBloodStrip.value = (float)HP / (float)baseData.HP;
        };
        // Group is forced to 邪恶, matching the enemys list that expiry and death clean up.
        UnitGroup = UnitGroup.邪恶;
    }
    /// <summary>
    /// ЫцЛњзпЖЏ
    /// </summary>
    void RandomWalk()
    {
        if (UnitState != UnitState.Death)
        {
            // For example, a circle sample of (0.3, -0.5) becomes an offset of 3 along x and -5
            // along z.
            Vector2 vector = UnityEngine.Random.insideUnitCircle * WALK_RADIUS;
            targetPos = this.transform.position + new Vector3(vector.x, 0, vector.y);
            UnitState = UnitState.Walk;
        }
    }
    void Update()
    {
        BuffUpdate();
        EnemyState();
        EnemyBloodStrip.transform.parent.transform.LookAt(Camera.main.transform);
        if (UnitState != UnitState.Death)
        {
            if (Vector3.Distance(this.transform.position, targetPos) < 0.5f)
            {
                UnitState = UnitState.Idle;
            }
            // Expiry runs only while alive and uses this class's keepTime and timeRecord.
            if (Time.time - timeRecord > keepTime)        //ЕЅЮЛЛЙдкДцЛюЕФЪБМф       
            {
                if (sourceUnit != null)
                {
                    // Damage taken here carries over to sourceUnit's HP.
                    sourceUnit.HP = HP;
                    sourceUnit.gameObject.SetActive(true);
                    sourceUnit.transform.position = transform.position;
                    sourceUnit.IsHide = false;                           //ЬиЪтЙжЮяЕФШЋВПЖЈЮЛЕШЕШШЋВПЯШзіаЉецЕФRichAIЬиЪтЙжЮяЕФТпМ­
                }
                if (DreamVillageController.enemys != null)
                {
                    DreamVillageController.enemys.Remove(this);
                }

                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Empty, so the unit never attacks.
    /// </summary>
    public override void PreFrameAttackTarget()
    {

    }

    public override void Walk()
    {
        agent.SetDestination(targetPos);
        SetAnimationState(MonsterAnimationState.Walk);
    }

    public override void Dead(Unit attacker)
    {
        if (EnemyBloodStrip.gameObject.activeSelf)
        {
            EnemyBloodStrip.gameObject.SetActive(false);
        }
        GetComponent<CharacterController>().enabled = false;
        UnitState = UnitState.Death;
        SetAnimationState(MonsterAnimationState.Death);
        if (sourceUnit != null)                         //НЋЦфИДЛюЮЊдЕРДЕФЕЅЮЛ              
        {
            sourceUnit.transform.position = transform.position;
            sourceUnit.gameObject.SetActive(true);
            sourceUnit.Dead(attacker);
        }
        if (DreamVillageController.enemys != null)
        {
            DreamVillageController.enemys.Remove(this);
        }

        // Destroyed at once, so the death animation set above has no time to play.
        Destroy(gameObject);
    }


}
