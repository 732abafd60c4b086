/*
 * Runs an enemy built from four FinalGregPieceScr limbs and a lance. OnEnable resets it to
 * StartRising and caches the pieces. It moves to StartRisePos, waits Values[4], orders all four
 * limbs to prepare, and once all hold it randomly sets ready limbs attacking with a Values[5]
 * cooldown. When every limb is Idle again it activates the lance, waits for the lance to
 * deactivate, then glides to BackIdlingPos and keeps facing MrStitches. Values[0] holds the shared
 * deadline.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinalFightGregScr : MonoBehaviour {
	public GameObject MrStitches;
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Minator;
	
	#region PlayerVariables
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	#endregion PlayerVariables
	
	public GameObject LeftArm;
	private FinalGregPieceScr LeftArmScr;
	public GameObject RightArm;
	private FinalGregPieceScr RightArmScr;
	public GameObject LeftLeg;
	private FinalGregPieceScr LeftLegScr;
	public GameObject RightLeg;
	private FinalGregPieceScr RightLegScr;
	
	public GameObject TheLance;
	public Vector3 StartRisePos;
	public Vector3 BackIdlingPos;
	
	public enum Staters{
		StartRising,
		StartAwaiting,
		AttackPrepping,
		AttackHolding,
		Attacking,
		LancePushing,
		MovingToBack,
		BackIdling
	}
	public Staters CurrState;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	#region StandardMethods
	/// <summary>
	/// Runs on every enable, so reactivating the object restarts the whole sequence.
	/// </summary>
	void OnEnable () {
		CurrState = Staters.StartRising;
		Spritter = GetComponent("tk2dSprite") as tk2dSprite;
		Minator = GetComponent("tk2dSpriteAnimator") as tk2dSpriteAnimator;
		Trackingtong.PlayerFindingMethod2(ref PlayerS);
		Explorer = PlayerS.GetComponent<Explore_Movement>();
		LeftArmScr = LeftArm.GetComponent<FinalGregPieceScr>();
		RightArmScr = RightArm.GetComponent<FinalGregPieceScr>();
		LeftLegScr = LeftLeg.GetComponent<FinalGregPieceScr>();
		RightLegScr = RightLeg.GetComponent<FinalGregPieceScr>();

	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	#endregion StandardMethods
	
	#region HandlerMethods
	void UberM(){
		switch (CurrState){
		case Staters.StartRising:
			StartRisingM();
			break;
		case Staters.StartAwaiting:
			RisingWaitingM();
			break;
		case Staters.AttackPrepping:
			AttackPreppingM();
			break;
		case Staters.AttackHolding:
			AttackHoldingM();
			break;
		case Staters.LancePushing:
			LancePushingM();
			break;
		case Staters.MovingToBack:
			MovingToBackM();
			break;
		case Staters.BackIdling:
			BackIdlingM();
			break;
		}
	}
	
	void BackIdlingM(){
		if(MrStitches.transform.position.x > transform.position.x){
			Spritter.FlipX = true;
		}
		else{
			Spritter.FlipX = false;
		}
	}
	
	void MovingToBackM(){
		if(MovingToPosM(BackIdlingPos, this.Values[2].ParamValue)){
			CurrState = Staters.BackIdling;
		}
	}
	
	void LancePushingM(){
		if(!TheLance.activeInHierarchy){
			CurrState = Staters.MovingToBack;
		}
	}
	
	void AttackPreppingM(){
		// Waits for all four limbs, so one limb that never reaches AttackHolding stalls the fight
		// here.
		if(LeftArmScr.CurrState == FinalGregPieceScr.Staters.AttackHolding &&
			RightArmScr.CurrState == FinalGregPieceScr.Staters.AttackHolding &&
			LeftLegScr.CurrState == FinalGregPieceScr.Staters.AttackHolding && 
			RightLegScr.CurrState == FinalGregPieceScr.Staters.AttackHolding){
			CurrState = Staters.AttackHolding;
		}
	}
	
	void AttackHoldingM(){
		if(Time.time > Values[0].ParamValue){ 										//allow attack delay
			// Both Fighting and Interacting count as active combat.
			if(Explorer.Over_State == Explore_Movement.Player_States.Fighting ||
				Explorer.Over_State == Explore_Movement.Player_States.Interacting){ 									//if the fightling state
				// Results 0 to 3 map to one limb each. Any other result picks nothing this frame.
				var Picker = Trackingtong.RandomizerMethod(4,0,8000, 0);
				switch (Picker){
				case 0:
					CheckToMakeAttacking(LeftArmScr);
					break;
				case 1:
					CheckToMakeAttacking(RightArmScr);
					break;
				case 2:
					CheckToMakeAttacking(LeftLegScr);
					break;
				case 3:
					CheckToMakeAttacking(RightLegScr);
					break;
				}
			}
		}
		
		// Checked every frame, separately from the cooldown. Right after AttackPrepping the limbs
		// are still holding, so the lance comes only after each has attacked and returned to Idle.
		if(LeftArmScr.CurrState == FinalGregPieceScr.Staters.Idle &&
			RightArmScr.CurrState == FinalGregPieceScr.Staters.Idle &&
			LeftLegScr.CurrState == FinalGregPieceScr.Staters.Idle && 
			RightLegScr.CurrState == FinalGregPieceScr.Staters.Idle){
			// MrStitches is handed to the lance before it is activated, so the value is already
			// set when the lance becomes active.
			TheLance.GetComponent<FinalGregLanceScr>().MrStitches = MrStitches;
			TheLance.SetActive(true);
			CurrState = Staters.LancePushing;
		}
	}
	
	void CheckToMakeAttacking(FinalGregPieceScr PieceScr){
		// Only a limb still holding can attack. Picking a busy limb leaves the cooldown untouched,
		// so another pick follows on the next frame.
		if(PieceScr.CurrState == FinalGregPieceScr.Staters.AttackHolding){
			PieceScr.MakeAttackingM();
			Values[0].ParamValue = Time.time + Values[5].ParamValue; 									//attack delay
		}
	}
	
	void RisingWaitingM(){
		if(Time.time > Values[0].ParamValue){
			LeftArmScr.MakeAttackPreppingM(MrStitches);
			RightArmScr.MakeAttackPreppingM(MrStitches);
			LeftLegScr.MakeAttackPreppingM(MrStitches);
			RightLegScr.MakeAttackPreppingM(MrStitches);
			CurrState = Staters.AttackPrepping;
		}
	}
	void StartRisingM(){
		if(MovingToPosM(this.StartRisePos, this.Values[2].ParamValue)){ 		//speed
			Values[0].ParamValue = Time.time + Values[4].ParamValue;					//rising waitDuration
			CurrState = Staters.StartAwaiting;
		}
	}
	/// <summary>
	/// Speed is a Lerp fraction per call, not units per second. Example: from x 0 toward 10 at 0.1,
	/// the moves go to 1, 1.9 and so on. Arrival is when the next step lands within Values[3] on
	/// both x and y. That step is not applied, so the object stops just short.
	/// </summary>
	bool MovingToPosM(Vector3 TargetPos, float Speed){
		bool Retorn = false;
		Vector3 Buzz = transform.position;
		Buzz = Vector3.Lerp(Buzz, TargetPos, Speed);
		if(Buzz.x >= TargetPos.x - Values[3].ParamValue && 
			Buzz.x <= TargetPos.x + Values[3].ParamValue &&
			Buzz.y >= TargetPos.y - Values[3].ParamValue && 
			Buzz.y <= TargetPos.y + Values[3].ParamValue ){
			Retorn = true;
		}
		else{
			transform.position = Buzz;
		}
		return Retorn;
	}
	#endregion HandlerMethods
}
