/*
 * Slides a combat HUD piece each frame from StartPos toward EndPos, mirroring both along x to the
 * side where the opponent stands. A player piece reads side flags from Explore_Movement, and an
 * enemy piece reads them from the parent's EnemyHealthPointsScript.
 */
using UnityEngine;

public class CombatHudPieceMoverScr : MonoBehaviour {

	public enum Users {
		PlayerUsing,
		EnemyUsing
	}

	public enum Staters {
		Moving,
		Arrived
	}

	public Staters CurrState;
	public Users CurrUser;

	public Explore_Movement Explorer;
	private EnemyHealthPointsScript EnemScr;
	

	public Vector3 StartPos;
	public Vector3 EndPos;

	public float Speed;

	void OnEnable(){
		switch (CurrUser){
		case Users.PlayerUsing:
			if (Explorer.EnemyLeft && !Explorer.EnemyRight){
				transform.localPosition = new Vector3(-StartPos.x, StartPos.y, StartPos.z);
			} else if (Explorer.EnemyRight && !Explorer.EnemyLeft) {
				transform.localPosition = new Vector3(StartPos.x, StartPos.y, StartPos.z);
			}
			break;
		case Users.EnemyUsing:
			// The first enable only looks up EnemScr, and the start position is placed from the
			// next enable on.
			if (EnemScr == null){
				EnemScr = GetComponentInParent<EnemyHealthPointsScript>();
			} else {
				if (EnemScr.PlayerLeft){
					transform.localPosition = new Vector3 (-StartPos.x, StartPos.y, StartPos.z);
				} else {
					transform.localPosition = new Vector3 (StartPos.x, StartPos.y, StartPos.z);
				}
			}
			break;
		}
		CurrState = Staters.Moving;
	}
	
	void Update () {
		switch (CurrState){
		case Staters.Moving:
			Vector3 CurrPos = transform.localPosition;
			// With no side flag set, the target stays at the origin.
			Vector3 TargetPos = new Vector3();
		    switch (CurrUser){
			case Users.PlayerUsing:
				if (Explorer.EnemyLeft){
					TargetPos = new Vector3 (-EndPos.x, EndPos.y, EndPos.z);
				}
				if (Explorer.EnemyRight){
					TargetPos = new Vector3(EndPos.x, EndPos.y, EndPos.z);
				}
				break;
			case Users.EnemyUsing:
				if (EnemScr.PlayerLeft){
					TargetPos = new Vector3 (-EndPos.x, EndPos.y, EndPos.z);
				}
				if (EnemScr.PlayerRight){
					TargetPos = new Vector3(EndPos.x, EndPos.y, EndPos.z);
				}
				break;
			}

			// Being within 0.005 on x and y counts as arrived; z is not checked.
			if (CurrPos.x >= TargetPos.x - 0.005f && CurrPos.x <= TargetPos.x + 0.005f && CurrPos.y >= TargetPos.y - 0.005f && CurrPos.y <= TargetPos.y + 0.005f){
			} else {
				// Speed is the fraction of the remaining gap closed per frame, so 0.1 covers 10%
				// each frame and eases out.
				CurrPos = Vector3.Lerp(CurrPos, TargetPos, Speed);
				transform.localPosition = CurrPos;
			}
			break;
		case Staters.Arrived:
			break;
		}
	}
}
