/*
 * Drives a surveillance camera that has two modes, chosen by rotation. While rotation is true, it
 * sweeps between the from and to rotations and resets every alarm flag and the green light on each
 * frame. FieldOfView clears rotation when it sees the player. The camera then turns toward the
 * player and plays its AudioSource once, and when the clip ends it sets AlarmEnable. Alert then
 * sounds the alarm, triggers nearby spawners, alerts enemies and schedules DeactiveAlarm seven
 * seconds later. DestroyModel and DisableCameras take the camera out of play.
 */
using UnityEngine;

public class SurvalanceCamera : MonoBehaviour {

    public float speed = 0.1f;

    public Transform from;
    public Transform to;
    Transform currentTarget;
    public GameObject LightObj;

    Renderer rend;
    /// <summary>
    /// FieldOfView clears this on a sighting; FieldOfView or DeactiveAlarm sets it again.
    /// </summary>
    public bool rotation =  true;
    [HideInInspector]
    public bool AlarmEnable;
    /// <summary>
    /// OnlyOnce guards the warning sound and OnlyOnce2 guards the spawn-and-alert burst in Alert.
    /// Both are re-armed on every sweeping frame.
    /// </summary>
    [HideInInspector]
    public bool OnlyOnce = true;
    [HideInInspector]
    public bool OnlyOnce2 = true;

    public GameObject GreenLight;
    public GameObject RedLight;
    public AudioSource AlarmSound;

    [HideInInspector]
    public bool AlarmTimeCompleted;

    public ParticleSystem BlastParticle;
    public GameObject DestroyedModel;

    /// <summary>
    /// Lets DestroyModel act only on its first call, so CameraCount's counter drops once per
    /// camera.
    /// </summary>
    private bool OnlyOnce3 = true;
    
	// Use this for initialization
	void Start () {
        currentTarget = to;
        rend = LightObj.GetComponent<Renderer>();
	}

