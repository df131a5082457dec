/*
 * Marks a mission objective complete, either when an object tagged "Player" enters its trigger or
 * when BulletHitObjective is called. Completion raises the shared static PointsCollection.Index
 * and activates the next entry of a PointsCollection's Points; past the last entry it shows
 * completion text and ends the level. Objectives flagged with Bomb, TurnOffPower, HackComputer or
 * DisableSecurtiySystem first zero the player's speed and play an animation, then use Invoke
 * timers to restore the player. The lever and hacking timers also reveal NextObj. The completion
 * panel is the grandparent of Objective_Which_Is_Completed, and Disable_Obj_Panel hides it after a
 * delay.
 */
using UnityEngine;
using System;
public class PointCollision : MonoBehaviour {
	/// <summary>
	/// Its grandparent is the panel shown on completion; child 0 is the text enabled for normal
	/// completions and child 1 the text for hostage rescues.
	/// </summary>
	public GameObject Objective_Which_Is_Completed;//Assign object for text() Collection of obj in our scene
	public GameObject MapIcon;//For Mini-map Collection
	public GameObject Bomb;
	/// <summary>
	/// BulletHitObjective reads the PointsCollection on this object and releases the auto-target
	/// when it is aimed at this object.
	/// </summary>
	public GameObject ForKillingMajor_RefofParent;
	public GameObject ActiveObjAfterCompletingthisObj;
	/// <summary>
	/// A non-empty array whose first element exists selects the hostage-rescue branch once the
	/// index has run past the list.
	/// </summary>
	public GameObject[] Hostage;
	/// <summary>
	/// Player object kept so the delayed restore methods can switch its footstep sound back on.
	/// </summary>
	private GameObject ForRef;//for reference
	/// <summary>
	/// Player speed saved before it is set to zero, and written back by the restore methods.
	/// </summary>
	private float TempRunSpeed;
	private float TempWalkSpeed;
	/// <summary>
	/// Assigned in Start, so with several objectives in a scene it holds the one whose Start ran
	/// last.
	/// </summary>
	public static PointCollision Instance;
	/// <summary>
	/// Static, so every objective shares it; MainFunctionality sets it and the lever and hacking
	/// callbacks activate it later.
	/// </summary>
	public static GameObject NextObj;//for next Obj enable and disable....
	/// <summary>
	/// Interaction flags are checked after Bomb in the order TurnOffPower, HackComputer,
	/// DisableSecurtiySystem, and the first one set wins.
	/// </summary>
	public bool HackComputer;
	public bool DisableSecurtiySystem;
	/// <summary>
	/// Hidden when hacking finishes.
	/// </summary>
	public GameObject OffComputer;
	public bool TurnOffPower;
	void Start () {
		Instance = this;
	}
	void OnTriggerEnter (Collider col) {
		if (col.gameObject.tag == "Player") {
			MainFunctionality (col.gameObject);
		}
		
	}
	
	/// <summary>
	/// Completion by shot. Index is raised before Points[Index] is read, so that entry, if the list
	/// holds one, is the next objective.
	/// </summary>
	public void BulletHitObjective()
	{
		if(ActiveObjAfterCompletingthisObj)
		{
			ActiveObjAfterCompletingthisObj.gameObject.SetActive(true);
		}
		if (MapIcon)
		{
			MapIcon.transform.GetChild(0).GetComponent<MinimapRadar.MinimapItem>().DestroyItem();
		}
		PointsCollection.Index++;
		// The next objective is only activated when this object has children.
		if(ForKillingMajor_RefofParent.transform.childCount>0)
		{
			//for auto target
			if(PlayerAutoTargetSight.Instance.gameObject.activeInHierarchy)
			{
				// Releases auto-targeting when it is locked onto the object that holds the list.
				if(PlayerAutoTargetSight.Instance.AutoTargetObj==ForKillingMajor_RefofParent.transform.gameObject)
				{
					PlayerAutoTargetSight.Instance.DisableAutoTarget();
				}
			}
			if(PointsCollection.Index<ForKillingMajor_RefofParent.transform.GetComponent<PointsCollection>().Points.Length && ForKillingMajor_RefofParent.transform.GetComponent<PointsCollection>().Points[PointsCollection.Index]!=null)
			{
				ForKillingMajor_RefofParent.transform.GetComponent<PointsCollection>().Points[PointsCollection.Index].gameObject.SetActive(true);
				PointsCollection.Object = ForKillingMajor_RefofParent.transform.GetComponent<PointsCollection>().Points[PointsCollection.Index];
			}
		}
		Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive(true);//Enable Obj_Update_Text
		Objective_Which_Is_Completed.transform.GetChild(0).gameObject.SetActive(true);//Enable the destroyling text....
		Destroy (GetComponent<ParticleSystem> ());
		if (transform.GetChild (0).GetComponent<ParticleSystem> ()) {
			Destroy (transform.GetChild (0).GetComponent<ParticleSystem> ());
		}
		// Static, so it reaches every PointsCollection user in the scene.
		PointsCollection.Brake = true;//Stop running pointCollection Loop...if any
		// The panel stays visible for 2 seconds before Disable_Obj_Panel hides it.
		Invoke ("Disable_Obj_Panel",2f);
	}
	
