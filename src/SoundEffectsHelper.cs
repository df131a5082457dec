/*
 * Plays the game's sound effects from one component reached through the static Instance. Player
 * and UI effects go through MakeSound, which plays each clip on audioSource and again as a
 * temporary clip at this object's position. Enemy callouts pick a volume from distance bands read
 * from EnemyAI.distance. MakeSound2 also restarts the EnableEnemySounds coroutine, which keeps
 * cycling six callouts through the shared calloutStep. MakeSound4 first cuts off a German
 * communication sound started by MakeSound3.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Simple singleton that can play sound effects
/// </summary>
public class SoundEffectsHelper : MonoBehaviour {
	/// <summary>
	/// Used only by the PlayClipAtPoint half of MakeSound. MakeSound2, 3 and 4 declare a local
	/// Volume that hides this field.
	/// </summary>
	static float Volume = 1;
	/// <summary>
	/// Cleared for two seconds after an RPG blast sound, so further blast requests in that window
	/// make no sound.
	/// </summary>
	bool RPGBlastOnlyOnce = true;

	public static SoundEffectsHelper Instance;
	
	public AudioClip Alright;
	public AudioClip AsYouWish;
	public AudioClip YesSir;
	public AudioClip Affirmative;

	public AudioClip Attack;
	public AudioClip EnemySpotted;

	public AudioClip ArrowRelease;
	
	public AudioClip Dead;

	public AudioClip Victory;
	public AudioClip GameOver;
	

	public AudioClip No;

	public AudioClip ClickSound;
	public AudioClip ActionSound;
	public AudioClip EnemySound_What;

	public AudioClip ButtonClick;

	public AudioClip RPGBlast;

	public AudioClip CarIn;
	public AudioClip CarOut;

	public AudioClip HeadShoot;

	public AudioClip Excelent;
	public AudioClip Nice;
	public AudioClip PlayerDieSound;


	public AudioClip HealthPickupSound;
	public AudioClip AmmoPickupSound;
	public AudioClip GoGoSound;
	public AudioClip DogBarkSound;
	public AudioClip EnemyDogBiteSound;

	public AudioClip Destroy1;
	public AudioClip Destroy2;

	public AudioClip StrangledSound;
	public AudioClip Die1;
	public AudioClip Die2;
	public AudioClip Die3;

	public AudioClip EnemyFire;
	public AudioClip OpenFire;
	public AudioClip GetDown;
	public AudioClip GoThere;
	public AudioClip CircleParameter;

	public AudioClip PunchingSound;
	public AudioClip KickSound;
	public AudioClip LastKickSound;

	public AudioClip cc_de_ya;
	public AudioClip no_c_nos;
	public AudioClip GermanCommuncationSound;

	[HideInInspector]
	public bool EnemySounds = true;

	AudioClip PrevClip;
	public AudioSource audioSource;


	int random1 = 0;
	/// <summary>
	/// Next enemy callout, 0 to 5. EnemySpotPlayer and EnableEnemySounds both read and write it, so
	/// they continue one shared sequence.
	/// </summary>
	int calloutStep = 0;

	void Awake()
	{
		// A later Awake on another copy replaces this reference.
		Instance = this;
	}

	public void MeeleDieSoundeffect()
	{
		// Invoke finds the method by its name string, so renaming Die1Effect silently stops this
		// delayed sound.
		Invoke("Die1Effect", 0.25f);
	}

	public void KickSoundEffect()
	{
		MakeSound(KickSound);
	}
	public void PunchingSoundEffect()
	{
		MakeSound(PunchingSound);
	}

	public void LastKickSoundEffect()
	{
		MakeSound(LastKickSound);
	}

	public void StrangledSoundEffect()
	{
		MakeSound(StrangledSound);
	}

	public void Die1Effect()
	{
		MakeSound(Die1);
	}
	public void Die2Effect()
	{
		MakeSound(Die2);
	}
	public void Die3Effect()
	{
		MakeSound(Die3);
	}



	public void GermanCommuncationSoundEffect()
	{
		// Remembered so the next MakeSound4 call cuts this sound off.
		GermanCommunicationClipRef = GermanCommuncationSound;

		MakeSound3(GermanCommuncationSound);
	}

	public void cc_de_yaEffect()
	{
		MakeSound2(cc_de_ya);
	}
    
	public void no_c_noEffect()
	{
		MakeSound2(no_c_nos);
	}
    public void EnemyFireEffect()
	{
		MakeSound2(EnemyFire);
	}

	public void OpenFireEffect()
	{
		MakeSound2(OpenFire);
	}

	public void GetDownEffect()
	{
		MakeSound2(GetDown);
	}

	public void GoThereEffect()
	{
		MakeSound2(GoThere);
	}

	public void CircleParameterEffect()
	{
		MakeSound2(CircleParameter);
	}

	public void cc_de_yaEffect2()
	{
		MakeSound4(cc_de_ya);
	}
    
	public void no_c_noEffect2()
	{
		MakeSound4(no_c_nos);
	}

	public void EnemyFireEffect2()
	{
		MakeSound4(EnemyFire);
	}

	public void OpenFireEffect2()
	{
		MakeSound4(OpenFire);
	}

	public void GetDownEffect2()
	{
		MakeSound4(GetDown);
	}

	public void GoThereEffect2()
	{
		MakeSound4(GoThere);
	}

	public void CircleParameterEffect2()
	{
		MakeSound4(CircleParameter);
	}
    


	public void Destroy1Effect()
	{
		MakeSound(Destroy1);	

	}

    
	public void Destroy2Effect()
	{
		MakeSound(Destroy2);	
	}

	public void DogBarkSoundEffect()
	{
		MakeSound(DogBarkSound);
	}


	public void EnemyDogBiteSoundEffect()
	{
		MakeSound(EnemyDogBiteSound);
	}

	public void GoGoSoundEffect()
	{
		MakeSound(GoGoSound);
	}

	public void HealthPickupSoundEffect()
	{
		MakeSound(HealthPickupSound);
	}

	public void AmmoPickupSoundEffect()
	{
		MakeSound(AmmoPickupSound);
	}

	public void HeadShootEffect()
    {
		MakeSound(HeadShoot);
		HeadShootObj.gameObject.SetActive(true);
		// HeadShootObj must be assigned. The reset is skipped while TextIncrementer.Instance tests
		// false.
		if(TextIncrementer.Instance)
		{
			TextIncrementer.Instance.Reset();
		}
	}

	public GameObject HeadShootObj;


	public void ExcelentEffect()
	{
		MakeSound(Excelent);
	}

	public void NiceEffect()
	{
		MakeSound(Nice);
	}

	public void CarInEffect()
	{
		MakeSound(CarIn);
	}

	public void CarOutEffect()
	{
		MakeSound(CarOut);
	}


	public void RPGBlastEffect()
	{
		// Plays at most once per two seconds: the flag is cleared here and restored by
		// ActiveRPGSound through a delayed Invoke.
		if (RPGBlastOnlyOnce) {
			MakeSound (RPGBlast);
			RPGBlastOnlyOnce = false;
			Invoke ("ActiveRPGSound", 2);
		}

	}

	void ActiveRPGSound()
	{
		RPGBlastOnlyOnce = true;
	}

	public void ButtonClickSoundEffect()
	{
		MakeSound(ButtonClick);
	}


	public void PlayerMovementSounds()
	{
		// Random.Range with int bounds excludes the upper bound, giving 0 to 3, so each of the
		// four acknowledgements has a one in four chance.
		int random = Random.Range (0, 4);

		if(random == 0)
		{
			MakeSound(Alright);
		}
		else if(random == 1)
		{
			MakeSound(AsYouWish);
		}
		else if(random == 2)
		{
			MakeSound(YesSir);
		}
		else
		{
			MakeSound(Affirmative);
		}
	}

	public void PlayerAttackSounds()
	{
		// The range gives 0, 1 or 2, so Attack plays one time in three and EnemySpotted two times
		// in three.
		int random = Random.Range (0, 3);

		if(random == 0)
		{
			MakeSound(Attack);
		}
		else
		{
			MakeSound(EnemySpotted);
		}

	}

	public void DeadSound()
	{
		MakeSound(Dead);
	}

	public void ArrowReleaseSound()
	{
		MakeSound (ArrowRelease);

	}

	public void VictorySound()
	{
		MakeSound(Victory);
	}

	public void GameOverSound()
	{
		MakeSound(GameOver);

	}

	public void NoSound()
	{
		MakeSound(No);
	}

	public void ClickSoundEffect()
	{
		MakeSound(ClickSound);
	}

	public void ActionSoundEffect()
	{
		MakeSound(ActionSound);
	}

	public void EnemySound_WhatEffect()
	{
		MakeSound(EnemySound_What);
	}

	public void PlayerDieSoundEffect()
	{
		MakeSound(PlayerDieSound);
	}

	private void MakeSound(AudioClip originalClip) 
	{ 
		// Compares the clip asset's name, not which field was passed, so any clip named Die1 or
		// Die2 plays at 0.6 on the source.
		if(originalClip.name == "Die1" || originalClip.name == "Die2") 
		{ 
			audioSource.PlayOneShot (originalClip, 0.6f);
		} 
		else 
		{ 
			audioSource.PlayOneShot (originalClip , 1);
		} 

		// Plays the same clip a second time from a temporary source at this object's position, at
		// the static Volume.
		AudioSource.PlayClipAtPoint(originalClip, transform.position, Volume); 
	}


	private void MakeSound2(AudioClip originalClip)
	{
		// StartCoroutine runs EnableEnemySounds up to its first yield straight away. That sets
		// EnemySounds to true and advances calloutStep before the next line sets the flag back to
		// false.
		HandlingEnemySounds (); 

		EnemySounds = false;
				

		float Volume = 0;

		// Volume by distance band: under 20 gives 1, 20 to 25 gives 0.65, over 25 to 30 gives 0.45,
		// over 30 to 35 gives 0.4, and anything else gives 0.3. For example, a distance of 28 gives 0.45.
		if(EnemyAI.distance<20f)
		{
			Volume = 1f;
		}
		else if(EnemyAI.distance>=20f && EnemyAI.distance<=25f)
		{
			Volume = 0.65f;
		}
		else if(EnemyAI.distance>25f && EnemyAI.distance<=30f)
		{
			Volume = 0.45f;
		}
		else if(EnemyAI.distance>30f && EnemyAI.distance<=35f)
		{
			Volume = 0.4f;
		}
		else
		{
			Volume = 0.3f;
		}

		audioSource.PlayOneShot (originalClip , Volume);
	}


	private AudioClip GermanCommunicationClipRef;

	private void MakeSound3(AudioClip originalClip)
	{
		// Same bands as MakeSound2 at lower levels. Beyond 35 the volume is 0, and for example a
		// distance of 22 gives 0.15.
		float Volume = 0;

		if(EnemyAI.distance<20f)
		{
			Volume = 0.3f;
		}
		else if(EnemyAI.distance>=20f && EnemyAI.distance<=25f)
		{
			Volume = 0.15f;
		}
		else if(EnemyAI.distance>25f && EnemyAI.distance<=30f)
		{
			Volume = 0.1f;
		}
		else if(EnemyAI.distance>30f && EnemyAI.distance<=35f)
		{
			Volume = 0.05f;
		}
		else
		{
			Volume = 0f;
		}

		audioSource.PlayOneShot (originalClip , Volume);
	}   

	private void MakeSound4(AudioClip originalClip)
	{
		if(GermanCommunicationClipRef!=null)  //TO DISABLE PREVIOUS PLAYING GERMAN COMMUNICATIIONS SOUNDS EFFECTS WHEN THEY SPOT THE PLAYER
		{
			// Turning this object's AudioSource off and back on stops what it is playing. Clearing
			// the reference limits this to once per German communication.
			GetComponent<AudioSource>().enabled = false; 
			GetComponent<AudioSource>().enabled = true; 
			GermanCommunicationClipRef = null;
		}

		float Volume = 0;

		if(EnemyAI.distance<20f)
		{
			Volume = 1f;
		}
		else if(EnemyAI.distance>=20f && EnemyAI.distance<=25f)
		{
			Volume = 0.65f;
		}
		else if(EnemyAI.distance>25f && EnemyAI.distance<=30f)
		{
			Volume = 0.45f;
		}
		else if(EnemyAI.distance>30f && EnemyAI.distance<=35f)
		{
			Volume = 0.4f;
		}
		else
		{
			Volume = 0.3f;
		}

		audioSource.PlayOneShot (originalClip , Volume);
	}   


	public void HandlingEnemySounds()
	{
		// Started by name so StopEnemySounds can stop it by the same name. A running chain is
		// stopped first, so one chain of callouts runs at a time.
		StopCoroutine("EnableEnemySounds");
		StartCoroutine("EnableEnemySounds");
	}

	public void StopEnemySounds()
	{
		StopCoroutine("EnableEnemySounds");

		// Stopping the coroutine leaves EnemySounds unchanged, so it is cleared here.
		EnemySounds = false;
	}

	public void EnemySpotPlayer()
	{
		// Plays the next callout through the MakeSound4 variants and advances the step, wrapping
		// from cc_de_ya back to GetDown.
		if(calloutStep == 0)
		{
			Instance.GetDownEffect2();
			calloutStep = 1;
		}
		else if(calloutStep == 1)
		{
			Instance.GoThereEffect2();
			calloutStep = 2;
		}
		else if(calloutStep == 2)
		{
			Instance.CircleParameterEffect2();
			calloutStep = 3;
		}
		else if(calloutStep == 3)
		{
			Instance.OpenFireEffect2();
			calloutStep = 4;
		}
		else if(calloutStep == 4)
		{
			Instance.no_c_noEffect2();
			calloutStep = 5;
		}
		else
		{
			Instance.cc_de_yaEffect2();
			calloutStep = 0;
		}
	}


	IEnumerator EnableEnemySounds()
	{
		EnemySounds = true;
		// Advancing before the wait means a chain started at step 2 plays OpenFire after 8
		// seconds, not CircleParameter. Steps of 5 or more fall to the last branch and reset to 0.
		calloutStep++;
		yield return new  WaitForSeconds(8f); 


		if(calloutStep == 0)
		{
			// Each callout goes through MakeSound2, which restarts this coroutine and bumps the
			// step. The assignment after the call overwrites that bump, so the chain moves one
			// callout per 8 seconds until StopEnemySounds stops it.
			GetDownEffect();
			calloutStep = 1;
		}
		else if(calloutStep == 1)
		{
			GoThereEffect();
			calloutStep = 2;
		}
		else if(calloutStep == 2)
		{
			CircleParameterEffect();
			calloutStep = 3;
		}
		else if(calloutStep == 3)
		{
			OpenFireEffect();
			calloutStep = 4;
		}
		else if(calloutStep == 4)
		{
			no_c_noEffect();
			calloutStep = 5;
		}
		else
		{
			cc_de_yaEffect();
			calloutStep = 0;
		}
	}

	public void CancelDifferentEnemySound()
	{
		CancelInvoke("DifferentEnemySound");
	}

	public void DifferentEnemySound2()
	{
		print ("DifferentEnemySound2");

		// Mutes enemy attack sounds through the shared EnemyAI flag for three seconds. Each call
		// schedules its own restore, so an earlier restore can end a later call's pause early.
		EnemyAI.AttackingSound = false;
		Invoke("EnableAttackingSound",3f);
	}

	void EnableAttackingSound()
	{
		EnemyAI.AttackingSound = true;
	}
}
