/*
 * Drives a fired rocket: it faces the point 100 units ahead of the screen centre, is pushed along
 * the camera's forward direction and is removed after eight seconds. Hits are sorted by the other
 * object's tag and layer in OnCollisionEnter and OnTriggerEnter. Flak88-tagged guns and layer 17
 * tank parts are destroyed outright and counted off the shared enemy counters, and layer 18 models
 * are broken. Hits on objects not tagged Tank and off layers 11 and 0 go through KillAtRange,
 * which kills nearby layer 15 characters and alerts the rest. OnlyOnce and OnlyOnceSound stop one
 * rocket from repeating the Flak88 kill or the blast sound.
 */
using MinimapRadar;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class RocketLauncher : MonoBehaviour
{
    /// <summary>
    /// Cleared after the first blast sound so later contacts stay silent; BoolTrue sets it back and
    /// is queued one second after KillAtRange.
    /// </summary>
    private bool OnlyOnceSound = true;
    /// <summary>
    /// Guards the Flak88 branch: Destroy on the rocket only takes effect at the end of the frame,
    /// so a second contact in the same frame would otherwise count and destroy the gun again.
    /// </summary>
    private bool OnlyOnce = true;
    /// <summary>
    /// Played through this rocket's own AudioSource when the trigger hits a layer 17 or layer 18
    /// object.
    /// </summary>
    public AudioClip TankExplosion;

    private void Start()
    {
        // ViewportToWorldPoint at (0.5, 0.5, 100) is the world point 100 units in front of the
        // main camera at screen centre, so the rocket faces the crosshair.
        transform.LookAt(Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 100)));
        // Lifetime cap: a rocket that never hits anything is removed after 8 seconds.
        Destroy(this.gameObject, 8f);
        // One force call with the default ForceMode.Force, along the camera's facing rather than
        // the rocket's own, so the launch direction follows the view.
        GetComponent<Rigidbody>().AddForce(Camera.main.transform.forward * 2500);
    }
    private void Update()
    {
        // Re-aims every frame; only the rotation changes, and the Rigidbody's velocity stays as
        // the launch left it.
        transform.LookAt(Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 100)));
    }
   
    private void OnCollisionEnter(Collision col)
    {
        // These branches are chained, so the later ones run only when this test fails: the other
        // object is tagged Tank or sits on layer 11 or 0.
        if (col.gameObject.tag != "Tank" && col.gameObject.layer != 11 && col.gameObject.layer != 0)
        {
            PlaySound();
            KillAtRange(gameObject);
        }
        else if (col.gameObject.layer == 17)
        {
            print(col.gameObject.layer + " + " + col.gameObject.name);
            // The health bar lives on the collider's parent. A non-zero fill is forced to 0, so
            // the check below always passes and any such hit is a kill.
            if (col.transform.parent.GetComponent<EnemyHealth>().HealthBar.fillAmount != 0)
            {
                
                col.transform.parent.GetComponent<EnemyHealth>().HealthBar.fillAmount = 0;
            }
            if (col.transform.parent.GetComponent<EnemyHealth>().HealthBar.fillAmount <= 0)
            {
                if (EnemyCount1.Instance != null)
                {
                    // EnemyCount1 counts down only in kill-all-enemies mode. For example, Counter
                    // 1 becomes 0, the label shows 0 and the objective panel opens.
                    if (EnemyCount1.Instance.KillAllEnemies)
                    {
                        EnemyCount1.Instance.Counter -= 1;
                        if (EnemyCount1.Instance.EnemyLeft)
                        {
                            EnemyCount1.Instance.EnemyLeft.text = EnemyCount1.Instance.Counter.ToString();
                        }
                        if (EnemyCount1.Instance.Counter <= 0)
                        {
                            EnemyCount1.Instance.ActiveObjectivePanel();
                        }
                    }
                }
                if (EnemyTankCount.Instance != null)
                {
                    // TankCount is static and is decremented only while an EnemyTankCount instance
                    // exists, which then refreshes its display.
                    EnemyTankCount.TankCount--;
                    EnemyTankCount.Instance.UpdateTankCount();
                }
                SoundEffectsHelper.Instance.RPGBlastEffect();
               
                // The teardown calls reach the parent's components before the parent itself is
                // queued for destruction.
                col.transform.parent.GetComponent<DestroyTank>().DestroyedTank();
                col.transform.parent.GetComponent<MinimapItem>().DestroyItem();
                Destroy(col.transform.parent.gameObject);
                

            }
        }
        else if (col.gameObject.tag == "Flak88")
        {
            if (OnlyOnce)
            {
                if (EnemyCount1.Instance != null)
                {
                    if (EnemyCount1.Instance.KillAllEnemies)
                    {
                        EnemyCount1.Instance.Counter -= 1;
                        if (EnemyCount1.Instance.EnemyLeft)
                        {
                            EnemyCount1.Instance.EnemyLeft.text = EnemyCount1.Instance.Counter.ToString();
                        }
                        if (EnemyCount1.Instance.Counter <= 0)
                        {
                            EnemyCount1.Instance.ActiveObjectivePanel();
                        }
                    }
                }
                // Unlike the layer 17 branch, DestroyTank is taken from the hit object itself.
                // Only the child Turret component is removed, so the gun object stays in the
                // scene.
                col.gameObject.GetComponent<DestroyTank>().DestroyedTank();
                if (col.gameObject.GetComponentInChildren<Turret>())
                {
                    Destroy(col.gameObject.GetComponentInChildren<Turret>());
                }
                SoundEffectsHelper.Instance.RPGBlastEffect();
                // Within a 60 unit sphere around the rocket, each layer 15 character with
                // AlliesBehavior alerts others within 20 units toward the player.
                Collider[] cols = Physics.OverlapSphere(transform.position, 60);
                for (int i = 0; i < cols.Length; i++)
                {
                    if (cols[i].GetComponent<CharacterStats>())
                    {
                        if (cols[i].transform.gameObject.layer == 15)
                        {
                            if (cols[i].GetComponent<AlliesBehavior>())
                            {
                                cols[i].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20, PlayerControl.Instance.GetComponent<CharacterStats>());
                            }
                        }
                    }
                }
                // The destroy is deferred, so the flag is still cleared on the next line.
                Destroy(gameObject);
                OnlyOnce = false;
            }

        }
    }
    /// <summary>
    /// Unlike OnCollisionEnter, the first test is not chained with else. One trigger contact can
    /// run KillAtRange and then still match the Flak88 or layer 17 cases below.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag != "Tank" && col.gameObject.layer != 11 && col.gameObject.layer != 0)
        {
            PlaySound();
            KillAtRange(gameObject);
        }
        if (col.gameObject.tag == "Flak88")
        {
            if (OnlyOnce)
            {
                if (EnemyCount1.Instance != null)
                {
                    if (EnemyCount1.Instance.KillAllEnemies)
                    {
                        EnemyCount1.Instance.Counter -= 1;
                        if (EnemyCount1.Instance.EnemyLeft)
                        {
                            EnemyCount1.Instance.EnemyLeft.text = EnemyCount1.Instance.Counter.ToString();
                        }
                        if (EnemyCount1.Instance.Counter <= 0)
                        {
                            EnemyCount1.Instance.ActiveObjectivePanel();
                        }
                    }
                }
                col.gameObject.GetComponent<DestroyTank>().DestroyedTank();
                if (col.gameObject.GetComponentInChildren<Turret>())
                {
                    Destroy(col.gameObject.GetComponentInChildren<Turret>());
                }
                print("Sound");
                SoundEffectsHelper.Instance.RPGBlastEffect();
                Collider[] cols = Physics.OverlapSphere(transform.position, 60);
                for (int i = 0; i < cols.Length; i++)
                {
                    if (cols[i].GetComponent<CharacterStats>())
                    {
                        if (cols[i].transform.gameObject.layer == 15)
                        {
                            if (cols[i].GetComponent<AlliesBehavior>())
                            {
                                cols[i].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20, PlayerControl.Instance.GetComponent<CharacterStats>());
                            }
                        }
                    }
                }
                Destroy(gameObject);
                OnlyOnce = false;
            }

        }
      
        // The same instant tank kill as in OnCollisionEnter, but with no Tank tag requirement, and
        // TankExplosion plays on the rocket's AudioSource instead of the shared RPG blast.
        if (col.gameObject.tag != "Flak88" && col.gameObject.layer == 17)
        {
            print(col.gameObject.layer + " + " + col.gameObject.name);
            if (col.transform.parent.GetComponent<EnemyHealth>().HealthBar.fillAmount != 0)
            {
                col.transform.parent.GetComponent<EnemyHealth>().HealthBar.fillAmount = 0;
            }
            if (col.transform.parent.GetComponent<EnemyHealth>().HealthBar.fillAmount <= 0)
            {
                if (EnemyCount1.Instance != null)
                {
                    if (EnemyCount1.Instance.KillAllEnemies)
                    {
                        EnemyCount1.Instance.Counter -= 1;
                        if (EnemyCount1.Instance.EnemyLeft)
                        {
                            EnemyCount1.Instance.EnemyLeft.text = EnemyCount1.Instance.Counter.ToString();
                        }
                        if (EnemyCount1.Instance.Counter <= 0)
                        {
                            EnemyCount1.Instance.ActiveObjectivePanel();
                        }
                    }
                }
                if(EnemyTankCount.Instance != null)
                {
                    EnemyTankCount.TankCount--;
                    EnemyTankCount.Instance.UpdateTankCount();
                }
                GetComponent<AudioSource>().clip = TankExplosion;
                GetComponent<AudioSource>().Play();
                col.transform.parent.GetComponent<DestroyTank>().DestroyedTank();
                col.transform.parent.GetComponent<MinimapItem>().DestroyItem();
                Destroy(col.transform.parent.gameObject);
                print("Normal Explosion");
            }

        }
        else if (col.gameObject.layer == 18)
        {
            print("Tank Explosion");
            col.gameObject.GetComponent<ModelDestroy>().DestroyModel();
            GetComponent<AudioSource>().clip = TankExplosion;
            GetComponent<AudioSource>().Play();
        }
       
       
    }
    /// <summary>
    /// Explodes at the rocket's position. It first alerts everything within 50 units, then within
    /// 20 units kills every layer 15 character, pulls it out of the enemy manager and dog
    /// targeting, and ragdolls RagdollEnable objects. Finally it destroys the rocket.
    /// </summary>
    private void KillAtRange(GameObject rocket)
    {
        SoundForAlertingOtherEnemies();
        WeaponEffects.Instance.ExplosionEffect(transform.position);
        // A 20 unit kill radius, smaller than the 50 unit alert sphere used just before.
        Collider[] cols = Physics.OverlapSphere(rocket.transform.position, 20f);
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].GetComponent<CharacterStats>())
            {
                if (cols[i].transform.gameObject.layer == 15)
                {
                    // The auto-target sight is released if it is locked onto this victim.
                    if (PlayerAutoTargetSight.Instance.gameObject.activeInHierarchy && PlayerAutoTargetSight.Instance.AutoTargetObj == cols[i].transform.gameObject)
                    {
                        PlayerAutoTargetSight.Instance.DisableAutoTarget();
                    }
                    // Hides the character's child at index 2; the call needs the character to have
                    // at least three children.
                    cols[i].transform.GetChild(2).gameObject.SetActive(false);
                    RemoveFromDogSigth(cols[i].transform.gameObject);
                    if (cols[i].GetComponent<AlliesBehavior>())
                    {
                        cols[i].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20, PlayerControl.Instance.GetComponent<CharacterStats>());

                    }


                    // Health is set to -1 and the minimap marker removed before the enemy manager
                    // cleanup and KillCharacter below.
                    cols[i].GetComponent<CharacterStats>().health = -1f;
                    cols[i].GetComponent<MinimapItem>().DestroyItem();
                    // This is EnemyCount, a separate counter from the EnemyCount1 used for tanks
                    // and guns, with the same countdown rule.
                    if (EnemyCount.Instance != null)
                    {

                        if (EnemyCount.Instance.KillAllEnemies)
                        {
                            EnemyCount.Instance.Counter--;
                            if (EnemyCount.Instance.EnemyLeft)
                            {

                                EnemyCount.Instance.EnemyLeft.text = EnemyCount.Instance.Counter.ToString();
                            }
                            if (EnemyCount.Instance.Counter <= 0)
                            {
                                EnemyCount.Instance.ActiveObjectivePanel();
                            }
                        }
                    }

                    // The victim is marked fully alert at level 100. An ally also raises a 40 unit
                    // alert, wider than the 20 unit one above.
                    cols[i].transform.GetComponent<CharacterStats>().alert = true;
                    cols[i].transform.GetComponent<CharacterStats>().alertLevel = 100;
                    if (cols[i].transform.GetComponent<AlliesBehavior>())
                    {

                        cols[i].transform.GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(40, PlayerControl.Instance.GetComponent<CharacterStats>());
                    }
                    if (cols[i].transform.GetComponent<EnemyAI>())
                    {

                        cols[i].transform.GetComponent<EnemyAI>().target = PlayerControl.Instance.GetComponent<CharacterStats>();
                        cols[i].transform.GetComponent<EnemyAI>().AI_State_Chase();
                    }

                    // The EnemyAI is taken out of its manager's overrideUpdateOrder, toTick and
                    // AllEnemies lists before KillCharacter, so none of them still holds it.
                    if (cols[i].transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Contains(cols[i].transform.GetComponent<EnemyAI>()))
                    {
                        cols[i].transform.GetComponent<EnemyAI>().enManager.overrideUpdateOrder.Remove(cols[i].transform.GetComponent<EnemyAI>());
                    }
                    if (cols[i].transform.GetComponent<EnemyAI>().enManager.toTick.Contains(cols[i].transform.GetComponent<EnemyAI>()))
                    {
                        cols[i].transform.GetComponent<EnemyAI>().enManager.toTick.Remove(cols[i].transform.GetComponent<EnemyAI>());
                    }
                    cols[i].transform.GetComponent<EnemyAI>().enManager.AllEnemies.Remove(cols[i].transform.GetComponent<EnemyAI>());
                    cols[i].transform.GetComponent<CharacterStats>().KillCharacter();

                }
            }
            // This check runs for every collider in range, not only characters. RagdollEnable
            // objects lose the Turret on their grandparent, fall as ragdolls and are removed after
            // 14 seconds.
            if (cols[i].transform.GetComponent<RagdollEnable>())
            {
                Destroy(cols[i].transform.parent.parent.GetComponent<Turret>());
                cols[i].transform.GetComponent<RagdollEnable>().EnableRagdoll();
                Destroy(cols[i].transform.gameObject, 14);
            }
        }

        Destroy(gameObject);
        // Queues BoolTrue to re-arm OnlyOnceSound one second later.
        Invoke("BoolTrue", 1f);
    }
    /// <summary>
    /// Plays the shared RPG blast once, then holds OnlyOnceSound false until BoolTrue resets it.
    /// </summary>
    private void PlaySound()
    {
        if (OnlyOnceSound)
        {
            SoundEffectsHelper.Instance.RPGBlastEffect();
            OnlyOnceSound = false;

        }
    }
    /// <summary>
    /// obj and the CharacterStats owner are the same object. It is cleared as the current target of
    /// DogScript and DogSigth and removed from the static tracking list, so neither dog component
    /// keeps referring to it.
    /// </summary>
    public void RemoveFromDogSigth(GameObject obj)
    {
        GameObject deadEnemy = obj.transform.GetComponent<CharacterStats>().gameObject;
        if (deadEnemy.gameObject == DogScript.Instance.Target)
        {
            DogScript.Instance.Target = null;
        }
        if (deadEnemy.gameObject == DogSigth.Instance.DogTarget)
        {
            DogSigth.Instance.DogTarget = null;
        }
        if (DogSigth.trackingTargets.Contains(deadEnemy.GetComponent<CharacterStats>()))
        {
            DogSigth.trackingTargets.Remove(deadEnemy.GetComponent<CharacterStats>());
        }
    }
    private void BoolTrue()
    {
        OnlyOnceSound = true;
    }

    /// <summary>
    /// Within 50 units, allies are told to alert others toward the player. Any collider without
    /// CharacterStats but with a Turret switches its target to the player.
    /// </summary>
    private void SoundForAlertingOtherEnemies()
    {

        Collider[] cols = Physics.OverlapSphere(transform.position, 50);

        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].gameObject.GetComponent<CharacterStats>() != null)
            {
                if (cols[i].GetComponent<AlliesBehavior>())
                {
                    cols[i].GetComponent<AlliesBehavior>().AlertEveryoneInsideRangeTowardsPlayer(20, PlayerControl.Instance.GetComponent<CharacterStats>());

                }
            }
            else
            {
                if (cols[i].transform.GetComponent<Turret>())
                {
                    cols[i].transform.GetComponent<Turret>().target = PlayerControl.Instance.transform;
                }
            }


        }
    }
}
