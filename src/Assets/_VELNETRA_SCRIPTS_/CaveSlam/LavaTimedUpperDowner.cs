/*
 * Steps the lava manager's level up and down in a ping-pong loop, pausing WaitTime seconds after
 * each move finishes. Update runs a three-state cycle: Idling waits for the manager to report
 * motion, Moving waits for it to settle back to Idle, and Choosing waits out the timer before
 * starting the next step.
 */
using UnityEngine;

public class LavaTimedUpperDowner : MonoBehaviour {

	
	public LocalLavaManager Manager;
	public float WaitTime;
	private float TargetTime;
	public enum Staters{Choosing, Idling, Moving};
	public Staters CurrState;
	public enum GoingDirection{GoingUp,GoingDown};
	public GoingDirection Direction;
	
	void OnEnable() {
		MoveLavaM();
		CurrState = Staters.Idling;
	}
	
	/// <summary>
	/// The direction reverses at the ends instead of stepping past them. For example, with three
	/// levels, GoingUp at level 2 presses down and flips Direction to GoingDown.
	/// </summary>
	void MoveLavaM() {
		switch(Direction) {
		case GoingDirection.GoingUp:
			if(Manager.CurrSalsaLevel >= Manager.SalsaLevels.Count-1) {
				Manager.DownSwitchPressM(0, false);
				Direction = GoingDirection.GoingDown;
			} else {
				Manager.UpSwitchPressM(0, false);
			}
			break;
		case GoingDirection.GoingDown:
			if(Manager.CurrSalsaLevel <= 0) {
				Manager.UpSwitchPressM(0, false);
				Direction = GoingDirection.GoingUp;
			} else {
				Manager.DownSwitchPressM(0, false);
			}
			break;
		}
		
	}
	
	void Update () {
		UberM();
	
		
	}
	
	void UberM() {
		switch(CurrState) {
		case Staters.Choosing:
			if(Time.time >= TargetTime ) {
				CurrState = Staters.Idling;
				MoveLavaM();
			}
			break;
		case Staters.Idling:
			if( Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Ascending 
				|| Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Descending) {
				CurrState = Staters.Moving;
			}
			break;
		case Staters.Moving:
			if( Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Idle) {
				TargetTime = Time.time + WaitTime;
				CurrState = Staters.Choosing;
			}
			break;
		
		}
	}
}
