/*
 * Spawns enemies in waves at configured positions and declares the game complete once every wave
 * is cleared. Start switches the listed objects off or on, then starts the first wave after one
 * second. A coroutine spawns one enemy per position, set to chase the player or a fallback target.
 * Update watches the live enemy count and, once it reaches zero while nothing is spawning, starts
 * the next wave or schedules completion. Index and InstantiateEnemies are shared between Update
 * and the coroutine.
 */
using UnityEngine;
using System.Collections;

public class KillAllEnemies_EnemiesInstantiatingMission : MonoBehaviour {

	[System.Serializable]
	public class EnemiesInstantiation{
		public bool InstantiateEnemy;
		public GameObject[] PositionsOfInstantiation;
		public float DelayBetweenInstantation;

	}


	public EnemiesInstantiation[] enemiesInstantiation;
	public GameObject InstantiateEnemyObj;
	GameObject EnemyObj;
	public int Index;
	public bool InstantiateEnemies;
	public static KillAllEnemies_EnemiesInstantiatingMission Instance;

	public GameObject[] DisablingGameObjects;
	public GameObject[] EnablingGameObjects;

	public GameObject ifMachineGunner;

	// Use this for initialization
	void Start () {
		Instance = this;
		for (int i = 0; i < DisablingGameObjects.Length; i++) {
			DisablingGameObjects [i].gameObject.SetActive (false);
		}
		for (int i = 0; i < EnablingGameObjects.Length; i++) {
			EnablingGameObjects [i].gameObject.SetActive (true);
		}
		Invoke ("StartInstantiation", 1);
	}

	void StartInstantiation(){
		Index = 0;
		KillAllEnemiesInstantiateFunc ();
		EnemyAI.ActiveRange = 100000; 
	}

	// Update is called once per frame
	void Update () {
		// Index > 0 keeps Update idle until the first wave has finished spawning, and
		// InstantiateEnemies while a later wave is still spawning.
		if (EnemiesManager.instance.AllEnemies.Count < 1 && Index > 0 && !InstantiateEnemies) {
			if (Index < enemiesInstantiation.Length) {
				InstantiateEnemies = true;
				KillAllEnemiesInstantiateFunc ();
			} else {
				// Resetting Index to 0 makes Update's Index > 0 test fail from then on, so
				// GameComplete is scheduled only once.
				Index=0;
				Invoke ("GameComplete", 2);
			}
		}
		EnemyAI.ActiveRange = 100000; 
	}

	void GameComplete(){
		GameOverAndCompleteHandler.Instance.GameCompleteFunc ();
	}

	public void KillAllEnemiesInstantiateFunc()
	{
		
			StartCoroutine ("KillAllEnemiesInstantiating");
	
	}


	IEnumerator KillAllEnemiesInstantiating()
	{
		// With 3 positions and a delay of 2, a wave takes about 6 seconds, because the delay
		// follows the last spawn too.
		for (int i = 0; i < enemiesInstantiation [Index].PositionsOfInstantiation.Length; i++) {
			
			// chasing the player
			EnemiesManager.RunUpdate = false; 
			EnemyObj = Instantiate (InstantiateEnemyObj, enemiesInstantiation [Index].PositionsOfInstantiation [i].transform.position, Quaternion.identity);
			// Without a player, enemies target ifMachineGunner instead.
			if (PlayerControl.Instance != null) {
				EnemyObj.GetComponent<EnemyAI> ().target = PlayerControl.Instance.GetComponent<CharacterStats> ();
			} else {
				EnemyObj.GetComponent<EnemyAI> ().target = ifMachineGunner.GetComponent<CharacterStats> ();
			}
			EnemyObj.GetComponent<EnemyAI> ().ChangeAIBehaviour ("AI_State_Chase", 0.0f);
			EnemyObj.GetComponent<CharacterStats> ().alert = true;
			EnemyObj.GetComponent<CharacterStats> ().alertLevel = 100;
			EnemyObj.GetComponent<CharacterStats> ().run = true;
			EnemyObj.GetComponent<Animator> ().SetBool ("Alert", true);
			yield return new WaitForSeconds (enemiesInstantiation [Index].DelayBetweenInstantation);
			EnemyObj = null;

		}
		// Index advances only after the wave's last enemy spawns and its delay passes; then Update
		// may start the next wave.
		Index++;
		InstantiateEnemies = false;
	}
	bool OnlyOnce = true;
}
