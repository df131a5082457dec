using UnityEngine;

/// <summary>
/// The fighting states. hastarget: the soldier stops, turns to the target it has just seen and,
/// after reactionTime, decides (or chases if it lost sight). deciding: take cover when a free
/// CoverPosition is near and the stats say so, else attack in the open. cover: run to the claimed
/// cover, then attack from it. attack: stand and shoot while the sight rays see the target; from
/// cover, alternate hiding (crouched) and shooting. A shot hits with probability accuracy; a hit on
/// the player empties damage/100 of his health bar and calls PlayerHealth.Died when it runs out.
/// An allied soldier (PlayerSoldier) shoots its enemy target straight from hastarget.
/// </summary>
public class AttackBehavior : MonoBehaviour
{
    public float reactionTime = 0.5f;
    public float fireRate = 0.4f;
    /// <summary>
    /// Health points per hit; the player's bar holds 100.
    /// </summary>
    public float damage = 4f;
    [Range(0, 1)]
    public float accuracy = 0.6f;
    /// <summary>
    /// Seconds without seeing the target before the soldier goes after it.
    /// </summary>
    public float loseSightTime = 2f;

    public float coverSearchRadius = 15f;
    [Range(0, 1)]
    public float coverChance = 0.5f;
    /// <summary>
    /// Below this health a soldier always takes cover when one is free.
    /// </summary>
    public float coverBelowHealth = 50f;
    public float hideTime = 1.5f;
    public float peekTime = 2f;
    /// <summary>
    /// A target this close drives the soldier out of cover.
    /// </summary>
    public float leaveCoverDistance = 3f;

    /// <summary>
    /// False when the cover state starts (AI_State_Cover); raised once a cover has been looked for.
    /// </summary>
    [HideInInspector]
    public bool findCoverPositions;
    public CoverPosition currentCoverPosition;

    private EnemyAI enemyAI;
    private CharacterStats charStats;
    private CommonBehavior common;
    private Animator anim;

    private float reactUntil;
    private float nextShot;
    private float lostSightSince;
    private bool attackInit;
    private bool hiding;
    private float phaseUntil;

    public void Init()
    {
        enemyAI = GetComponent<EnemyAI>();
        charStats = GetComponent<CharacterStats>();
        common = GetComponent<CommonBehavior>();
        anim = GetComponent<Animator>();
    }

    public void HasTargetBehaviour()
    {
        if (common.Halted())
            return;

        if (!common._initCheck)
        {
            reactUntil = Time.time + reactionTime;
            enemyAI.onPatrol = false;
            charStats.alertLevel = 100;
            if (anim)
                anim.SetBool("Alert", true);
            if (enemyAI.ikHandler)
                enemyAI.ikHandler.disableIK = false;
            common._initCheck = true;
        }

        if (TargetLost())
            return;

        common.StandStill();
        Face(enemyAI.target.transform.position);

        if (enemyAI.PlayerSoldier)
        {
            // Allies fight from here; an unseen target is dropped and the soldier follows the
            // player until its sight sphere gives it another.
            if (enemyAI.sightRaycasts())
            {
                ShootOnTimer();
            }
            else
            {
                GiveChase();
            }
            return;
        }

        if (Time.time < reactUntil)
            return;

        if (enemyAI.sightRaycasts())
        {
            enemyAI.ChangeAIBehaviour("AI_State_DecideByStats", 0);
        }
        else
        {
            enemyAI.ChangeAIBehaviour("AI_State_Chase", 0);
        }
    }

    public void DecideAttackBehaviorByStats()
    {
        if (common.Halted())
            return;

        if (TargetLost())
            return;

        common.StandStill();

        bool wantCover = charStats.health < coverBelowHealth || Random.value < coverChance;

        if (!enemyAI.PlayerSoldier && wantCover && FindCover() != null)
        {
            enemyAI.AI_State_Cover();
        }
        else
        {
            StartAttack();
        }
    }

    public void CoverBehavior()
    {
        if (common.Halted())
            return;

        if (!common._initCheck)
        {
            if (anim)
                anim.SetBool("Alert", true);
            common._initCheck = true;
        }

        if (!findCoverPositions)
        {
            findCoverPositions = true;

            CoverPosition cover = FindCover();
            if (cover == null)
            {
                StartAttack();
                return;
            }

            if (currentCoverPosition != null && currentCoverPosition != cover)
                currentCoverPosition.occupied = false;

            cover.occupied = true;
            currentCoverPosition = cover;
        }

        if (currentCoverPosition == null)
        {
            StartAttack();
            return;
        }

        Vector3 coverPos = currentCoverPosition.transform.position;

        if (CommonBehavior.FlatDistance(transform.position, coverPos) > common.arriveDistance)
        {
            common.MoveTo(coverPos, charStats.run ? common.runSpeed : common.walkSpeed);
            return;
        }

        common.StandStill();
        charStats.hasCover = true;
        StartAttack();
    }

