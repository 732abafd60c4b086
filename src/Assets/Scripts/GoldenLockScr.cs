/*
 * Runs a lock through idle, opening, timed explosions and a final burst, using tk2d clips. Update
 * plays the clip for the current state, and completion callbacks attached while a clip plays
 * advance Opening to PreBooming and Booming to Done. PreBooming spawns pooled explosions at random
 * offsets, each one farther behind the lock, until a random deadline. It then plays a sound and
 * switches to Booming, and Done deactivates the object. The Opening state is not entered from
 * within this class.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldenLockScr : MonoBehaviour {
	
	tk2dSpriteAnimator Minator;
	
	public Component ExplosionFab;

	public string IdleAnim;
	public string OpeningAnim;
	public string BoomAnim;

	public AudioClip ExplodingSound;
	
	public Staters CurrState = Staters.Idle;

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	//[0]-LimitTimeValue
	//[1]-NextBoomTimeValue
	//[2]-CurrentTimeValue
	//[3]-MinTimeTilBoom
	//[4]-MaxTimeTilBoom
	//[5]-MinNextBoomDelay
	//[6]-MaxNextBoomDelay
	//[7]-BoomDis
	//[8]-SpreadX
	//[9]-SpreadY
	//[10]-BoomDisParam

	public enum Staters {
		Idle,
		Opening,
		Booming,
		Done,
		PreBooming
	}

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void Start () {
		Minator = GetComponent<tk2dSpriteAnimator>();
		
		// The pool must exist before PreBoomingM spawns from it.
		ObjectPool.CreatePool<Component>(ExplosionFab);
		
		CurrState = Staters.Idle;
	}
	
	void Update () {
		switch (CurrState) {
			
		case Staters.Idle:
			MakeIfNotPlayingM(IdleAnim);
			
			break;
			
		case Staters.Opening:
			// True only once the clip is already playing, so the callback is attached from the
			// second frame of the state and reassigned each frame after.
			if (MakeIfNotPlayingM(OpeningAnim) == true) {
				Minator.AnimationCompleted = OpeningDelgator;
			}
			break;
			
		case Staters.PreBooming:
			
			PreBoomingM();
			
			break;
		
		case Staters.Booming:
			
			if (MakeIfNotPlayingM(BoomAnim) == true) {
				Minator.AnimationCompleted = BoomingDelgator;
			}
			
			break;
		
		case Staters.Done:
			break;
			
		}
	}
	
	
	void BoomingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper) {
		// The state check ignores completions that arrive after the state has moved on.
		if (CurrState == Staters.Booming) {
			CurrState = Staters.Done;
			gameObject.SetActive(false);
		}
	}


	void PreBoomingM() {
		//spawna las explosiones en posiciones RANDOM de su eje.
		
		Values[2].ParamValue = Time.time;
		
		// Values[0] is the deadline set when opening finished; passing it ends the explosions.
		if (Values[2].ParamValue > Values[0].ParamValue) {
			
			Trackingtong.PlayOneShotOnSecondary(ExplodingSound);
			
			CurrState = Staters.Booming;
		} else {
			if (Values[2].ParamValue > Values[1].ParamValue) {
				Vector3 BoomVect = transform.position;
				
				BoomVect += transform.right * Random.Range(-Values[8].ParamValue, Values[8].ParamValue);
				
				BoomVect += transform.up * Random.Range(-Values[9].ParamValue, Values[9].ParamValue);
				
				BoomVect -= transform.forward * Values[7].ParamValue;
				
				// Boom distance grows by Values[10] per explosion; with 0.5, explosions land 0.5,
				// 1.0 and 1.5 behind the lock.
				Values[7].ParamValue += Values[10].ParamValue;
				
				ObjectPool.Spawn<Component>(ExplosionFab, BoomVect);
				
				// Schedules the next explosion a random delay between Values[5] and Values[6]
				// after now.
				Values[1].ParamValue = Values[2].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
			}
		}
	}
	
	void OpeningDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper) {
		if (CurrState == Staters.Opening) {
			Values[2].ParamValue = Time.time;
			
			Values[0].ParamValue = Values[2].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
			
			// Values[1] is not reset here, so the first explosion fires on the first PreBooming
			// frame unless it already holds a later time.
			Values[7].ParamValue = Values[10].ParamValue;
			
			CurrState = Staters.PreBooming;
		}
	}
	
	/// <summary>
	/// Starts the clip and returns false when it is not playing; returns true when it already is.
	/// </summary>
	bool MakeIfNotPlayingM(string Anims) {
		bool CanBeReturned = false;
		
		if (Minator.IsPlaying(Anims) == false) {
			Minator.Play(Anims);
		} else {
			CanBeReturned = true;
		}
		
		return CanBeReturned;
	}
}
