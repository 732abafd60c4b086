using UnityEngine;
using System.Collections;
using System.Collections.Generic;//Since I'm going to use a System.Colleciton----->This is known as a List
using System;

/// <summary>
/// Keeps the count of objects tagged SearchTag below MaxSmokes by spawning pooled smoke prefabs at
/// random points near BackSalserissimo, one at a time after a random delay.
/// </summary>
public class SalseroSmokeManagerScr : MonoBehaviour {
	public int MaxSmokes;//This helps to keep track of how many are allowed within the screen at any given time. This is a constant, while the other intergers rely on the amount penetrating the MaxSmokes
	//---------------Spawn Spitters----------------
	public Component[] SmokeFabs;//This helps to pick at random the Smokes to become spitted.
	public GameObject BackSalserissimo;//This is used to get the transfor of the Backsalseriisimo to help serve as the reference point to where to spawn
	//---------Ranges for Spawning Smokes-------------
		public float MinSpawnX;//Min X spawn point
		public float MaxSpawnX;//Max X spawn point
		private float MiddleX;//This is done to help figure out what X position to spawn from
	public float MinSpawnY;//minimum Y spawn point
	public float MaxSpawnY;//Maximum Y spawn point
	public float OffsetFromSalsero;//This is the 'Z' position toward where the Smoke will spawn
	//-------Checking if BackSaleroHasSmokes------
		public string SearchTag="Silver Key";//I made SalseroSmoke's carry this tag from the get-go, so this will automatically work without issue/
	//-------------Controllers------------------
	public float MinWaitTime = 0.1f;//Incase this has to be done twice at the last critical state of salsero
	public float MaxWaitTime = 0.4f;//This is done to ensure that it doesn't spawn all at once
		private float MaxTimeHolder;
	private bool CreatedPools;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	void OnEnable()
	{//This was the only quick way to enact the code required to connect the desired scriipt with the actual prafabbed objects.
		if(CreatedPools==false)
		{//Technically, this WILL automatically re-prafab the objectpool, but I'll let it do it just once, for good measure.
			// Smokes spawned at or right of this midpoint travel left and the rest travel right,
			// e.g. MinSpawnX -4 and MaxSpawnX 6 give MiddleX 1.
			MiddleX = (MinSpawnX + MaxSpawnX)/2;
			for(int i=0;i<SmokeFabs.Length;i++)
			{//This basically makes sure that the Object Pool is created for all of the Smokes
				ObjectPool.CreatePool(SmokeFabs[i]);
			}
		}
		// The first spawn in Update waits a random MinWaitTime..MaxWaitTime seconds after
		// enabling.
		MaxTimeHolder = Time.time+ UnityEngine.Random.Range(MinWaitTime,MaxWaitTime);
	}
	