    /// <summary>
    /// Attack in the open: stand, face the target and shoot while it is in sight.
    /// </summary>
    public void AttackBehaviour()
    {
        if (common.Halted())
            return;

        if (!attackInit)
        {
            BeginAttack();
            SetCrouch(false);
        }

        if (TargetLost())
            return;

        common.StandStill();
        Face(enemyAI.target.transform.position);

        ShootOrLoseSight();
    }

    /// <summary>
    /// Attack from cover: crouch for hideTime, then stand and shoot for peekTime, and again.
    /// </summary>
    public void AttackFromCover()
    {
        if (common.Halted())
            return;

        if (!attackInit)
        {
            BeginAttack();
            hiding = true;
            phaseUntil = Time.time + hideTime;
            SetCrouch(true);
        }

        if (TargetLost())
        {
            LeaveCover();
            return;
        }

        common.StandStill();
        Face(enemyAI.target.transform.position);

        if (Vector3.Distance(transform.position, enemyAI.target.transform.position) < leaveCoverDistance)
        {
            // Too close for cover: fight in the open.
            LeaveCover();
            attackInit = false;
            return;
        }

        if (Time.time >= phaseUntil)
        {
            hiding = !hiding;
            phaseUntil = Time.time + (hiding ? hideTime : peekTime);
            SetCrouch(hiding);
        }

        if (hiding)
            return;

        if (ShootOrLoseSight())
            LeaveCover();
    }

    void StartAttack()
    {
        attackInit = false;
        enemyAI.AI_State_Attack();
    }

    void BeginAttack()
    {
        attackInit = true;
        lostSightSince = 0;
        nextShot = Time.time + fireRate;
        enemyAI.onPatrol = false;
        if (anim)
        {
            anim.SetBool("Alert", true);
            anim.SetBool("Aim", true);
        }
        if (enemyAI.ikHandler)
            enemyAI.ikHandler.disableIK = false;
    }

    /// <summary>
    /// Shoots while the sight rays see the target, else counts the time out of sight; past
    /// loseSightTime the soldier chases. True when it gave up.
    /// </summary>
    bool ShootOrLoseSight()
    {
        if (enemyAI.sightRaycasts())
        {
            lostSightSince = 0;
            ShootOnTimer();
            return false;
        }

        if (lostSightSince == 0)
            lostSightSince = Time.time;

        if (Time.time - lostSightSince < loseSightTime)
            return false;

        lostSightSince = 0;
        if (anim)
            anim.SetBool("Aim", false);
        enemyAI.ChangeAIBehaviour("AI_State_Chase", 0);
        return true;
    }

    void LeaveCover()
    {
        charStats.hasCover = false;
        SetCrouch(false);
        if (currentCoverPosition != null)
        {
            currentCoverPosition.occupied = false;
            currentCoverPosition = null;
        }
    }

    void SetCrouch(bool crouch)
    {
        charStats.crouch = crouch;
        if (anim)
            anim.SetBool("Crouch", crouch);
    }

    void Face(Vector3 point)
    {
        if (enemyAI.PlayerSoldier)
            enemyAI.LookAtTarget(point);
        else
            enemyAI.LookAtTargetIK(point);
    }

    /// <summary>
    /// True when the target is dead or gone; the soldier then drops it and gives chase.
    /// </summary>
    bool TargetLost()
    {
        if (IsAlive(enemyAI.target))
            return false;

        GiveChase();
        return true;
    }

    void GiveChase()
    {
        enemyAI.target = null;
        enemyAI.ChangeAIBehaviour("AI_State_Chase", 0);
    }

    /// <summary>
    /// The player lives while his health bar is not empty; other characters while their health is
    /// above 0 and they are not dead.
    /// </summary>
    public static bool IsAlive(CharacterStats character)
    {
        if (character == null)
            return false;

        PlayerHealth playerHealth = character.GetComponent<PlayerHealth>();
        if (playerHealth != null && playerHealth.HealthBar != null)
            return playerHealth.HealthBar.fillAmount > 0;

        return character.health > 0 && !character.dead;
    }

