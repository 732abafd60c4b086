/*
 * Moves a pooled projectile along MoveVect at a random speed chosen on enable, and while it flies
 * it may drop lighter objects at random intervals. It explodes when it touches the player, when a
 * linecast ahead hits an object tagged "ForestLeaves", or when its lifetime of Values[4] seconds
 * runs out. Values[3] holds the current time, Values[0] the lifetime end and Values[1] the time of
 * the next lighter roll. Exploding spawns particles, plays the sound and returns the object to the
 * pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class GregStompShockwaveScr : MonoBehaviour {
	public GameObject PlayerS;
	private Explore_Movement Explorer;
	public int Damage;
	public float ExplRadius;
	public float ExplForce;
	public Component CrashParticles;
	public Component LighterFab;
	public Vector3 MoveVect;
	RaycastHit Hitts;
	public AudioClip ExplodeSound;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnTriggerEnter(Collider Detektor){
		// The player is damaged before the explosion recycles this object.
		if(Detektor.gameObject == PlayerS){
			Trackingtong.PlayerDamageAndExplosionToss(this.transform.position, PlayerS, Damage, ExplForce, ExplRadius);
			ExplodeMeM();
		}
	}

	void OnEnable(){
		// A null Explorer marks the first enable, so the pools and player lookup are set up once.
		if(Explorer == null){
			ObjectPool.CreatePool(CrashParticles);
			ObjectPool.CreatePool(LighterFab);
			PlayerS = Trackingtong.PlayerFindingMethod3();		
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		// The velocity is reset because a pooled object keeps its old velocity between uses.
		rigidbody.velocity = Vector3.zero;
		Values[3].ParamValue = Time.time;
		Values[0].ParamValue = Values[3].ParamValue + Values[4].ParamValue;
		Values[1].ParamValue = Values[3].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
		Values[2].ParamValue = Values[3].ParamValue + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
		rigidbody.velocity = MoveVect * Random.Range(Values[11].ParamValue, Values[12].ParamValue);
	}

	void Update () {
		Values[3].ParamValue = Time.time;
		LightersSpawnerM();
		FailsafeM();
		EndCheckCastingM();
	}

	void LightersSpawnerM(){
		if(Values[3].ParamValue > Values[1].ParamValue){
			// Random.Range(0, 100000) gives 0–99999, so Values[9] works as a percent: with 25 the
			// threshold is 25000, a chance of about one in four.
			if(Random.Range(0, 100000) <= Mathf.RoundToInt(Values[9].ParamValue * 1000)){
				ObjectPool.Spawn(LighterFab, this.transform.position);
			}
			// The next roll is scheduled whether or not a lighter spawned.
			Values[1].ParamValue = Values[3].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
		}
	}

	void BadFireSpawnerM(){
		if(Values[3].ParamValue > Values[2].ParamValue){
			if(Random.Range(0, 100000) <= Mathf.RoundToInt(Values[10].ParamValue * 1000)){
			}
			Values[2].ParamValue = Values[3].ParamValue + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
		}
	}

	void FailsafeM(){
		if(Values[3].ParamValue > Values[0].ParamValue){
			ExplodeMeM();
		}
	}

	void EndCheckCastingM(){
		// The check reaches Values[13] times MoveVect ahead; hits with any other tag are ignored.
		if(Physics.Linecast(this.transform.position, this.transform.position + (Values[13].ParamValue * MoveVect), out Hitts)){
			if(Hitts.collider.gameObject.tag == "ForestLeaves"){
				ExplodeMeM();
			}
		}
	}

	public void ExplodeMeM(){
		ObjectPool.Spawn(CrashParticles, this.transform.position);
		Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, ExplodeSound);
		ObjectPool.Recycle(this.transform);
	}
}