	IEnumerator WaitToSpawnSmoke()
	{
		// Fixed gap between chained spawns of this coroutine.
		yield return new WaitForSeconds (0.2f);//"Wishing Well Cooldown"
		// Smokes are counted by tag on every call, so a smoke only counts toward MaxSmokes if it
		// carries SearchTag.
		GameObject[] Taggeds = GameObject.FindGameObjectsWithTag (SearchTag);
		if (Taggeds.Length < MaxSmokes) {
			//Determine the position
			Vector3 SpawnPos = new Vector3(
				UnityEngine.Random.Range(MinSpawnX,MaxSpawnX) ,//X
				UnityEngine.Random.Range(MinSpawnY,MaxSpawnY) ,
				BackSalserissimo.transform.position.z-UnityEngine.Random.Range(0,OffsetFromSalsero)
			);
			//Determine Which Slection to Spawn From
			int Chooser = Trackingtong.RandomizerMethod(SmokeFabs.Length, 0, SmokeFabs.Length*2000, 0);
			//Determine the orientation/Movement
			//Determine the inital position
			if (SpawnPos.x >= MiddleX) {
				// The direction is written on the prefab before spawning so the spawned copy
				// starts with it.
				SmokeFabs[Chooser].GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingLeft;
			} else {
				SmokeFabs[Chooser].GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingRight;
			}
			//Spawn the destined smoke
			ObjectPool.Spawn(SmokeFabs[Chooser] ,SpawnPos);
			// Chains itself every 0.2 s until the tagged count reaches MaxSmokes, then stops.
			StartCoroutine(WaitToSpawnSmoke());//This is done after the rest of the Method IS performed.ä
		}
	}
	/// <summary>
	/// Spawns one smoke with no MaxSmokes check, for a smoke that has reached its destination.
	/// </summary>
	public void SpawnSmokeOnDispM()
	{//Method called by SalseroSmoke Scirpt after it arrives at itls destination
		//Determine the position
		Vector3 SpawnPos = new Vector3(
			UnityEngine.Random.Range(MinSpawnX,MaxSpawnX) ,//X
			UnityEngine.Random.Range(MinSpawnY,MaxSpawnY) ,
			BackSalserissimo.transform.position.z-UnityEngine.Random.Range(0,OffsetFromSalsero)
		);
		//Determine Which Slection to Spawn From
		int Chooser = 0;
		// With a single prefab the index is 0 and the randomizer is not called.
		if (SmokeFabs.Length > 1) {
			Chooser = Trackingtong.RandomizerMethod (SmokeFabs.Length, 0, SmokeFabs.Length * 2000, 0);
		} else {
			Chooser = 0;
		}
		//Determine the orientation/Movement
		//Determine the inital position
		if (SpawnPos.x >= MiddleX) {
			SmokeFabs[Chooser].GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingLeft;
		} else {
			SmokeFabs[Chooser].GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingRight;
		}
		//Spawns the Smoke
		Component SpawnedSmoke = ObjectPool.Spawn(SmokeFabs[Chooser] ,SpawnPos);
		// The direction is also copied onto the spawned instance, so it does not depend on the
		// pool copying prefab values into a reused object.
		SpawnedSmoke.GetComponent<SalseroSmokeScr>().Direction = SmokeFabs[Chooser].GetComponent<SalseroSmokeScr>().Direction;
	}
		
	void Update()
	{
		// The float overload of Random.Range gives a depth between BackSalserissimo's z minus
		// OffsetFromSalsero and its z, e.g. z 10 and offset 2 give 8..10.
		if(Time.time > MaxTimeHolder)
		{
			GameObject[] Taggeds = GameObject.FindGameObjectsWithTag (SearchTag);
			if (Taggeds.Length < MaxSmokes) {
				//Determine the position
				Vector3 SpawnPos = new Vector3(
					UnityEngine.Random.Range(MinSpawnX,MaxSpawnX) ,//X
					UnityEngine.Random.Range(MinSpawnY,MaxSpawnY) ,
					BackSalserissimo.transform.position.z-UnityEngine.Random.Range(0,OffsetFromSalsero)
				);
				//Determine Which Slection to Spawn From
				int Chooser = Trackingtong.RandomizerMethod(SmokeFabs.Length, 0, SmokeFabs.Length*2000, 0);
				//Determine the orientation/Movement
				//Determine the inital position
				if (SpawnPos.x >= MiddleX) {
					SmokeFabs[Chooser].GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingLeft;
				} else {
					SmokeFabs[Chooser].GetComponent<SalseroSmokeScr>().Direction = SalseroSmokeScr.Directions.GoingRight;
				}
				//Spawn the destined smoke
				Component SpawnedSmoke = ObjectPool.Spawn(SmokeFabs[Chooser] ,SpawnPos);
				SpawnedSmoke.GetComponent<SalseroSmokeScr>().Direction = SmokeFabs[Chooser].GetComponent<SalseroSmokeScr>().Direction;
				// The timer is only pushed forward after a spawn, so at the cap this check runs
				// every frame until a smoke goes away.
				MaxTimeHolder = Time.time + UnityEngine.Random.Range(MinWaitTime,MaxWaitTime);
			}
		}
	}
}