    /// <summary>
    /// The nearest free cover within coverSearchRadius that is not closer to the target than
    /// leaveCoverDistance (the one already held counts as free).
    /// </summary>
    CoverPosition FindCover()
    {
        CoverPosition best = null;
        float bestDist = coverSearchRadius;
        CoverPosition[] covers = FindObjectsOfType<CoverPosition>();

        for (int i = 0; i < covers.Length; i++)
        {
            if (covers[i].occupied && covers[i] != currentCoverPosition)
                continue;

            float d = Vector3.Distance(transform.position, covers[i].transform.position);
            if (d > bestDist)
                continue;

            if (enemyAI.target && Vector3.Distance(covers[i].transform.position, enemyAI.target.transform.position) < leaveCoverDistance)
                continue;

            best = covers[i];
            bestDist = d;
        }

        return best;
    }

    void ShootOnTimer()
    {
        if (Time.time < nextShot)
            return;

        nextShot = Time.time + fireRate;
        Fire();
    }

    /// <summary>
    /// One shot at the target, which the sight rays have just seen.
    /// </summary>
    void Fire()
    {
        AI.weaponmanager weapons = enemyAI.Weaponmanager != null ? enemyAI.Weaponmanager : GetComponentInChildren<AI.weaponmanager>();
        if (weapons != null)
        {
            AI.weaponmanager.Weapon weapon = weapons.ReturnCurrentWeapon();
            if (weapon != null)
            {
                if (weapon.muzzleFlash)
                    weapon.muzzleFlash.Play();
                if (weapon.gunSound)
                    weapon.gunSound.Play();
            }
        }

        if (Random.value >= accuracy)
            return;

        Hit(enemyAI.target);
    }

    void Hit(CharacterStats victim)
    {
        PlayerHealth playerHealth = victim.GetComponentInParent<PlayerHealth>();
        if (playerHealth == null && KillAllEnemies_EnemiesInstantiatingMission.Instance != null &&
            victim.gameObject == KillAllEnemies_EnemiesInstantiatingMission.Instance.ifMachineGunner)
        {
            // The machine gunner's health bar sits on the player object, not on the gunner.
            playerHealth = FindObjectOfType<PlayerHealth>();
        }

        if (playerHealth != null && playerHealth.HealthBar != null)
        {
            if (playerHealth.HealthBar.fillAmount <= 0)
                return;

            playerHealth.HealthBar.fillAmount -= damage / 100f;

            if (playerHealth.BloodEffect)
            {
                playerHealth.BloodEffect.SetActive(true);
                playerHealth.DeactiveBloodEffect();
            }
            if (PainDirectionIndicator.Instance)
                PainDirectionIndicator.Instance.PointArrow(gameObject);

            if (playerHealth.HealthBar.fillAmount <= 0)
            {
                playerHealth.HealthBar.fillAmount = 0;
                playerHealth.Died();
            }
            return;
        }

        victim.health -= damage;

        if (victim.health <= 0 && victim.GetComponent<EnemyAI>())
            KillEnemy(victim);
    }

    /// <summary>
    /// An allied soldier's kill, booked the way the player's shots book theirs.
    /// </summary>
    void KillEnemy(CharacterStats victim)
    {
        EnemyAI dead = victim.GetComponent<EnemyAI>();

        if (EnemyCount.Instance != null && EnemyCount.Instance.KillAllEnemies && victim.EnemyNotDied && !dead.AlarmEnemies)
        {
            victim.EnemyNotDied = false;
            EnemyCount.Instance.Counter -= 1;
            if (EnemyCount.Instance.EnemyLeft)
                EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
            if (EnemyCount.Instance.Counter <= 0)
                EnemyCount.Instance.ActiveObjectivePanel();
        }

        MinimapRadar.MinimapItem item = victim.GetComponentInChildren<MinimapRadar.MinimapItem>();
        if (item)
            item.DestroyItem();

        if (dead.enManager != null)
        {
            dead.enManager.overrideUpdateOrder.Remove(dead);
            dead.enManager.toTick.Remove(dead);
            dead.enManager.AllEnemies.Remove(dead);
        }

        DogSigth.trackingTargets.Remove(victim);
        if (enemyAI.sightSphere)
            enemyAI.sightSphere.RemoveFromPlayerSoldier(victim.gameObject);
        enemyAI.target = null;

        victim.KillCharacter();
    }
}
