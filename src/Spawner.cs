/*
 * Times creature spawns: EnCreate arms a random countdown, and each expiry places a hole prefab at
 * one of the first 30 posSpawn1 points. After 30 holes the next spawn is a big boss at one of two
 * fixed points, and the count starts over. DisCreate stops the countdown; both arrive as messages.
 */
using UnityEngine;

public class Spawner : MonoBehaviour 
{
	public Transform prefabHole; // Prefab mummy hole
	public Transform prefabBigBoss; // Prefab big boss mummy
	
	public Transform posSpawnBigBoss1;
	public Transform posSpawnBigBoss2;
	
	// Spawn Time
	public float spawnTime;
	public float spawnTimeRandom;
	// Timer
	private float spawnTimer;
	
	/// <summary>
	/// Must hold at least 30 transforms, since indices 0 to 29 are drawn.
	/// </summary>
	public Transform[] posSpawn1;
	
	private bool canCreate = false;
	/// <summary>
	/// Holes placed since the last big boss; at 30 the next spawn is a big boss and it returns to
	/// 0.
	/// </summary>
	private int mummyCount = 0;
	
	/// <summary>
	/// Gate for the countdown; ResetSpawnTimer sets it and DisCreate clears it.
	/// </summary>
	private bool isUpdate = false;
	
	void Awake () 
	{
	}

	void Update () 
	{
		if(isUpdate)
		{
			// A timer at 0 means stopped, which is how a spawn made after creation was disabled
			// ends the loop.
			if(spawnTimer > 0) 
			{
				spawnTimer -= Time.deltaTime;
				if(spawnTimer <= 0)
				{
					if(mummyCount < 30)
					{
						// Integer Random.Range excludes its upper bound, so this picks 0 to 29.
						int rand1 = Random.Range(0,30); 
						Vector3 pos1 = new Vector3(); 
						
						switch(rand1)
						{
							case 0 : pos1 = posSpawn1[rand1].position; break;
							case 1 : pos1 = posSpawn1[rand1].position; break;
							case 2 : pos1 = posSpawn1[rand1].position; break;
							case 3 : pos1 = posSpawn1[rand1].position; break;
							case 4 : pos1 = posSpawn1[rand1].position; break;
							case 5 : pos1 = posSpawn1[rand1].position; break;
							case 6 : pos1 = posSpawn1[rand1].position; break;
							case 7 : pos1 = posSpawn1[rand1].position; break;
							case 8 : pos1 = posSpawn1[rand1].position; break;
							case 9 : pos1 = posSpawn1[rand1].position; break;
							case 10 : pos1 = posSpawn1[rand1].position; break;
							case 11 : pos1 = posSpawn1[rand1].position; break;
							case 12 : pos1 = posSpawn1[rand1].position; break;
							case 13 : pos1 = posSpawn1[rand1].position; break;
							case 14 : pos1 = posSpawn1[rand1].position; break;
							case 15 : pos1 = posSpawn1[rand1].position; break;
							case 16 : pos1 = posSpawn1[rand1].position; break;
							case 17 : pos1 = posSpawn1[rand1].position; break;
							case 18 : pos1 = posSpawn1[rand1].position; break;
							case 19 : pos1 = posSpawn1[rand1].position; break;
							case 20 : pos1 = posSpawn1[rand1].position; break;
							case 21 : pos1 = posSpawn1[rand1].position; break;
							case 22 : pos1 = posSpawn1[rand1].position; break;
							case 23 : pos1 = posSpawn1[rand1].position; break;
							case 24 : pos1 = posSpawn1[rand1].position; break;
							case 25 : pos1 = posSpawn1[rand1].position; break;
							case 26 : pos1 = posSpawn1[rand1].position; break;
							case 27 : pos1 = posSpawn1[rand1].position; break;
							case 28 : pos1 = posSpawn1[rand1].position; break;
							case 29 : pos1 = posSpawn1[rand1].position; break;
							case 30 : pos1 = posSpawn1[rand1].position; break;
						}
						
						// Zeroed before ResetSpawnTimer so that, with creation disabled, the timer
						// stays stopped.
						spawnTimer = 0;
						Instantiate(prefabHole,pos1,Quaternion.identity);
						mummyCount++;
					}
					else
					{
						// Picks 1 or 2.
						int rand2 = Random.Range(1,3);
						Vector3 pos2 = new Vector3();
						
						switch(rand2)
						{
							case 1 : pos2 = posSpawnBigBoss1.position; break;
							case 2 : pos2 = posSpawnBigBoss2.position; break;
						}
						
						spawnTimer = 0;
						Instantiate(prefabBigBoss,pos2,Quaternion.identity);

						mummyCount = 0;
					}
					
					ResetSpawnTimer();
				}
			}
		}				
	}
	
	void ResetSpawnTimer()
	{
		if(canCreate)
		{
			// Float Random.Range: spawnTime 2 and spawnTimeRandom 1.5 give Range(0,150)/100, a
			// delay of 2 to 3.5 seconds. A total of 0 leaves the countdown stopped.
			spawnTimer = spawnTime + Random.Range(0,spawnTimeRandom*100)/100;
			isUpdate = true;
		}
	}
	
	void EnCreate()
	{
		canCreate = true;
		ResetSpawnTimer();
		// Each enable starts a fresh 30-hole cycle before the next big boss.
		mummyCount = 0;
	}
	
	void DisCreate()
	{
		canCreate = false;
		// spawnTimer is left as it is; the next EnCreate overwrites it.
		isUpdate = false;
	}
}