	public void MainFunctionality (GameObject col)
	{
		if((MapIcon)&&(MapIcon.transform.GetComponentInChildren<MinimapRadar.MinimapItem>()))
		{
			MapIcon.transform.GetComponentInChildren<MinimapRadar.MinimapItem>().DestroyItem();
		}
		if(ActiveObjAfterCompletingthisObj)
		{
			ActiveObjAfterCompletingthisObj.gameObject.SetActive(true);
		}
		// Raised before the comparison below: with three Points and Index at 0, completing gives
		// Index 1, 1 < 3, so Points[1] becomes NextObj.
		PointsCollection.Index++;
		// Only an objective whose grandparent carries a PointsCollection goes further; otherwise
		// only the icon, the follow-up object and Index change.
		if (transform.parent.parent.GetComponent<PointsCollection> ()) {
			if (PointsCollection.Index < transform.parent.parent.GetComponent<PointsCollection> ().Points.Length) {
				// A grandparent with a single child is treated as the final objective, even when
				// Index is still inside the list.
				if (transform.parent.parent.childCount > 1) {
					if ((MapIcon) && (MapIcon.transform.GetComponentInChildren<MinimapRadar.MinimapItem> ())) {
						MapIcon.transform.GetComponentInChildren<MinimapRadar.MinimapItem> ().DestroyItem ();
					}
					NextObj = transform.parent.parent.GetComponent<PointsCollection> ().Points [PointsCollection.Index];
					// Firing is disabled until ActiveBomb runs at 1.8 s, and speed and footsteps
					// come back at 1.5 s; none of these callbacks activates NextObj.
					if (Bomb!=null) {
						
						HandleShooting.Instance.FireEnabled = false;//for auto target
						HandleShooting.Instance.EasyPosition ();
						Invoke ("ActiveBomb", 1.8f);
						TempRunSpeed = PlayerControl.Instance.speed;
						PlayerControl.Instance.speed = 0;
						col.GetComponent<CharacterAudioManager> ().RunSoundFoot = false;
						PickUpAnimation (col.gameObject);
					}
					else if(TurnOffPower)
					{
						TempRunSpeed = PlayerControl.Instance.speed;
						PlayerControl.Instance.speed = 0;
						col.GetComponent<CharacterAudioManager> ().RunSoundFoot = false;
						PullPowerLever (col.gameObject);
					} else if (HackComputer) {
						TempRunSpeed = PlayerControl.Instance.speed;
						PlayerControl.Instance.speed = 0;
						col.GetComponent<CharacterAudioManager> ().RunSoundFoot = false;
						HackComputerAnimation (col.gameObject);
					} 
					else if (DisableSecurtiySystem) {
						TempRunSpeed = PlayerControl.Instance.speed;
						PlayerControl.Instance.speed = 0;
						col.GetComponent<CharacterAudioManager> ().RunSoundFoot = false;
						HackComputerAnimation (col.gameObject);
					} else {
						if ((MapIcon) && (MapIcon.transform.GetComponentInChildren<MinimapRadar.MinimapItem> ())) {
							MapIcon.transform.GetComponentInChildren<MinimapRadar.MinimapItem> ().DestroyItem ();
						}
						if (NextObj) {
							NextObj.gameObject.SetActive (true);
							PointsCollection.Object = NextObj;
						}
						SoundEffectsHelper.Instance.HealthPickupSoundEffect ();
					}
				} else {
					if ((MapIcon) && (MapIcon.transform.GetComponentInChildren<MinimapRadar.MinimapItem> ())) {
						MapIcon.transform.GetComponentInChildren<MinimapRadar.MinimapItem> ().DestroyItem ();
					}
					Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive (true);//Enable Obj_Update_Text
					Objective_Which_Is_Completed.transform.GetChild (0).gameObject.SetActive (true);//Enable the destroyling text....
					Invoke ("Disable_Obj_Panel", 1f);
					Invoke ("LevelComplete", 2f);
					PointsCollection.Brake = true;//Stop running pointCollection Loop...if any
					gameObject.SetActive (false);
				}
				
				this.gameObject.SetActive (false);
				
			}
			 else if(Hostage.Length!=0&&Hostage[0].gameObject!=null)
			{
				if((MapIcon)&&(MapIcon.transform.GetComponentInChildren<MinimapRadar.MinimapItem>()))
				{
					MapIcon.transform.GetComponentInChildren<MinimapRadar.MinimapItem>().DestroyItem();
				}
				Invoke ("Disable_Obj_Panel", 2f);
				Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive(true);//Enable Obj_Update_Text
				Objective_Which_Is_Completed.transform.GetChild(1).gameObject.SetActive(true);//Enable the destroyling text....
				for(int i=0;i<Hostage.Length;i++)
				{
					Hostage[i].GetComponent<Animation>().Blend("breathing_idle",0.5f);;
					// With no parent, localPosition is the world position, so the line below sets
					// a world height chosen by the object's name.
					Hostage[i].transform.parent = null;
					if(Hostage[i].transform.gameObject.name=="PlayerSoldier@T-Pose 1")
					{
						Hostage[i].transform.localPosition=new Vector3(Hostage[i].transform.localPosition.x, 81.093f,Hostage[i].transform.localPosition.z);
					}else if(Hostage[i].transform.gameObject.name=="Scientist")
					{
						Hostage[i].transform.localPosition=new Vector3(Hostage[i].transform.localPosition.x, -3.071f,Hostage[i].transform.localPosition.z);
					}
					else if(Hostage[i].transform.gameObject.name=="hostage@t_pose")
					{
						Hostage[i].transform.localPosition=new Vector3(Hostage[i].transform.localPosition.x, -0.717f,Hostage[i].transform.localPosition.z);
					}
					else
					{
						Hostage[i].transform.localPosition=new Vector3(Hostage[i].transform.localPosition.x, -8.884f,Hostage[i].transform.localPosition.z);
					}
				}
				// When the text's parent has exactly two children, the rescue also completes the
				// level.
				if(Objective_Which_Is_Completed.transform.parent.transform.childCount==2)
				{
					Invoke ("Disable_Obj_Panel",1f);
					Invoke ("LevelComplete",2f);
					
				}
				
				//				EnemyCount has a singleton found in scene
				
				if(EnemyCount.Instance!=null)
				{
					EnemyCount.Instance.LevelCompleteOrNot();
				}
				this.gameObject.SetActive (false);
				
			}else{
				
				if((MapIcon)&&(MapIcon.transform.GetComponentInChildren<MinimapRadar.MinimapItem>()))
				{
					MapIcon.transform.GetComponentInChildren<MinimapRadar.MinimapItem>().DestroyItem();
				}
				
				// This is the only branch that checks this reference for null before use.
				if (Objective_Which_Is_Completed) {
					Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive (true); //Enable Obj_Update_Text
					Objective_Which_Is_Completed.transform.GetChild (0).gameObject.SetActive (true); //Enable the destroyling text....
				}
				Invoke ("Disable_Obj_Panel", 1f);
			Invoke ("LevelComplete",2f);
				PointsCollection.Brake = true; //Stop running pointCollection Loop...if any
				gameObject.SetActive (false);
			}
		}
	}
	/// <summary>
	/// Ends the bomb plant; ForRef must have been set by PickUpAnimation.
	/// </summary>
	void ReturnToPreviousAnimation()
	{
		PlayerControl.Instance.speed = TempRunSpeed;
		ForRef.GetComponent<CharacterAudioManager> ().RunSoundFoot = true;
	}
	/// <summary>
	/// Ends the lever pull at 2.5 s: it stops the turning, hands the player back to physics, shows
	/// the panel and reveals NextObj.
	/// </summary>
	void ReturnToPreviousAnimation2()
	{
		
		CancelInvoke ("TurnTowardsLever");//For Pulling Lever
		PlayerControl.Instance.transform.GetComponent<Rigidbody> ().isKinematic = false;
		Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive(true);//Enable Obj_Update_Text
		Objective_Which_Is_Completed.transform.GetChild(0).gameObject.SetActive(true);//Enable the destroyling text....
		Invoke ("Disable_Obj_Panel",1f);
		if (NextObj) {
			
			NextObj.gameObject.SetActive (true);
			PointsCollection.Object = NextObj;
		}
		PlayerControl.Instance.speed = TempRunSpeed;
		ForRef.GetComponent<CharacterAudioManager> ().RunSoundFoot = true;
		
	}
	void PickUpAnimation(GameObject col)
	{
		col.transform.GetComponent<Animator>().Play ("PlantBomb");//PICKING UP
		ForRef = col;//reference
		Invoke("ReturnToPreviousAnimation",1.5f);
	}
	void PullPowerLever(GameObject col)
	{
		// Kinematic only for the lever pull; ReturnToPreviousAnimation2 clears it.
		col.transform.GetComponent<Rigidbody> ().isKinematic = true;
		col.transform.GetComponent<Animator>().Play ("Pulling Lever");
		ForRef = col;//reference
		// Keeps turning the player toward the parent's second child until
		// ReturnToPreviousAnimation2 cancels it.
		InvokeRepeating ("TurnTowardsLever", 0.001f, 0.001f);
		Invoke("ReturnToPreviousAnimation2",2.5f);
	}
	void TurnTowardsLever()
	{
		InstantlyTurn (transform.parent.GetChild (1).transform.position);
	}
	void InstantlyTurn (Vector3 destination) {
		// Returns early so LookRotation never gets a near-zero direction.
		if ((destination - PlayerControl.Instance.transform.position).magnitude < 0.1f) {
			return;
		}
		
		Quaternion directionOfDestination = Quaternion.LookRotation ((destination - PlayerControl.Instance.transform.position).normalized);
		// Zeroing x and z leaves only the y and w parts, a turn about the vertical axis.
		directionOfDestination.x = 0f;
		directionOfDestination.z = 0f;
		
		// The factor is about 0.083 at 60 fps, so each call closes roughly 8% of the remaining
		// angle.
		PlayerControl.Instance.transform.rotation = Quaternion.Slerp(PlayerControl.Instance.transform.rotation,
		                                        directionOfDestination, Time.deltaTime * 5f);
	}
	void HackComputerAnimation(GameObject col)
	{
		// Hand IK is switched off and animator layer 1 gets full weight for typing;
		// ReturnToNormalAfterHackingComputer undoes both after 5 s.
		PlayerControl.Instance.GetComponent<IK_Handler_Player> ().ActiveIK = false;
		col.transform.GetComponent<Animator>().Play ("ComputerIdle");
		PlayerControl.Instance.GetComponent<StateManager>().ComputerHack=true;
		col.GetComponent<Animator>().SetLayerWeight(1,1f);
		col.GetComponent<Animator>().Play ("Typing");//Typing
		Invoke("ReturnToNormalAfterHackingComputer",5f);
		// Keeps facing the parent's first child until the hack ends.
		InvokeRepeating ("TurnTowardsLaptop", 0.001f, 0.001f);
	}
	void TurnTowardsLaptop()
	{
		InstantlyTurn (transform.parent.GetChild (0).transform.position);
	}
	void ReturnToNormalAfterHackingComputer()
	{
		Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive(true);//Enable Obj_Update_Text
		Objective_Which_Is_Completed.transform.GetChild(0).gameObject.SetActive(true);//Enable the destroyling text....
		Invoke ("Disable_Obj_Panel",1f);
		
		if (NextObj) {
			
			NextObj.gameObject.SetActive (true);
			PointsCollection.Object = NextObj;
		}
		CancelInvoke ("TurnTowardsLaptop");
		OffComputer.gameObject.SetActive(false);
		PlayerControl.Instance.GetComponent<IK_Handler_Player> ().ActiveIK = true;
		PlayerControl.Instance.GetComponent<StateManager> ().ComputerHack = false;
		
		// Uses PlayerControl.Instance rather than the collider passed in, so the restore assumes
		// they are the same object.
		PlayerControl.Instance.GetComponent<Animator>().SetLayerWeight(1,0f);
		PlayerControl.Instance.speed = TempRunSpeed;
		PlayerControl.Instance.GetComponent<CharacterAudioManager> ().RunSoundFoot = true;
		if(DisableSecurtiySystem)
		{
			
			// Only cameras with a collider within 100 units of this objective are found and
			// disabled.
			Collider[] hitcolliders =Physics.OverlapSphere(transform.position,100f);
			for(int i=0;i<hitcolliders.Length;i++)
			{
				
				if(hitcolliders[i].GetComponent<SurvalanceCamera>())
				{
					print("Destroyed Model");
					hitcolliders[i].GetComponent<SurvalanceCamera>().DisableCameras();
				}
			}
		}
	}
	void Disable_Obj_Panel()
	{
		Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive(false);//Disable Obj_Update_Text
	}
	/// <summary>
	/// Setting timeScale to 0 also stops pending Invoke calls, which run on scaled time; that is
	/// why Disable_Obj_Panel is scheduled at 1 s and this at 2 s.
	/// </summary>
	void LevelComplete()
	{
		GameOverAndCompleteHandler.Instance.GameCompleteFunc();
		Time.timeScale = 0;
	}
	void ActiveBomb()
	{
		HandleShooting.Instance.FireEnabled = true;
		Bomb.transform.parent = null;
		// Takes the right hand's x and z but keeps the bomb's own height.
		Bomb.transform.position = new Vector3 (PlayerControl.Instance.RightHandPos.transform.position.x,Bomb.transform.position.y,PlayerControl.Instance.RightHandPos.transform.position.z);
		// Offsets 0.2 to the player's left and 0.5 forward, in the player's facing.
		Bomb.transform.position += PlayerControl.Instance.transform.TransformDirection (new Vector3(-0.2f,0,0.5f));
		Bomb.gameObject.SetActive (true);
	}
}
