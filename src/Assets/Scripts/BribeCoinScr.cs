/*
 * Runs a pooled coin thrown from the player toward the enemy being touched. On enable it draws a
 * lifetime, a grow time, a size and an impulse, then mirrors its offset and impulse to the enemy's
 * side. Update writes the time into Values[3]; once past the end time, it plays a sound, spawns
 * coin particles, credits the enemy and recycles itself. With no touched enemy it recycles at
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

public class BribeCoinScr : MonoBehaviour {
	
	public enum Staters {Starting, Floating};
	
	private Explore_Movement Explorer;
	private BribeGuiManagerScr PlayerBribeScr;
	public Vector3 OffsetFromPlayer;
	private Vector3 TargetSize;
	
	public Staters CurrState;
	/// <summary>
	/// Index use: 0 is the death time, 1 the grow end, 2 the grow start, 3 the current time, 4 and
	/// 5 the lifetime range, 6 and 7 the grow-time range, 8 and 9 the size range, and 10 and 11 the
	/// impulse range.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public AudioClip Bleep;
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	void Awake(){
		
	}
	
	void OnEnable(){
		CurrState = Staters.Starting;
		this.rigidbody.velocity = Vector3.zero;
		// The player lookup is cached after the first enable that finds the player.
		if(Explorer == null){
			if(Trackingtong.PlayerFindingMethod3()){
				PlayerBribeScr = Trackingtong.PlayerFindingMethod3().GetComponent<BribeGuiManagerScr>();
				Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
			}
		}
		if(Explorer.TouchedEnemy != null){
			Values[3].ParamValue = Time.time;
			Values[0].ParamValue = Values[3].ParamValue + Random.Range(Values[4].ParamValue, Values[5].ParamValue);
			Values[2].ParamValue = Values[3].ParamValue;
			Values[1].ParamValue = Values[2].ParamValue + Random.Range(Values[6].ParamValue, Values[7].ParamValue);
			this.transform.localScale = Vector3.zero;
			float Rander = Random.Range(Values[8].ParamValue, Values[9].ParamValue);
			TargetSize = new Vector3(Rander , Rander , Rander);
			bool Seith = false;
			if(Explorer.EnemyLeft){
				Seith = true;
			}
			// The x offset is mirrored when the enemy is on the left: an offset x of 0.5 gives the
			// player x minus 0.5.
			this.transform.position = Explorer.gameObject.transform.position + new Vector3(OffsetFromPlayer.x  * ((Seith == true) ? -1 : 1), OffsetFromPlayer.y, OffsetFromPlayer.z);
			// x uses 0.65 of one random draw and y uses a separate draw from the same range. Draws
			// of 4 and 5 with the enemy on the left give an impulse of (-2.6, 5, 0).
			this.rigidbody.AddForce(new Vector3(0.65f * (Random.Range(Values[10].ParamValue , Values[11].ParamValue) * ((Seith == true) ? -1 : 1)) , 1f * Random.Range(Values[10].ParamValue, Values[11].ParamValue), 0f), ForceMode.Impulse);
			CurrState = Staters.Floating;
		}else{
			ObjectPool.Recycle(this.transform);
		}
	}
	
	// Update is called once per frame
	void Update () {
		Values[3].ParamValue = Time.time;
		GrowerM();
		KillerM();
	}
	
	void KillerM(){
		if(Values[3].ParamValue > Values[0].ParamValue){
			Trackingtong.PlayOneShotOnSecondary(Bleep);
			this.transform.localScale = Vector3.zero;
			PlayerBribeScr.SpawnCoinPartsAtM(this.transform.position);
			if(Explorer.TouchedEnemy != null){
				Trackingtong.MakeGoldNumbers(Explorer.TouchedEnemy, "1");
				if(Explorer.TouchedEnemy.GetComponent<EnemyBribeScr>()){
					Trackingtong.MakeBribeBallons(Explorer.TouchedEnemy);
					// BribeSoFar is counted only when the enemy has an EnemyBribeScr; the gold
					// number is shown either way.
					Explorer.TouchedEnemy.GetComponent<EnemyBribeScr>().BribeSoFar++;
				}
			}
			ObjectPool.Recycle(this.transform);
		}
	}
	
	
	
	void GrowerM(){
		if(Values[3].ParamValue <= Values[1].ParamValue){
			// With a start of 10, an end of 10.5 and a current time of 10.25, the scale is half of
			// TargetSize. After the grow end, the scale stays at its last value.
			this.transform.localScale = Vector3.Lerp(Vector3.zero, TargetSize, Mathf.InverseLerp(Values[2].ParamValue, Values[1].ParamValue, Values[3].ParamValue));
		}
	}
}
