/*
 * From one second after Start, ticks every EnemyAI found under this object about every 0.03
 * seconds. Each pass skips destroyed enemies, then starts a fresh coroutine.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI_Optimization : MonoBehaviour {

	public EnemyAI[] Enemies;


	// Use this for initialization
	void Start ()
	{
		Enemies = GetComponentsInChildren<EnemyAI>();
		Invoke("startCor",1);
	}

	void startCor ()
    {
    		StartCoroutine(TickEnemies());
    }
    IEnumerator TickEnemies()
    {
    	for (int i = 0; i < Enemies.Length; i++)
			{	
				if(Enemies[i]!=null){
					Enemies[i].Tick();
				}
			}
    	yield return new WaitForSeconds(0.03f);
    	StartCoroutine(TickEnemies());
    
    }
}
