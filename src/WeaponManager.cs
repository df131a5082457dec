/*
 * Builds the player's loadout from two saved selections and switches the active weapon, pushing
 * its data into the shooting, IK, animator and HUD components. Init runs once: it maps each
 * PlayerPrefs value to an index into Weapons, adds those two entries to AvailableWeapons, hides
 * every model and selects the starting slot. SwitchWeapon turns a slot number into a weapon and
 * hands it to SwitchWeaponWithTargetWeapon, which hides the previous weapon, sets up pistol or
 * rifle handling by weaponID, copies stats into HandleShooting and refreshes the ammo text and
 * icon. Init must run first, because it assigns handleShooting and Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponManager : MonoBehaviour
{
    public int MaxWeapons;
	/// <summary>
	/// Every entry needs a weaponModel, since DisableAllWeapons deactivates each one without a null
	/// check.
	/// </summary>
	public List<WeaponReferenceBase> Weapons = new List<WeaponReferenceBase>();
	/// <summary>
	/// The loadout that SwitchWeapon indexes into; Weapons is only used to fill it.
	/// </summary>
	public List<WeaponReferenceBase> AvailableWeapons = new List<WeaponReferenceBase>();
    /// <summary>
    /// During Init this is an index into Weapons; after each SwitchWeapon it is a slot in
    /// AvailableWeapons.
    /// </summary>
    public int WeaponIndex;
	/// <summary>
	/// Cleared on the first switch, so only later switches trigger the change-weapon animation and
	/// aim reset.
	/// </summary>
	private bool FirstTime = true;

    private IK_Handler_Player playerIK;
    
	[HideInInspector] public int counter;
	
	private WeaponReferenceBase currentWeapon;
	/// <summary>
	/// Assigned only in Init when ActiveIK is set; every switch writes into it.
	/// </summary>
	private HandleShooting handleShooting;

	public static WeaponManager Instance;

    public GameObject CanvasWeaponText;
    public GameObject CanvasWeaponImage;

	[System.Serializable]
	public class WeaponReferenceBase
	{
		public string weaponID;
		public GameObject weaponModel;
		public Animator modelAnimator;

		public GameObject ikHolder;
        
        /// <summary>
        /// For rifle-group weapons, child 0 becomes the right and child 1 the left shoulder IK
        /// target.
        /// </summary>
        public GameObject IkHolderWithoutAim;
        
		public ParticleSystem[] muzzle;
		public GameObject muzzleLight;
		public Transform bulletSpawner;
		public Transform casingSpawner;

		public WeaponStats weaponStats;
		public GameObject casingPrefab;

		public int carryingAmmo;

        public int maxAmmo;
        
		/// <summary>
		/// The code reads twoHandedWeapon.weaponModel without checking twoHandedWeapon itself for
		/// null; a null weaponModel means there is no second gun.
		/// </summary>
		public TwoHandedWeapon twoHandedWeapon;

        public GameObject pickablePrefab;
        public bool LightWeightWeapon;
        public bool WeaponLeftHand;
        public float Damage;
        public bool NotAutomatic;

        public GameObject CoverLeftHand;
    }

	[System.Serializable]
	public class TwoHandedWeapon
	{
        public GameObject weaponModel;
		public Animator modelAnimator;
		public ParticleSystem[] muzzle;
		public GameObject muzzleLight;
		public Transform bulletSpawner;
		public Transform casingSpawner;
		public GameObject casingPrefab;
	}

	[System.Serializable]
	public class WeaponStats
	{
		public int curBullets;
		public int maxBullets;
		public float fireRate;
		public AudioSource shootSound;
	}

    public void Init()
    {
        Instance = this;
        playerIK = GetComponent<IK_Handler_Player>();
        
        // Without active IK nothing is set up and AvailableWeapons stays as it was.
        if(playerIK.ActiveIK)
        {
            handleShooting = GetComponent<HandleShooting>();

            // SWeaponSelectedIndex values 1 to 5 pick Weapons 0 to 4; any other value, including
            // the 0 PlayerPrefs returns for a missing key, keeps WeaponIndex unchanged.
            if(PlayerPrefs.GetInt("SWeaponSelectedIndex") == 1)
            {
                WeaponIndex = 0;
            }
            else if(PlayerPrefs.GetInt("SWeaponSelectedIndex") == 2)
            {
                WeaponIndex = 1;
            }
            else if (PlayerPrefs.GetInt("SWeaponSelectedIndex") == 3)
            {
                WeaponIndex = 2;
            }
            else if (PlayerPrefs.GetInt("SWeaponSelectedIndex") == 4)
            {
                WeaponIndex = 3;
            }   
            
            if(PlayerPrefs.GetInt("SWeaponSelectedIndex") == 5)
            {
                WeaponIndex = 4;
            }


            AvailableWeapons.Add(Weapons[WeaponIndex]);


           

            // WeaponSelectedIndex values 1 to 12 map through a fixed table, e.g. 4 gives
            // Weapons[6] and 5 gives Weapons[17]; other values keep the first slot's index.
            if(PlayerPrefs.GetInt("WeaponSelectedIndex") == 1)
            {
                 WeaponIndex = 11;
            }
            else if(PlayerPrefs.GetInt("WeaponSelectedIndex") == 2)
            {
                WeaponIndex = 12;
            }
             else if(PlayerPrefs.GetInt("WeaponSelectedIndex") == 3)
            {
                WeaponIndex = 13;
            }
            else if(PlayerPrefs.GetInt("WeaponSelectedIndex") == 4)
            {
                WeaponIndex = 6;
            }
            else if(PlayerPrefs.GetInt("WeaponSelectedIndex") == 5)
            {
                WeaponIndex = 17;
            }
            else if(PlayerPrefs.GetInt("WeaponSelectedIndex") == 6)
            {
                WeaponIndex = 7;
            }

            else if(PlayerPrefs.GetInt("WeaponSelectedIndex") == 7)
            {
                WeaponIndex = 8;
            }

            else if(PlayerPrefs.GetInt("WeaponSelectedIndex") == 8)
            {
                WeaponIndex = 15;
            }

            else if(PlayerPrefs.GetInt("WeaponSelectedIndex") == 9)
            {
                WeaponIndex = 9;
            }
            else if(PlayerPrefs.GetInt("WeaponSelectedIndex") == 10)
            {
                WeaponIndex = 16;
            }
            else if(PlayerPrefs.GetInt("WeaponSelectedIndex") == 11)
            {
                WeaponIndex = 10;
            }
            else if(PlayerPrefs.GetInt("WeaponSelectedIndex") == 12)
            {
                WeaponIndex = 14;
            }

            // With an empty list beforehand, slot 0 now holds the first selection and slot 1 the
            // second.
            AvailableWeapons.Add(Weapons[WeaponIndex]);
            
            DisableAllWeapons();

            // Otherwise WeaponIndex still holds a Weapons index; SwitchWeapon resets any value
            // past the last slot, e.g. 11 with two slots, to 0.
            if (PlayerPrefs.GetInt("LevelSelected") == 1)
            {
                SwitchWeapon(0);
            }
            else
            {
                SwitchWeapon(WeaponIndex);
                ButtonController.NextWeapon = true;
            }
         
          
        }
       
       
    }

    void DisableAllWeapons()
    {
		for (int i = 0; i < Weapons.Count; i++)
		{
			Weapons[i].weaponModel.SetActive(false);
		}
	}

	/// <summary>
	/// Resets aim weights, forces animator layer 1 to full weight and sets the ChangeWeapon flag
	/// before the actual swap, then records the slot.
	/// </summary>
	public void SwitchWeapon(int desiredIndex)
	{
		if(StateManager.Instance != null && StateManager.Instance.inCover)
		{
			AnimationControl.Instance.anim.SetBool("WeaponChangeInCover", true);
		}
		else
        {
			AnimationControl.Instance.anim.SetBool("WeaponChangeInCover", false);
		}
		
		IK_Handler_Player.Instance.targetAimWeight = 0f;
        IK_Handler_Player.Instance.inCovreLeftHand = 0;
        
        IK_Handler_Player.Instance.curAimWeight = 0f;
        AnimationControl.Instance.anim.SetLayerWeight(1,1);
        AnimationControl.Instance.anim.SetBool("ChangeWeapon",true);
		
        // Only indexes above the last slot fall back to slot 0.
        if(desiredIndex > AvailableWeapons.Count - 1)
        {
            desiredIndex = 0;
            WeaponIndex = 0;
        }

		// Gets the first available entry with the same ID, which is the slot's own entry unless an
		// earlier one shares its ID.
		WeaponReferenceBase newWeapon = ReturnWeaponWithID(AvailableWeapons[desiredIndex].weaponID);

		SwitchWeaponWithTargetWeapon(newWeapon);

		WeaponIndex = desiredIndex;
	}

	/// <summary>
	/// Linear search with ordinal string comparison; returns null when nothing matches, but callers
	/// here pass IDs taken from AvailableWeapons.
	/// </summary>
	public WeaponReferenceBase ReturnWeaponWithID(string weaponID)
	{
		WeaponReferenceBase targetWeapon = null;

		for (int i = 0; i < AvailableWeapons.Count; i++)
		{
			if (String.Equals(AvailableWeapons[i].weaponID, weaponID))
			{
				targetWeapon = AvailableWeapons[i];
				break;
			}
		}

		return targetWeapon;
	}

	public WeaponReferenceBase ReturnCurrentWeapon()
	{
		return currentWeapon;
	}

    /// <summary>
    /// Invoked by name for the delayed case, so it reads the newWeapon field at call time rather
    /// than a captured argument.
    /// </summary>
    void ActiveWeaponModel()
    {
        newWeapon.weaponModel.gameObject.SetActive(true);
    }

 

    [HideInInspector] public WeaponReferenceBase newWeapon;

	/// <summary>
	/// Hides the old weapon, configures locomotion and IK by weapon group, copies the weapon's data
	/// into HandleShooting, shows the model and updates the HUD.
	/// </summary>
	public void SwitchWeaponWithTargetWeapon(WeaponReferenceBase targetWeapon)
	{
        if (currentWeapon != null && currentWeapon.weaponModel != null)//disable current weapon before enabling new weapon model
        {
			currentWeapon.weaponModel.SetActive(false);
            currentWeapon.ikHolder.SetActive(false);
            if (currentWeapon.twoHandedWeapon.weaponModel != null)
            {
				currentWeapon.twoHandedWeapon.weaponModel.SetActive(false);
			}
		}

        // Drops any delayed activation still pending from an earlier switch, so at most the one
        // scheduled below remains.
        CancelInvoke("ActiveWeaponModel");

        newWeapon = targetWeapon;
        
        // Pistol group; an ID in neither list skips locomotion, aim-speed and shoulder IK setup
        // entirely.
        if (newWeapon.weaponID == "Colt" || newWeapon.weaponID == "Walther" || newWeapon.weaponID == "Mauser" || newWeapon.weaponID == "Makarov" || newWeapon.weaponID == "Luger")
        {
            if(!FirstTime)
            { 
                IK_Handler_Player.Instance.targetAimWeight = 0f;
                    IK_Handler_Player.Instance.curAimWeight = 0;
                    AnimationControl.Instance.anim.SetLayerWeight(1, 1);
                    // While lying down the ChangeWeapon state is not played directly; only its
                    // bool is set.
                    if (!StateManager.Instance.layingdown)
                    {
                        AnimationControl.Instance.anim.Play("Empty");
                        AnimationControl.Instance.anim.Play("ChangeWeapon");

                    }
                    AnimationControl.Instance.anim.SetBool("ChangeWeapon", true);
            }
			

            FirstTime = false;

            PistolLocomotion();
           
            ButtonController.Instance.TwoGunButtonObj.gameObject.SetActive(true);

            IK_Handler_Player.CurAimWeightSpeed = 2;

            IK_Handler_Player.TwoHandedWeapon = false;

            // The second pistol is shown only when the weapon is flagged for the left hand, and
            // only then is IK told it is two-handed.
            if (newWeapon.twoHandedWeapon.weaponModel != null)
            {
                if (newWeapon.WeaponLeftHand)
                {
                    newWeapon.twoHandedWeapon.weaponModel.SetActive(true);
                    IK_Handler_Player.TwoHandedWeapon = true;
                }
             
            }

            IK_Handler_Player.TargetWieghtInverse = false;
        }
        else if (newWeapon.weaponID == "Thomson" || newWeapon.weaponID == "BSMG" || newWeapon.weaponID == "STG44" || newWeapon.weaponID == "Sniper" || newWeapon.weaponID == "Sniper(K98)" || newWeapon.weaponID == "Bozoka" || newWeapon.weaponID == "M1Grand" || newWeapon.weaponID == "M4Rifle" || newWeapon.weaponID == "M4" || newWeapon.weaponID == "MG42" || newWeapon.weaponID == "Bar" || newWeapon.weaponID == "Fg42" || newWeapon.weaponID == "Mp40")
        {
            if(!FirstTime)
            {
                IK_Handler_Player.Instance.targetAimWeight = 0f;
                IK_Handler_Player.Instance.curAimWeight = 0;
                AnimationControl.Instance.anim.SetLayerWeight(1, 1);
                var x = StateManager.Instance.layingdown;
                AnimationControl.Instance.anim.SetBool("ChangeWeapon", true);
            }
			

            FirstTime = false;

            RifleLocomotion();

            ButtonController.Instance.TwoGunButtonObj.gameObject.SetActive(false);

            IK_Handler_Player.CurAimWeightSpeed = 3;
            
            IK_Handler_Player.TwoHandedWeapon = true;

            // IkHolderWithoutAim must have at least two children, right target first.
            IK_Handler_Player.Instance.RightShoulderIkHandler = newWeapon.IkHolderWithoutAim.transform.GetChild(0).gameObject;
            IK_Handler_Player.Instance.LeftShoulderIkHandler = newWeapon.IkHolderWithoutAim.transform.GetChild(1).gameObject;

            IK_Handler_Player.TargetWieghtInverse = true;

            // Runs after both shoulder targets are assigned so init sees the new ones.
            IK_Handler_Player.Instance.init();

        }


        // Only the two sniper IDs show the zoom button; every other weapon hides it.
        if (newWeapon.weaponID == "Sniper" || newWeapon.weaponID == "Sniper(K98)")
        {
            ButtonController.Instance.SniperZoomButton.gameObject.SetActive(true);
        }
        else
        {
            ButtonController.Instance.SniperZoomButton.gameObject.SetActive(false);

        }


        //Enable weapon ik handler
        if (newWeapon.ikHolder != null)
        {
			newWeapon.ikHolder.SetActive(true);
		}
        
        // HandleShooting receives copies of the current values; later changes to its counts do not
        // flow back into weaponStats here.
        handleShooting.fireRate = newWeapon.weaponStats.fireRate;

        if (newWeapon.ikHolder != null)
        {
            handleShooting.weaponAnim = newWeapon.ikHolder.GetComponent<Animator>();
        }
        
		handleShooting.bulletSpawnPoint = newWeapon.bulletSpawner;

		handleShooting.curBullets = newWeapon.weaponStats.curBullets;

		handleShooting.magazineBullets = newWeapon.weaponStats.maxBullets;

        handleShooting.caseSpawn = newWeapon.casingSpawner;

        handleShooting.muzzle = newWeapon.muzzle;
        // The muzzle light starts off before it is handed over.
        newWeapon.muzzleLight.SetActive(false);
        handleShooting.muzzleLight = newWeapon.muzzleLight;

        handleShooting.GunSound = newWeapon.weaponStats.shootSound;
        handleShooting.carryingAmmo = newWeapon.carryingAmmo;

		// In cover, or with no StateManager, the model appears after 0.5 s instead of immediately.
		if (newWeapon.weaponModel)
        {
            if(StateManager.Instance != null && !StateManager.Instance.inCover)
            {
                ActiveWeaponModel();
            }
            else
            {
                Invoke("ActiveWeaponModel", 0.5f);
            }
		}

        // Without a second gun these fields keep whatever a previous weapon set.
        if(newWeapon.twoHandedWeapon.weaponModel != null)
        {
            handleShooting.bulletSpawnPoint2 = newWeapon.twoHandedWeapon.bulletSpawner;

            handleShooting.caseSpawn2 = newWeapon.twoHandedWeapon.casingSpawner;
            handleShooting.casingPrefab2 = newWeapon.twoHandedWeapon.casingPrefab;

            handleShooting.muzzle2 = newWeapon.twoHandedWeapon.muzzle;

            handleShooting.muzzleLight2 = newWeapon.twoHandedWeapon.muzzleLight;
        }
        
		// Recorded so the next switch knows which model and IK holder to hide.
		currentWeapon = newWeapon;
		
        // Shows loaded over carried ammo, e.g. curBullets 30 and carryingAmmo 90 give "30/90".
        CanvasWeaponText.GetComponent<Text>().text = newWeapon.weaponStats.curBullets + "/" + newWeapon.carryingAmmo;
        
		// Exactly the icon child whose name equals weaponID is shown; all others are hidden.
		for (int i = 0; i < CanvasWeaponImage.transform.childCount; i++)
		{
			if(CanvasWeaponImage.transform.GetChild(i).gameObject.name == newWeapon.weaponID)
			{
				CanvasWeaponImage.transform.GetChild(i).gameObject.SetActive(true);
			}
            else
            {
				CanvasWeaponImage.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
    
	/// <summary>
	/// Re-runs the full switch for the current slot, including IK and animation resets, then
	/// rewrites the ammo text.
	/// </summary>
	public void UpdateCanvasBullets()
	{
        SwitchWeaponWithTargetWeapon(ReturnWeaponWithID(AvailableWeapons[WeaponIndex].weaponID));
        CanvasWeaponText.GetComponent<Text>().text = ReturnCurrentWeapon().weaponStats.curBullets + "/" + ReturnCurrentWeapon().carryingAmmo;
    }

    /// <summary>
    /// The pistol and rifle locomotion bools are always set as a pair so only one is true.
    /// </summary>
    void PistolLocomotion()
    {
        AnimationControl.Instance.GetComponent<Animator>().SetBool("RifleLocomotion",false);

        AnimationControl.Instance.GetComponent<Animator>().SetBool("PistolLocomotion", true);
    }

    void RifleLocomotion()
    {
        AnimationControl.Instance.GetComponent<Animator>().SetBool("PistolLocomotion", false);

        AnimationControl.Instance.GetComponent<Animator>().SetBool("RifleLocomotion", true);
    }


}