    public void DisableCameras()
    {
        // Turns on the Animator and shuts off both sounds, FieldOfView and this component, which
        // stops this Update.
        GetComponent<Animator>().enabled = true;
        GetComponent<SurvalanceCamera>().AlarmSound.enabled = false;
        GetComponent<AudioSource>().enabled = false;
        GetComponent<FieldOfView>().enabled = false;
        GetComponent<SurvalanceCamera>().enabled = false;
    }
    public void DestroyModel()
    {
        if (OnlyOnce3)
        {
            SoundEffectsHelper.Instance.RPGBlastEffect();
            if(GetComponent<MinimapRadar.MinimapItem>())
            {
                GetComponent<MinimapRadar.MinimapItem>().DestroyItem();

            }
            // Hides the intact model (child 0) and shows the destroyed one, unparented so it no
            // longer moves with this object.
            transform.GetChild(0).gameObject.SetActive(false);
            DestroyedModel.gameObject.SetActive(true);
            DestroyedModel.gameObject.transform.parent = null;
            BlastParticle.gameObject.SetActive(true);
            GetComponent<SurvalanceCamera>().AlarmSound.enabled = false;
            GetComponent<AudioSource>().enabled = false;
            GetComponent<SurvalanceCamera>().enabled = false;
            GetComponent<FieldOfView>().enabled = false;
            if (CameraCount.Instance != null)
            {
                print("Camera Count");
                CameraCount.Instance.Counter--;
                if (CameraCount.Instance.EnemyLeft)
                {
                    CameraCount.Instance.EnemyLeft.text =
                      CameraCount.Instance.Counter.ToString();
                }

                // With two cameras counted, the second destruction takes Counter to 0 and opens
                // the objective panel.
                if (CameraCount.Instance.Counter <= 0)
                {
                    CameraCount.Instance.ActiveObjectivePanel();
                }


            }
            OnlyOnce3 = false;
        }
    }
	// Update is called once per frame
	void Update () {
        if (rotation)
        {
            // Each sweeping frame cancels a pending EnableAlarm. So if the player is lost before
            // the warning clip ends, no alarm follows, and the next sighting starts the whole
            // chain again.
            AlarmTimeCompleted = false;
            OnlyOnce2 = true;
            CancelInvoke("EnableAlarm");
            GetComponent<AudioSource>().enabled = false;
            GetComponent<AudioSource>().Stop();
            OnlyOnce = true;
            AlarmEnable = false;
            AlarmSound.gameObject.SetActive(false);
            rend.material.color = Color.green;
            GreenLight.gameObject.SetActive(true);
            RedLight.gameObject.SetActive(false);

            if(rend.material.color != Color.green)
            {
                print("Deactive Alarm");
            }
            // Eases toward currentTarget by a fraction of 0.1 times deltaTime per frame, so the
            // sweep slows as it gets near.
            transform.rotation = Quaternion.Lerp(transform.rotation, currentTarget.rotation, Time.deltaTime * 0.1f);
            // This tests the quaternion's y component, not an angle in degrees. For a turn purely
            // about Y, y equals sin(angle/2), so 0.4 to 0.5 is about 47° to 60°, and -0.4 to -0.5
            // is the same range on the other side.
            if (transform.rotation.y >= 0.4f && transform.rotation.y <= 0.5f)
            {
                currentTarget = to;
            }
            else if (transform.rotation.y <= -0.4f && transform.rotation.y >= -0.5f)
            {
                currentTarget = from;
            }
        }

        else
        {
            Vector3 direction = PlayerControl.Instance.transform.position - this.transform.position;
            RaycastHit hit;
            // Turns only when the first thing within 100 units on that line has PlayerControl.
            // Cover stops the turning but not the alarm.
            if (Physics.Raycast(this.transform.position, direction, out hit, 100))
            {
                if (hit.transform.gameObject.GetComponent<PlayerControl>())
                {
                    Quaternion rotation = Quaternion.LookRotation(
                           (PlayerControl.Instance.transform.position - this.transform.position).normalized);
                    transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2f);
                    
                }
				
            }
            // The warning plays once per sighting, and EnableAlarm fires after the clip's length
            // has passed.
            if (!AlarmEnable && OnlyOnce)
            {
                GetComponent<AudioSource>().enabled = true;
                GetComponent<AudioSource>().Play();
                Invoke("EnableAlarm", GetComponent<AudioSource>().clip.length);
                OnlyOnce = false;
            }

            if (AlarmEnable)
            {
                Alert();
            }

        }

	}

    /// <summary>
    /// Wraps the angle once by 360, then clamps it. With a range of -90 to 90, 370 becomes 10,
    /// while -800 becomes -440 and clamps to -90.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    void EnableAlarm()
    {
        AlarmEnable = true;
    }

    void DeactiveAlarm()
    {
        // If FieldOfView still sees the player, sweeping resumes later through its distance check,
        // now that AlarmTimeCompleted is set.
        AlarmTimeCompleted = true;
         if (!GetComponent<FieldOfView>().EnemySeesThePlayer)
         {
             rotation = true;
             AlarmEnable = false;
         }
    }

    public void Alert()
    {
        // Runs only while the light is not red, so the alarm starts once per alarm; the sweep
        // turns the light back to green.
        if(rend.material.color != Color.red && AlarmEnable)
        {
            AlarmSound.gameObject.SetActive(true);
            AlarmSound.Play();
            rend.material.color = Color.red;
            GreenLight.gameObject.SetActive(false);
            RedLight.gameObject.SetActive(true);
            if (OnlyOnce2)
            {
                // Spawners within 35 units start their waves.
                Collider[] colliders = Physics.OverlapSphere(this.transform.position, 35f);
                for (int i = 0; i < colliders.Length; i++)
                {
                    if (colliders[i].GetComponent<InstantiateEnemies>())
                    {
                        colliders[i].GetComponent<InstantiateEnemies>().InstantiateEnemy = true;
                    }
                }
                AlertEnemies();
                // DeactiveAlarm runs seven seconds after the alarm sounds.
                Invoke("DeactiveAlarm", 7f);
                OnlyOnce2 = false;
            }
        }
    }

    public void AlertEnemies()
    {
        // Enemies within 150 units that are not on team 0, not yet alerted and have EnemyAI chase
        // the player at alert level 100. Turrets get the player as their target too.
        Collider[] colliders = Physics.OverlapSphere(this.transform.position, 150f);
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].transform.GetComponent<CharacterStats>() &&
                    colliders[i].transform.GetComponent<CharacterStats>().team != 0 &&
                    !colliders[i].transform.GetComponent<CharacterStats>().alert &&
                    colliders[i].transform.GetComponent<EnemyAI>())
            {
                EnemyAI tempAi = colliders[i].transform.GetComponent<EnemyAI>();
                tempAi.transform.GetComponent<CharacterStats>().alert = true;
                tempAi.transform.GetComponent<CharacterStats>().alertLevel = 100;
                tempAi.target = PlayerControl.Instance.GetComponent<CharacterStats>();
                tempAi.AI_State_Chase();
            }
            else if(colliders[i].transform.GetComponent<Turret>())
            {
                // Reached only by colliders that fail the enemy test, including team-0 or already
                // alerted characters that have a Turret.
                colliders[i].transform.GetComponent<Turret>().target = PlayerControl.Instance.transform;
            }
        }
    }
}
