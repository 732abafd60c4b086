/*
 * Runs a pooled object that grows from zero scale, holds, then shrinks and explodes, setting its
 * lights' intensity in step with the scale. The Values list holds its timing: index 2 is the
 * current time, 1 is the start of the current phase, 0 is its end and 4 is the 0–1 progress
 * through it. When the player enters the trigger, the helper sends the Mr Handy character toward
 * this position once, and LittingM sends it back to Following when it arrives. Touching the
 * player's collider, or reaching the end of fading out, calls ExplodeMeM. OnEnable must set the
 * timers before Update reads them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GregShockwaveLighterScr : MonoBehaviour {

	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private MrHandyCharacterScript HandyScr;
	private CapsuleCollider CapsColls;
	private SphereCollider EsperColl;
	public Light[] Lighters;
	public Component ExplodeFab;
	public enum Staters {FadingIn, Holding, BeingLit, FadingOut};
	private bool HandyUsed = false;
	[HideInInspector]
	public Staters CurrState;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	/// <summary>
	/// A solid collision with the player explodes this at once, whatever phase it is in.
	/// </summary>
	void OnCollisionEnter(Collision Detektor){
		if(Detektor.gameObject == PlayerS){
			ExplodeMeM();
		}
	}

	void OnTriggerEnter(Collider Detektor){
		// The HandyUsed flag makes the request go out only once per activation, and OnEnable
		// clears it.
		if(!HandyUsed){
			if(Detektor.gameObject == PlayerS){
				Trackingtong.MakeHandyGoingLit(this.transform.position);
				HandyUsed = true;
			}
		}
	}

	void OnTriggerStay(Collider Detektor){
		// Stay repeats the Enter logic, so a player already inside the trigger when it turns on is
		// still detected.
		if(!HandyUsed){
			if(Detektor.gameObject == PlayerS){
				Trackingtong.MakeHandyGoingLit(this.transform.position);
				HandyUsed = true;
			}
		}
	}

	void OnEnable(){
		// A null EsperColl marks the first enable, so the lookups and pool creation run once and
		// not on each reuse from the pool.
		if(EsperColl == null){
			PlayerS = Trackingtong.PlayerFindingMethod3();		
			Explorer = PlayerS.GetComponent<Explore_Movement>();
			HandyScr = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.GetComponent<MrHandyCharacterScript>();
			ObjectPool.CreatePool(ExplodeFab);
			CapsColls = GetComponent<CapsuleCollider>();
			EsperColl = GetComponent<SphereCollider>();
		}
		transform.localScale = Vector3.zero;
		Values[2].ParamValue = Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		// Fade-in ends a random time after now; at time 10 with Values[5]=1 and Values[6]=2 it
		// might end at 11.4.
		Values[0].ParamValue = Values[2].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
		Values[3].ParamValue = 0.0f;
		MakeLightsIntentM(Values[3].ParamValue);
		this.particleSystem.Play();
		HandyUsed = false;
		CurrState = Staters.FadingIn;
	}
	
	// Update is called once per frame
	void Update () {
		Values[2].ParamValue = Time.time;
		LittingM();
		switch(CurrState){
		case Staters.FadingIn:
			FadingInM();
			break;
		case Staters.Holding:
			HoldingM();
			break;
		case Staters.FadingOut:
			FadingOutM();
			break;
		}
	}

	void LittingM(){
		if(HandyUsed == true){
			// The character's own Z replaces this object's Z, so only the X/Y distance is tested
			// against 0.05 units.
			if(Vector3.Magnitude(HandyScr.gameObject.transform.position - new Vector3(this.transform.position.x, this.transform.position.y, HandyScr.gameObject.transform.position.z)) <= 0.05f){
				HandyScr.LittinVector = Vector3.zero;
				HandyScr.CandleLifeTime = HandyScr.MaxCandleLife;		
				HandyScr.CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
			}
		}
	}

	public void ExplodeMeM(){
		this.particleSystem.Stop();
		// Values[12] is rounded to an int for damage, and Values[14] and Values[13] fill the next
		// two arguments in that order.
		Trackingtong.PlayerDamageAndExplosionToss(this.transform.position, PlayerS, Mathf.RoundToInt(Values[12].ParamValue), Values[14].ParamValue, Values[13].ParamValue);
		ObjectPool.Spawn(ExplodeFab, this.transform.position);
		// The character is released only if this activation sent it.
		if(HandyUsed == true){
			Trackingtong.MakeHandyStopLit();
		}
		ObjectPool.Recycle(this.transform);
	}

	void HoldingM(){
		// Once the hold time passes, a fade-out lasting a random Values[10]–Values[11] seconds
		// starts from now.
		if(Values[2].ParamValue > Values[0].ParamValue){
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[10].ParamValue, Values[11].ParamValue);
			CurrState = Staters.FadingOut;
		}
	}

	void FadingOutM(){
		if(Values[2].ParamValue > Values[0].ParamValue){
			ExplodeMeM();
		}
		else{
			// For a fade-out from 20 to 22, at time 21 the progress is 0.5, so the scale is 0.5
			// and the intensity is half of Values[7].
			Values[4].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
			this.transform.localScale = Vector3.Lerp((new Vector3(1f, 1f, 1f)), Vector3.zero, Values[4].ParamValue);
			MakeLightsIntentM(Mathf.Lerp(Values[7].ParamValue, 0f, Values[4].ParamValue));
		}
	}

	void FadingInM(){
		// When fade-in ends, a hold of random length Values[8]–Values[9] starts; until then the
		// scale rises from 0 to 1 and the intensity from 0 to Values[7].
		if(Values[2].ParamValue > Values[0].ParamValue){
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[8].ParamValue, Values[9].ParamValue);
			CurrState = Staters.Holding;
		}
		else{
			Values[4].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
			this.transform.localScale = Vector3.Lerp(Vector3.zero, (new Vector3(1f, 1f, 1f)), Values[4].ParamValue);
			MakeLightsIntentM(Mathf.Lerp(0f, Values[7].ParamValue, Values[4].ParamValue));
		}
	}

	void MakeLightsIntentM(float ToMake){
		// An empty array does nothing, and null slots are skipped.
		if(Lighters.Length > 0){
			for (int a = 0; a < Lighters.Length; a++){
				if(Lighters[a] != null){
					Lighters[a].intensity = ToMake;
				}
			}
		}
	}
}
