/*
 * In the Leaving state, moves this object to x 38.5 at its current height and z 0, then down to y
 * -8, and then deactivates it; Inactive does nothing. MoveToPosM reports arrival when each axis is
 * within Values[1] of the target, and otherwise steps toward it at Values[0] units per second.
 */
using UnityEngine;
using System.Collections.Generic;

public class HallwayPuzzleManScr : MonoBehaviour {
	public enum OverStaters {Inactive, Leaving};
	public enum LeaveStaters {GoingToHole, DownTheHole};
	[HideInInspector]
	public OverStaters OverStates;
	[HideInInspector]
	public LeaveStaters LeaveState;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	void Start () {	
	}

	void Update () {
		switch(OverStates){
		case OverStaters.Inactive:
			break;
		case OverStaters.Leaving:
			switch(LeaveState){
			case LeaveStaters.GoingToHole:
				if(MoveToPosM(new Vector3(38.5f, this.transform.position.y, 0.0f))){
					LeaveState = LeaveStaters.DownTheHole;
				}
				break;
			case LeaveStaters.DownTheHole:
				if(MoveToPosM(new Vector3(38.5f, -8.0f, 0.0f))){
					this.gameObject.SetActive(false);
				}
				break;
			}
			break;
		}
	}

	bool MoveToPosM(Vector3 ToPos){
		bool Return = false;
		Vector3 CurrPos = this.transform.position;
		// The tolerance is open, so with Values[1]=0.1 an x of 38.45 counts as arrived but exactly
		// 38.4 does not.
		if(CurrPos.x > ToPos.x - Values[1].ParamValue && CurrPos.x < ToPos.x + Values[1].ParamValue && 
		   CurrPos.y > ToPos.y - Values[1].ParamValue && CurrPos.y < ToPos.y + Values[1].ParamValue && 
		   CurrPos.z > ToPos.z - Values[1].ParamValue && CurrPos.z < ToPos.z + Values[1].ParamValue){
			Return = true;
		}
		else{
			// The direction is normalized, so the speed is the same however far away the target
			// is.
			this.transform.Translate((ToPos - CurrPos).normalized * (Values[0].ParamValue * Time.deltaTime));
		}
		return Return;
	}
}
