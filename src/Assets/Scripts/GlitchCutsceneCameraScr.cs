/*
 * Each frame, the camera moves toward a point offset from a target and turns to face it, with the
 * behaviour set by four enum fields. Update picks the target from CameraFollow: the player, found
 * through PlayerTrackingFunctions when missing, or OtherObjt. The target point either follows the
 * target's own facing (FollowedForward) or is a fixed world direction from it (Controlled). The
 * camera moves toward that point only while it is outside a stop cube. It then looks at a point
 * raised along the target's up axis, in one of two rotation modes.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlitchCutsceneCameraScr : MonoBehaviour {
	
	public GameObject PlayerObjt;
	public GameObject OtherObjt;
	
	/// <summary>
	/// Used as the Custom direction and multiplied by the distance without normalizing, so its
	/// length scales the offset.
	/// </summary>
	public Vector3 CustomLookAtVect;

	public CameraStaters CameraFollow = CameraStaters.Idle;
	public LookingAtStates LookAtState = LookingAtStates.Controlled;
	public LookArDirs LookingDir = LookArDirs.Free;
	public LookAtModes LookMode = LookAtModes.Inmediate;

	public enum LookArDirs {
		Free,
		Forward,
		Backward,
		Right,
		Left,
		Custom
	}

	public enum CameraStaters {
		Idle,
		FollowingPlayer,
		FollowingOther
	}
	
	public enum LookingAtStates {
		Controlled,
		FollowedForward
	}
	
	public enum LookAtModes {
		Inmediate,
		Slow
	}

	/// <summary>
	/// Tuning values read by index: [0] position lerp fraction per frame, [1] rotation lerp
	/// fraction in Slow mode, [2] half-size of the stop cube, [3]/[4]/[5] player look height,
	/// height offset and distance, [6]/[7]/[8] other-object distance, look height and height
	/// offset; at least nine entries are needed.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void Start () {
	
	}
	
	void Update () {
	
		switch (CameraFollow) {

		case CameraStaters.Idle:

			break;

		// When no player is set, this frame only looks it up and following starts on the next
		// frame; a null result repeats the lookup every frame.
		case CameraStaters.FollowingPlayer:
			if (PlayerObjt == null) {
				PlayerObjt = Trackingtong.PlayerFindingMethod3();
			} else {
				PlayerFollowingM();
			}


			break;
			
		case CameraStaters.FollowingOther:
			if (OtherObjt != null) {
				OtherFollowingM();
			}
			
			break;

		}
	
	}
	
	void OtherFollowingM() {
		switch (LookAtState) {
			
		case LookingAtStates.FollowedForward:
			
			Vector3 ForwardTargetPos = PosFinderForForwardM(OtherObjt, Values[8].ParamValue, Values[6].ParamValue);
			
			// Moves only while the camera is outside the stop cube; Lerp closes fraction Values[0]
			// of the gap each frame, e.g. 0.1 from 10 units away leaves 9.
			if (CheckIfNotInBounds(ForwardTargetPos) == false) {
				transform.position = Vector3.Lerp(transform.position, ForwardTargetPos, Values[0].ParamValue);
			}
			
			ForwardLookAtM(OtherObjt, Values[7].ParamValue);
			
			break;
			
		case LookingAtStates.Controlled:
			
			// Defaulting to the current position makes Free leave the camera in place, since the
			// in-bounds check then passes; only the rotation still tracks the target.
			Vector3 ControlledTargetPos = transform.position;
			
			switch (LookingDir) {
				
			case LookArDirs.Free:
				break;
				
			case LookArDirs.Forward:
				// Each direction names the way the camera faces, so the camera sits on the
				// opposite side: Forward places it at -Z of the target, Right at -X.
				ControlledTargetPos = PosFinderForSpecifiedM(OtherObjt, Values[8].ParamValue, Values[6].ParamValue, Vector3.back);
				break;
				
			case LookArDirs.Right:
				ControlledTargetPos = PosFinderForSpecifiedM(OtherObjt, Values[8].ParamValue, Values[6].ParamValue, Vector3.left);
				break;
				
			case LookArDirs.Left:
				ControlledTargetPos = PosFinderForSpecifiedM(OtherObjt, Values[8].ParamValue, Values[6].ParamValue, Vector3.right);
				break;
				
			case LookArDirs.Backward:
				ControlledTargetPos = PosFinderForSpecifiedM(OtherObjt, Values[8].ParamValue, Values[6].ParamValue, Vector3.forward);
				break;
				
			case LookArDirs.Custom:
				ControlledTargetPos = PosFinderForSpecifiedM(OtherObjt, Values[8].ParamValue, Values[6].ParamValue, CustomLookAtVect);
				break;
				
			}
			if (CheckIfNotInBounds(ControlledTargetPos) == false) {
				transform.position = Vector3.Lerp(transform.position, ControlledTargetPos, Values[0].ParamValue);
			}
			
			ForwardLookAtM(OtherObjt, Values[7].ParamValue);
			
			break;
			
		}
	}
	
	void PlayerFollowingM() {
		switch (LookAtState) {

		case LookingAtStates.FollowedForward:

			Vector3 ForwardTargetPos = PosFinderForForwardM(PlayerObjt, Values[4].ParamValue, Values[5].ParamValue);

			if (CheckIfNotInBounds(ForwardTargetPos) == false) {
				transform.position = Vector3.Lerp(transform.position, ForwardTargetPos, Values[0].ParamValue);
			}

			ForwardLookAtM(PlayerObjt, Values[3].ParamValue);

			break;
			
		case LookingAtStates.Controlled:
			
			Vector3 ControlledTargetPos = transform.position;
			
			switch (LookingDir) {
				
			case LookArDirs.Free:
				break;
				
			case LookArDirs.Forward:
				ControlledTargetPos = PosFinderForSpecifiedM(PlayerObjt, Values[4].ParamValue, Values[5].ParamValue, Vector3.back);
				break;
				
			case LookArDirs.Right:
				ControlledTargetPos = PosFinderForSpecifiedM(PlayerObjt, Values[4].ParamValue, Values[5].ParamValue, Vector3.left);
				break;
				
			case LookArDirs.Left:
				ControlledTargetPos = PosFinderForSpecifiedM(PlayerObjt, Values[4].ParamValue, Values[5].ParamValue, Vector3.right);
				break;
				
			case LookArDirs.Backward:
				ControlledTargetPos = PosFinderForSpecifiedM(PlayerObjt, Values[4].ParamValue, Values[5].ParamValue, Vector3.forward);
				break;
				
			case LookArDirs.Custom:
				ControlledTargetPos = PosFinderForSpecifiedM(PlayerObjt, Values[4].ParamValue, Values[5].ParamValue, CustomLookAtVect);
				break;
				
			}
				if (CheckIfNotInBounds(ControlledTargetPos) == false) {
				transform.position = Vector3.Lerp(transform.position, ControlledTargetPos, Values[0].ParamValue);
			}
			
			ForwardLookAtM(PlayerObjt, Values[3].ParamValue);

			break;
			
		}
	}
	
	/// <summary>
	/// Aims at a point raised along the target's own up axis; Inmediate snaps with LookAt, Slow
	/// turns fraction Values[1] of the way toward that direction each frame.
	/// </summary>
	void ForwardLookAtM(GameObject BaseObjt, float LookAtOffsetY) {
		
		
		Vector3 LookAtPos = BaseObjt.transform.position;
		
		LookAtPos += BaseObjt.transform.up * LookAtOffsetY;
		
		switch (LookMode) {
			
		case LookAtModes.Inmediate:
			
			transform.LookAt(LookAtPos);
			
			break;
			
		case LookAtModes.Slow:
			
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation((LookAtPos - transform.position).normalized), Values[1].ParamValue);
			
			break;
			
		}
	}
	
	/// <summary>
	/// Height uses the target's up axis but distance uses a world-space direction, so the point
	/// does not turn with the target; target at (0,0,0), offset 1, distance 4 and Vector3.back give
	/// (0,1,-4).
	/// </summary>
	Vector3 PosFinderForSpecifiedM(GameObject BaseObjt, float LookAtOffsetY, float LookAtDistance, Vector3 LookingDir) {
		
		Vector3 BasicVect = BaseObjt.transform.position;
		
		BasicVect += BaseObjt.transform.up * LookAtOffsetY;
		
		BasicVect += LookingDir * LookAtDistance;
		
		return BasicVect;
	}
	
	/// <summary>
	/// Returns true when the camera lies strictly inside an axis-aligned cube of half-size
	/// Values[2] around TargetPos; with 0.5 and the target at the origin, (0.3,0,-0.4) gives true
	/// and (0,0,-0.6) false, and a half-size of zero or less never gives true.
	/// </summary>
	bool CheckIfNotInBounds(Vector3 TargetPos) {
		bool CanBeReturned = false;
		
		Vector3 PossiblePosition = transform.position;
		
		if (PossiblePosition.x > TargetPos.x - Values[2].ParamValue && PossiblePosition.x < TargetPos.x + Values[2].ParamValue
		    && PossiblePosition.y > TargetPos.y - Values[2].ParamValue && PossiblePosition.y < TargetPos.y + Values[2].ParamValue
		    && PossiblePosition.z > TargetPos.z - Values[2].ParamValue && PossiblePosition.z < TargetPos.z + Values[2].ParamValue) {
			CanBeReturned = true;
		}
		
		return CanBeReturned;
	}
	
	/// <summary>
	/// Places the point behind the target along its own forward and above it along its up, so it
	/// turns with the target; at the origin facing +Z, offset 2 and distance 5 give (0,2,-5).
	/// </summary>
	Vector3 PosFinderForForwardM(GameObject BaseObjt, float LookAtOffsetY, float LookAtDistance) {
		
		Vector3 BasicVect = BaseObjt.transform.position;
		
		BasicVect += BaseObjt.transform.up * LookAtOffsetY;
		
		BasicVect += -BaseObjt.transform.forward * LookAtDistance;
		
		return BasicVect;
	}
}
