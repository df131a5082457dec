/*
 * Holds the player's state flags and pushes them into the Animator each time Tick is called, after
 * Init sets the static Instance and schedules the default run state one second later. Each Tick
 * reads CanMove from the animator, eases stance, advances any active vault, plays typing or reload
 * clips on layer 1, fades that layer during a weapon change and mirrors Aim and Aimming into
 * animator bools. Vault places a Bezier curve at the player and HandleVault moves the transform
 * along it. GetInCover glides the player onto a cover path by coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
public class StateManager : MonoBehaviour
{
    public bool prepareToJump;
    [HideInInspector]
    public bool jumpOnce;
    public bool canMove;
 
    public bool Shoot;
    public bool OnGround;
    public bool Run;
    public bool Reloading;
    public bool GetingUp;
    public bool DisableIK;
    public bool Aim;
    public bool Moving;
    public bool ChangeWeapon;
    public bool layingdown;

    public bool ComputerHack;
 
    public float coverPercentage;
    public CoverPositionPlayer coverPos;
    public bool inCover;
    public int coverDirection;
    public bool canAim;
    public bool crouching;
    public bool aimAtSides;
    public float stance;
    float targetStance;

    public static StateManager Instance;
    public bool crouchCover;
 
    public bool Aimming;

    public void Init()
    {
        Instance = this;
        // Invoke finds the method by its name string, so renaming Run_Default_State stops it being
        // called without any error.
        Invoke("Run_Default_State", 1);
    }
 
    void Run_Default_State()
    {
        ButtonController.Instance.RunButton();
    }
 
    public void Tick()
    {
        canMove = AnimationControl.Instance.anim.GetBool("CanMove");
        HandleStance();
        HandleVault();

        if(ComputerHack)
        {
            GetComponent<Animator>().SetLayerWeight(1, 1);
             GetComponent<Animator>().Play("Typing");
        }
 
        if(Reloading){
            // ReloadOnce makes the reload clip start only on the first frame of Reloading, and it
            // is set back to true once Reloading ends so the next reload plays again.
            if(ReloadOnce){
                GetComponent<Animator>().SetLayerWeight(1, 1);
                if(inCover && WeaponManager.Instance.ReturnCurrentWeapon().LightWeightWeapon){
                    GetComponent<Animator>().Play("PistolReload");
                }else{
                    GetComponent<Animator>().Play("Reload");
                }
                // In cover, aiming is cleared while the reload plays.
                if(Instance.inCover){
                    Instance.Aim = false;
                    Instance.Aimming = false;
                }
                 ReloadOnce = false;
            }
            else if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(1).normalizedTime >= 1)
            {
                // The reload animation on the upper-body layer has played through.
                Reloading = false;
            }
             
        }else if( !ReloadOnce){
            ReloadOnce = true;
        }
 
        if(Instance.ChangeWeapon){
            float lerpTargetValue = AnimationControl.Instance.anim.GetLayerWeight(1);
            // Lerp with factor 1.5 × deltaTime eases the weight toward 0: at 60 fps each frame
            // keeps about 97.5% of it, so it approaches zero without reaching it exactly.
            lerpTargetValue = Mathf.Lerp(lerpTargetValue, 0, 1.5f * Time.deltaTime);
            AnimationControl.Instance.anim.SetLayerWeight(1, lerpTargetValue);
        }
 
        if(Aim)
        {
            AnimationControl.Instance.anim.SetBool("Aim", true);
        }
        else
        {
             AnimationControl.Instance.anim.SetBool("Aim", false);
        }
        if(Aimming)
        {
            AnimationControl.Instance.anim.SetBool("Aimming", true);
        }else
        {
             AnimationControl.Instance.anim.SetBool("Aimming", false);
        }
    }
 
    private bool ReloadOnce = true;
 
    
 
    public bool vaulting;
    bool climb;
    public BezierCurve vaultCurve;
    public BezierCurve climbCurve;
    Vector3 curvePos;
 
    bool initVault;
 
    public void Vault(bool climb = false)
    {
        PlayerControl.Instance.capCol.isTrigger = true;
        this.climb = false;
        this.climb = climb;
        
 
        BezierCurve curve =(climb)? climbCurve : vaultCurve;
        // The curve is moved to the player's position and rotation so its path starts from where
        // the player stands.
        curve.transform.rotation = transform.rotation;
        curve.transform.position = transform.position;

        IK_Handler_Player.Instance.ActiveIK = false;
 
        Aim = false;
        Aimming = false;
        HandleShooting.Instance.EasyPosition();
        AnimationControl.Instance.anim.SetLayerWeight(2, 0);
        AnimationControl.Instance.anim.SetBool("StandingRifleFire", false);
        string animName = (climb)? "Climb" : "Vault";
        AnimationControl.Instance.anim.CrossFade(animName, 0.2f);
        curve.close = false;
        coverPercentage = 0;
        vaulting = true;
        // Resetting percentage makes HandleVault start again from the beginning of the curve.
        percentage = 0;
        VaultComplete = false;
    }
 
    public float PlayerYPos;

    float percentage;
    public bool VaultComplete;

    void HandleVault()
    {
        
        if (vaulting && !VaultComplete)
        {
            BezierCurve curve =(climb)? climbCurve : vaultCurve;
            float curveLength = curve.length;
            float animationSpeed = AnimationControl.Instance.anim.GetFloat("CurveSpeed");
 
            // Converts a speed in units per second into a fraction of the curve: a vault moves 6
            // units/s, so on a 3-unit curve at 60 fps each step is about 0.033 and the vault takes
            // about 30 frames; a climb uses the animator's CurveSpeed × 4.
            float step = ((climb)? animationSpeed* 4 : 6) * Time.deltaTime / curveLength;
            percentage += step;
            if(percentage > 1)
            {
                PlayerControl.Instance.capCol.isTrigger = false;
                Invoke("VaultingComplete", 0.4f);
                // VaultComplete stops further stepping, while vaulting stays true until
                // VaultingComplete runs 0.4 s later and turns IK back on.
                VaultComplete = true;
            }
            Vector3 targetPos = curve.GetPointAt(percentage);
 
            transform.position = targetPos;
        }
    }

    void VaultingComplete()
    {
        vaulting = false;
        IK_Handler_Player.Instance.ActiveIK = true;
    }
 
    void HandleStance()
    {
        if (!crouching)
        {
            targetStance = 1;
        }
        else
        {
            targetStance = 0;
        }
 
        // Stance eases toward 1 when standing or 0 when crouching, at a rate of 3 × deltaTime per
        // frame.
        stance = Mathf.Lerp(stance, targetStance, Time.deltaTime * 3);
    }

    public void GetInCover (CoverPositionPlayer cover)
	{
		PlayerYPos = PlayerControl.Instance.transform.position.y;
		Instance.coverDirection = 1;
		// Straight-line distance to the path start over the path length gives the starting
		// fraction: 2 units away on an 8-unit path gives 0.25.
		float d = Vector3.Distance(transform.position, cover.curvePath.GetPointAt(0));
		coverPercentage = d / cover.length;
		Vector3 targetPos = cover.curvePath.GetPointAt (coverPercentage);
		StartCoroutine (LerpToCoverPositionPercentage (targetPos));
		coverPos = cover;
		inCover = true; 
		HandleShooting.Instance.EasyPosition ();
		coverPos.transform.parent.parent.transform.GetChild (1).gameObject.SetActive (false);

		for (int i = 0; i < InputHandler.Instance.DisableObjectsDuringCover.Length; i++) {
			InputHandler.Instance.DisableObjectsDuringCover [i].gameObject.SetActive (false);
		}
	}

	IEnumerator LerpToCoverPositionPercentage (Vector3 targetPos)
	{
		Vector3 startingPos = transform.position;
		Vector3 tPos = targetPos;
		// Keeping the current height limits the glide to horizontal movement.
		tPos.y = transform.position.y;
		float t = 0;
		while (t < 1) {
			// t grows by 5 per second, so the glide lasts about 0.2 s; on the last frame t can
			// pass 1, and Vector3.Lerp clamps it to the target.
			t += Time.deltaTime * 5;
			transform.position = Vector3.Lerp (startingPos, tPos, t);
			yield return null;
		}

		// Reaching cover while the tutorial's GoToCover step is active marks the tutorial as
		// complete.
		if (TutorialHandling.Instance != null && TutorialHandling.Instance.GoToCover) 
		{
			TutorialHandling.Instance.GoToCover = false;
			TutorialHandling.Instance.GameComplete = true;
			TutorialHandling.Instance.OnlyOnceTrue ();
		}
	}
}
