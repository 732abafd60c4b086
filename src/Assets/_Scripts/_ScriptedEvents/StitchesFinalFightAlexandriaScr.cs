/*
 * Moves a scripted figure through a fixed sequence: it rises into view, holds, slides to a tackle
 * spot, charges right, retreats, then makes a second charge and returns. Each frame, Update sets
 * the sprite's facing and animation, then runs the handler for CurrState, and each handler
 * advances CurrState when its move or timer ends. All easing goes through MovingToPosM. Values and
 * Anims are read by fixed index, so they need at least 13 and 2 entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object=UnityEngine.Object;


public class StitchesFinalFightAlexandriaScr : MonoBehaviour {

	public enum Staters {AppearRise,AppearHold,MovingToTackle1,Tackle1,MovingToBack,BackIdling,MovingToTackle2,Tackle2Ready,Tackle2,MovingToFinal,FinalIdling,Tackle1Holding}

	private tk2dSprite												Spritter;
	private tk2dSpriteAnimator											Minator;
	
	//public members
	public GameObject												MrStitches;
	public GameObject												PlayerS;
	
	public Vector2													AppearingPos;
	public Vector2													TacklePreppingPos1;
	public Vector2													BackIdlingPos;
	public Vector2													TacklePreppingPos2;
	/// <summary>
	/// The sack's y at the moment it was hit, restored when the carry ends so it lands at the
	/// height where it was picked up.
	/// </summary>
	private float													FloorStitchesHeigh;
	public Vector3													TackledOffset;
	
	public StitchesFinalFightAlexandriaScr.Staters						CurrState;
	
	/// <summary>
	/// Set on capture and cleared only when Tackle1M drops the sack, so a second contact is ignored
	/// while carrying.
	/// </summary>
	public bool														Hitted;
	private GameObject												CarriedStitches;
	
	//public Members
	public List<StringsBuilder>										Anims=new List<StringsBuilder>();
	public List<FloatsBuilder>										Values=new List<FloatsBuilder>();
	
	//PlayerTrackingFunctions class members
	private PlayerTrackingFunctions										Trackingtong=new PlayerTrackingFunctions();

	void OnTriggerEnter(Collider Detektor){
		if (Detektor.gameObject.tag=="Enemy" && Detektor.gameObject.GetComponent<MrStitchesSackFigthScr>()!=null && Hitted==false){
			
			FloorStitchesHeigh=Detektor.transform.position.y;
			
			CarriedStitches=Detektor.gameObject;
			
			Hitted=true;
		}	
	}//void OnTriggerEnter(Collider Detektor){}

    private void Start() {
		Spritter=GetComponent<tk2dSprite>();
		Minator=GetComponent<tk2dSpriteAnimator>();
		
		//object finding via class member
		Trackingtong.PlayerFindingMethod2(ref PlayerS);
		
		// Depth Values[3] is used while appearing and approaching, Values[4] during charges and
		// Values[5] after them.
		transform.position=new Vector3(transform.position.x,transform.position.y,Values[3].ParamValue);

		CurrState=Staters.AppearRise;
	}//void Start(){}

	private void Update() {
		UberM();
	}//void Update(){}

	private void UberM(){
		//backbone.
		FlipManagerM();
		
		//states checker.
		switch (CurrState) {
			case Staters.AppearRise:
				AppearingRiseM();
				break;
			case Staters.AppearHold:
				AppearingHoldM();
				break;
			case Staters.MovingToTackle1:
				MovingToTackleM(Staters.Tackle1Holding);
				break;
			// Tackle1Holding and Tackle2Ready do nothing here, so the sequence waits until the
			// public CurrState is set to Tackle1 or Tackle2.
			case Staters.Tackle1Holding:
				break;
			case Staters.Tackle1:
				Tackle1M();
				
				break;
			case Staters.MovingToBack:
				MovingToBackM();
				
				break;
			case Staters.BackIdling:
				BackIdlingM();
				
				break;
			case Staters.MovingToTackle2:
				MovingToTackleM(Staters.Tackle2Ready);
				
				break;
			case Staters.Tackle2Ready:
				
				break;
			case Staters.Tackle2:
				Tackle2M();
				
				break;
			case Staters.MovingToFinal:
				MovingToFinalM();
				
				break;
			case Staters.FinalIdling:
				
				break;
		}//switch
	}//void UberM(){}
	
	private void MovingToFinalM(){
		// The final return targets TacklePreppingPos1, the same spot as both approaches.
		if (MovingToPosM(new Vector3(TacklePreppingPos1.x,TacklePreppingPos1.y,Values[5].ParamValue),Values[11].ParamValue)==true){
			CurrState=Staters.FinalIdling;
		}
	}//	private void MovingToFinalM(){}

	private void Tackle2M(){
		transform.Translate(transform.right*Values[9].ParamValue*Time.deltaTime);
		
		// Values[10] is the x that ends a charge; unlike Tackle1M, this leaves the collider
		// enabled.
		if (transform.position.x>Values[10].ParamValue){
			transform.position=new Vector3(transform.position.x,transform.position.y,Values[5].ParamValue);
			
			CurrState=Staters.MovingToFinal;
		}
	}//private void Tackle2M(){}

	private void BackIdlingM(){
		// Runs after FlipManagerM in the same frame, so facing the carried sack overrides facing
		// MrStitches.
		if (CarriedStitches.transform.position.x>transform.position.x){
			Spritter.FlipX=true;
		}
		else{
			Spritter.FlipX=false;
		}
	}//private void BackIdlingM(){}

	private void MovingToBackM(){
		if (MovingToPosM(new Vector3(BackIdlingPos.x,BackIdlingPos.y,Values[5].ParamValue),Values[11].ParamValue)==true){
			CurrState=Staters.BackIdling;
		}
	}//	private void MovingToBackM(){}

	private void Tackle1M(){
		transform.Translate(transform.right*Values[9].ParamValue*Time.deltaTime);
		
		if (transform.position.x>Values[10].ParamValue){
			transform.position=new Vector3(transform.position.x,transform.position.y,Values[5].ParamValue);
			
			collider.enabled=false;
			 
			CurrState=Staters.MovingToBack;
		}
		else{
			if (Hitted==true){
				
				// The sack is carried until this object passes x Values[12], then dropped back at
				// its recorded height.
				if (transform.position.x>Values[12].ParamValue){
				
					CarriedStitches.transform.position=new Vector3(CarriedStitches.transform.position.x,FloorStitchesHeigh,CarriedStitches.transform.position.z);
					
					Hitted=false;
				}
				else{
					// While carried, the sack follows this object's x and y plus TackledOffset but
					// keeps its own z.
					CarriedStitches.transform.position=new Vector3(transform.position.x,transform.position.y,CarriedStitches.transform.position.z)+TackledOffset;
				}
			}
			
			
		}
	}//	private void Tackle1M(){}
	
	private void MovingToTackleM(Staters ToState){
		// On arrival the depth switches and the collider is enabled so the charge can register a
		// trigger hit.
		if (MovingToPosM(new Vector3(TacklePreppingPos1.x,TacklePreppingPos1.y,Values[3].ParamValue),Values[8].ParamValue)==true){
			transform.position=new Vector3(transform.position.x,transform.position.y,Values[4].ParamValue);
			
			collider.enabled=true;
			
			CurrState=ToState;
		}
	}//	private void MovingToTackleM(){}
	
	private void AppearingHoldM(){
		if (Time.time>Values[0].ParamValue){
			CurrState=Staters.MovingToTackle1;
		}
	}//	private void AppearingHoldM(){}

	private void AppearingRiseM(){
		if (MovingToPosM(new Vector3(AppearingPos.x,AppearingPos.y,Values[3].ParamValue),Values[6].ParamValue)==true){
			// Values[0] is reused as a deadline set Values[7] seconds after arrival.
			Values[0].ParamValue=Time.time+Values[7].ParamValue;
			
			CurrState=Staters.AppearHold;
		}
	}//	private void AppearingRiseM(){}
	
	private void FlipManagerM(){
		if (CurrState==Staters.Tackle1 || CurrState==Staters.Tackle2){
			Spritter.FlipX=true;
			
			Trackingtong.MakeAnimPlay(Minator,Anims[1].Text);
			
		}
		else{
			if (MrStitches!=null){
				if (MrStitches.transform.position.x>transform.position.x){
					Spritter.FlipX=true;
				}
				else{
					Spritter.FlipX=false;
				}
			}
			
			Trackingtong.MakeAnimPlay(Minator,Anims[0].Text);
		}
	}//	private void FlipManagerM(){}

	private Boolean MovingToPosM(Vector3 TargetPos, float Speed){
		Boolean Arrived=false;
		Vector3 Currynt=transform.position;
	
		// Speed is a per-frame fraction: from x 0 toward 10 with 0.1, the steps go 1, 1.9, 2.71,
		// so motion slows near the target and depends on frame rate.
		Currynt=Vector3.Lerp(Currynt,TargetPos,Speed);
    
		// Only x and y are checked against tolerance Values[2]. On the arriving frame the position
		// is not updated, so the object can stop up to that tolerance short.
		if (Currynt.x>=TargetPos.x-Values[2].ParamValue && Currynt.x<=TargetPos.x+Values[2].ParamValue && Currynt.y>=TargetPos.y-Values[2].ParamValue && Currynt.y<=TargetPos.y+Values[2].ParamValue){
		  	Arrived=true;
		}
		else{
			transform.position=Currynt;
		}
	
		return Arrived;
	}//private Boolean MovingToPosM(Vector3 TargetPos, float Speed){}
}// StitchesFinalFightAlexandriaScr
