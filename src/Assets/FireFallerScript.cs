using UnityEngine;
using System.Collections;

/// <summary>
/// Drops one fireball per frame until Drops is reached. After WaitTime it hands control to Greg and
/// deactivates itself.
/// </summary>
public class FireFallerScript : MonoBehaviour {
	public Component	FireFab;	//	The fireball component
	public int	Drops;			//	Maximum number of fireballs the Faller can drop
	int	Counter;				//	Counts the number of fireballs that have dropped
	public float[]	SpawnXs;	//	Range of X values where the fire things may spawn
	public float[]	SpawnYs;	//	Range of Y values where the fire things may spawn
	GameObject	LastDrop;		//	Last created fireball
	
	public GhostGregFightScript	Greg;//	When the falling is complete the falling objt informs Greg so he can start moving
	bool	Ended;//	For one use only when the falling is complete
	
	public	float	WaitTime;//	Ammount of time to wait before telling Greg to appear
	// Use this for initialization
	void Awake () {
		//	Setting the volume of the fab's audio source
		float Volumetrix = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
		// The volume is set on the prefab before the pool is created, so every pooled copy uses
		// 0.1 times SFXVolume.
		FireFab.GetComponent<AudioSource>().volume = Volumetrix;
		
		ObjectPool.CreatePool<Component>(FireFab);
	}
	void OnEnable(){
		// Resetting here lets a re-enabled faller drop a full new batch.
		Counter = 0;
		Ended = false;
	}
	// Update is called once per frame
	void Update () {
		RainMethod();
	}
	
	void RainMethod(){
		if(Counter < Drops){
			// SpawnXs and SpawnYs each need two entries, taken as the low and high bounds.
			ObjectPool.Spawn(FireFab, new Vector3(Random.Range(SpawnXs[0], SpawnXs[1]), Random.Range(SpawnYs[0], SpawnYs[1]), transform.position.z));
		  	if(Counter == Drops-1){
				LastDrop = GameObject.Find(FireFab.name + "(Clone)");
			}
		  Counter++;
		}else{	//	Once they are all done I make Greg move
			
			// Without this flag a new wait coroutine would start every frame after the last drop.
			if(Ended == false){
				StartCoroutine(WaitToMove());
				Ended = true;
			}
		}
	}
	
	IEnumerator WaitToMove(){
		yield return new WaitForSeconds(WaitTime);
		
		Greg.CurrFade = GhostGregFightScript.GhostMovingStates.Fading;
		Greg.CurrGhostState = GhostGregFightScript.GhostGregStates.Moving;
		gameObject.SetActive(false);
	}
}
