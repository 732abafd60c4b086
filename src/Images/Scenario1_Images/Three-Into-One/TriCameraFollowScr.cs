using UnityEngine;
using System.Collections.Generic;

// Camera that follows the player around the battle arena, switching between centered, sided and static modes.
public partial class TriCameraFollowScr : MonoBehaviour
{
	// Script Game Object Holding Pos Handler script
	[SerializeField] private PlayerTriPosHandler PosHandler;
	
	// Script Game Object Holding Fight Manager script
	[SerializeField] private PuzzleFightManagerScr PuzzleManager;
	
	// Camera tracks this object around
	[SerializeField] private Transform ThirdPersonFollow;
	
	// Movin around camera position
	private CameraPositions AnchorPoint;	
	
	// Looking around position
	private CameraPositions LookAtPoint;
	
	// Center point position for static pooser method and placement
	private CameraPositions CenterAtPoint;
	
	// Center point position for static pooser method and placement
	private Vector3 TargetMovePos;
	
	// Offset between looking at target and player situation
	public Vector3 LookAtPointOffsetVect;
	/// <summary>
	/// Added to LookAtPoint's offset to place CenterAtPoint relative to PosHandler.BattleArena, not
	/// to the player.
	/// </summary>
	public Vector3 LookAtStaticOffsetVect;

	// Offset between static camera and Look At location
	public Vector3 StaticPooserOffsetVect;
	
	// Offset between looking at target and player situation
	private Vector3 LookDirection;
	
	// Position Offset between camera position and target, based on offsettting targets
	private Vector3 FollowingOffsetVect;
	/// <summary>
	/// Used as FollowingOffsetVect while the player is over the center puzzle position for the
	/// current rotation.
	/// </summary>
	public Vector3 FollowingOffsetVectCenter;
	/// <summary>
	/// Used as FollowingOffsetVect while the player is over either side puzzle position.
	/// </summary>
	public Vector3 FollowingOffsetVectSides;
	
	// Player Stuff
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	
	// Camera following modes
	public enum FollowModes
	{
		Centered,
		Sided,
		StaticPooser,
	};
	
	// Position Tracking Method 1
	public FollowModes Mode;
	
	// Position Switching Latch
	private bool Setted;
	
	// Lerper variables
	private float Lerper;
	/// <summary>
	/// Side weight from -1 to 1 across the axis. Lerper instead peaks in size at the axis middle
	/// and is 0 at the ends.
	/// </summary>
	private float Lerper2;
	
	// Smooth Damp Camera via velocity
	private Vector3 VelocityCameraSmooth = Vector3.zero;
	
	// List to hold float values
	public List<FloatsBuilder> CameraVals = new List<FloatsBuilder>();
	
	// Class Container for repeated methods
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	// Just setting the basic settings in Starting method
	void Start ()
	{
		
	}
	
	// Switching between different Camera bases, stable values to process delay.
	void Update ()
	{
		// All camera work runs once per frame from here.
		UberM();

	}// End of Update Method
	
	// Switching between different Camera bases, stable values to process delay.
	private void UberM ()
	{
		// No mode runs until the player is found. PlayerFindingMethod2 fills PlayerS through the
		// ref.
		if (PlayerS == null)
		{
			// Calling player finding method
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
		}
		else
		{
			// Latch so both helper points are built only once, after the player exists. Each
			// InitializerM call is given a fresh empty GameObject, so running it again would leave
			// extra objects in the scene.
			if (!Setted)
			{
				LookAtPoint = new CameraPositions();
				LookAtPoint.InitializerM("Looking at Spot", LookAtPointOffsetVect, new GameObject().transform, PlayerS.transform);
				
				CenterAtPoint = new CameraPositions();
				CenterAtPoint.InitializerM("Center at Spot", LookAtStaticOffsetVect, new GameObject().transform, PosHandler.BattleArena.transform);
				Setted = true;
			}
			
			// Mode is read every frame, so changing it takes effect on the next frame.
			switch(Mode)
			{
			case FollowModes.Centered:
						// Calling centered camera follow method
						CenteredFollowM();
						break;
				
			case FollowModes.Sided:
						// Calling sided camera follow method
						SidedFollowM();
						break;
				
			case FollowModes.StaticPooser:
						// Calling Static follow method, mostly static from arena, with look at with player auxiliar and small follow/offset movement
						StaticPooserM();
						break;
			}
		}
	}// End of Uber Method
	
	// Static Mode Position Stability method, Mostly static based on arena centered midpoint camera with midrange auxiliar rotation Position representation and smoothly rotate standard method
	private void StaticPooserM()
	{
		// Making moving Vector
		Vector3 StaticOff = StaticOffsetMaker();
		
		// Calculating Middle Position for majority camera pool
		TargetMovePos = StaticPosFinder(CenterAtPoint.Transformer, LookAtPoint.Transformer, StaticOff);
		
		// Getting camera position
		Vector3 SelfPosition = transform.position;
		
		// Moving to last point on Lerped position
		SmoothPos(ref SelfPosition, TargetMovePos);
		
		// Calling Moving method
		transform.position = SelfPosition;
		
		// Making it look at player position
		transform.LookAt(CenterAtPoint.Transformer.position + StaticOff);
		
	}// End of Static Pooser Method
	
	// Static Pool finding Method where camera will stay in place to minimize disorientation "sensation" (so it doesnt rotates every now and then)
	private Vector3 StaticPosFinder(Transform Center, Transform Forwarder, Vector3 Offsetter)
	{
		// Getting Center object position
		Vector3 CenterPos = new Vector3(Center.position.x, Center.position.y, Center.position.z);
		// The static camera orbits the arena center moved by the side and height offset, not the
		// player.
		CenterPos += Offsetter;
		
		LookDirection = Forwarder.forward;
		// With y zeroed the pull-back stays horizontal. The vector is not renormalized, so its
		// length drops below 1 when the followed point tilts.
		LookDirection.y = 0;
		
		Vector3 TotalPosition = Vector3.zero;
		
		// The first call only fetches Explorer and uses the non-fighting distance [11]. While
		// fighting, distance [14] replaces it. Both use height [10].
		if (Explorer == null)
		{
			Explorer = PlayerS.GetComponent<Explore_Movement>();
			
			TotalPosition = CenterPos + (Center.up * CameraVals[10].ParamValue) - (LookDirection * CameraVals[11].ParamValue);
		}
		else
		{
			if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
			{
				TotalPosition = CenterPos + (Center.up * CameraVals[10].ParamValue) - (LookDirection * CameraVals[14].ParamValue);
			}
			else
			{
				TotalPosition = CenterPos + (Center.up * CameraVals[10].ParamValue) - (LookDirection * CameraVals[11].ParamValue);
			}
			
		}
		
		return TotalPosition;
		
	}// End of Static Pos Finder Method
	
	// Making Static Offset
	private Vector3 StaticOffsetMaker()
	{
		// Vector Placeholder
		Vector3 StaticOffset = new Vector3();
		
		// Indicating lerping
		LerpingM();
		
		// The x component of StaticPooserOffsetVect is put on world x for Normal0 and Back180, on
		// z for Left90 and on -z for Right270. Lerper2 scales it, so it is zero whenever
		// MakerLerpM zeroed Lerper2.
		switch(PosHandler.Explorer.CurrRott)
		{
			case Explore_Movement.PlayerRotts.Normal0:
			StaticOffset = new Vector3(StaticPooserOffsetVect.x * Lerper2,0,0);		
			break;
			
			case Explore_Movement.PlayerRotts.Back180:
			StaticOffset = new Vector3(StaticPooserOffsetVect.x * Lerper2,0,0);
			break;
			
			case Explore_Movement.PlayerRotts.Left90:
			StaticOffset = new Vector3(0,0, StaticPooserOffsetVect.x * Lerper2);
			break;
			
			case Explore_Movement.PlayerRotts.Right270:
			StaticOffset = new Vector3(0,0, StaticPooserOffsetVect.x * -Lerper2);
			break;
		}
		
		// Making Height offset
		StaticHeighOffsetterM(ref StaticOffset);
		
		return StaticOffset;
		
	}// End of StaticOffsetMaker Method
	
	// Side Follow Method, balancing camera and player alignment, but letting player explore arena freely
	private void SidedFollowM()
	{
		// Updating Lerper values
		LerpingM();
		
		// Calculating Middle Position for majority camera pool
		TargetMovePos = MiddlePosFinder(LookAtPoint.Transformer, FollowingOffsetVect, Lerper);
		
		// Getting camera position
		Vector3 SelfPosition = transform.position;
		
		// Moving to last point on Lerped position
		SmoothPos(ref SelfPosition, TargetMovePos);
		
		// Calling Moving method
		transform.position = SelfPosition;
		
		// Making it look at player position
		transform.LookAt(LookAtPoint.Transformer.position);
		
	} // End of Sided Method
	
	// Lerper YXZ Pos calculator for Sided method smooth transition
	private void LerpingM()
	{
		// If either reference is missing, Lerper, Lerper2, [4], [7] and FollowingOffsetVect keep
		// their last values.
		if (PosHandler != null)
		{
			if (PosHandler.Explorer != null)
			{
				switch(PosHandler.Explorer.CurrRott)
				{
					case Explore_Movement.PlayerRotts.Normal0:
						// Each rotation passes its center, left and right puzzle positions and the
						// axis the player moves on. Min and Max are swapped for Left90 and Back180
						// so that left and right follow the player's facing.
						MakerLerpM(PuzzleFightManagerScr.PuzzlePositions.Back0, PuzzleFightManagerScr.PuzzlePositions.Back270, PuzzleFightManagerScr.PuzzlePositions.Back90, 
						PosHandler.Explorer.gameObject.transform.position.x, PosHandler.MinX, PosHandler.MaxX);
					break;
					
					case Explore_Movement.PlayerRotts.Left90:
						MakerLerpM(PuzzleFightManagerScr.PuzzlePositions.Back90, PuzzleFightManagerScr.PuzzlePositions.Back0, PuzzleFightManagerScr.PuzzlePositions.Back180, 
						PosHandler.Explorer.gameObject.transform.position.z, PosHandler.MaxZ, PosHandler.MinZ);
					break;
					
					case Explore_Movement.PlayerRotts.Back180:
						MakerLerpM(PuzzleFightManagerScr.PuzzlePositions.Back180, PuzzleFightManagerScr.PuzzlePositions.Back90, PuzzleFightManagerScr.PuzzlePositions.Back270, 
						PosHandler.Explorer.gameObject.transform.position.x, PosHandler.MaxX, PosHandler.MinX);
					break;
					
					case Explore_Movement.PlayerRotts.Right270:
						MakerLerpM(PuzzleFightManagerScr.PuzzlePositions.Back270, PuzzleFightManagerScr.PuzzlePositions.Back180, PuzzleFightManagerScr.PuzzlePositions.Back0, 
						PosHandler.Explorer.gameObject.transform.position.z, PosHandler.MinZ, PosHandler.MaxZ);
					break;
				}
			}
		}
	}// End of LerpingM Method
	
	// Maker Lerper Method
	private void MakerLerpM(PuzzleFightManagerScr.PuzzlePositions CenterVal, PuzzleFightManagerScr.PuzzlePositions LeftVal, PuzzleFightManagerScr.PuzzlePositions RightVal, float Pooser, float AxisMin, float AxisMax)
	{
		// When OverPos is none of the three, all weights, clamp limits and the follow offset are
		// zeroed. The camera then sits on the plain up/back position.
		if (PuzzleManager.OverPos != CenterVal && PuzzleManager.OverPos != LeftVal && PuzzleManager.OverPos != RightVal)
		{
			Lerper = 0;
			Lerper2 = 0;
			CameraVals[4].ParamValue = 0;
			CameraVals[7].ParamValue = 0;
			FollowingOffsetVect = Vector3.zero;
		}
		else
		{
			// Getting mid value
			float HalfValue = Mathf.Lerp(AxisMin, AxisMax, 0.5f);
			
			// Center overpos checker
			if (PuzzleManager.OverPos == CenterVal)
			{
				// Condition based on magnitude
				if (AxisMax > AxisMin)
				{
					// Top mid1 fighting, bottom end side zone fighting
					if (Pooser >= HalfValue)
					{
						// Lerping Methods based on HalfValue
						Lerper = -Mathf.InverseLerp(AxisMax, HalfValue, Pooser);
						// InverseLerp clamps to 0..1. With Min -10 and Max 10, Pooser 5 gives
						// Lerper -0.5 and Lerper2 0.5. At Pooser 10 they are 0 and 1, and at 0
						// they are -1 and 0.
						Lerper2 = Mathf.InverseLerp(HalfValue, AxisMax, Pooser);
					}
					else
					{
						Lerper = -Mathf.InverseLerp(AxisMin, HalfValue, Pooser);
						// Mirror half: Pooser -5 gives Lerper -0.5 and Lerper2 -0.5, so the sign
						// of Lerper2 tells which side the player is on.
						Lerper2 = -Mathf.InverseLerp(HalfValue, AxisMin, Pooser);
					}
		
				}
				else
				{
					// Opposite effect
					
					if (Pooser >= HalfValue)
					{
						// Lerping Methods based on HalfValue
						Lerper = -Mathf.InverseLerp(AxisMin, HalfValue, Pooser);
						// Same curves with the axis reversed, so Lerper2 keeps tracking the
						// player's left and right rather than the world sign.
						Lerper2 = -Mathf.InverseLerp(HalfValue, AxisMin, Pooser);
					}
					else
					{
						Lerper = -Mathf.InverseLerp(AxisMax, HalfValue, Pooser);
						Lerper2 = Mathf.InverseLerp(HalfValue, AxisMax, Pooser);
					}
					
				}
				
				// Instant changing float values
				CameraVals[4].ParamValue = CameraVals[5].ParamValue;
				CameraVals[7].ParamValue = CameraVals[8].ParamValue;
				
				
				FollowingOffsetVect = FollowingOffsetVectCenter;
				
			}
			// Left overpos checker
			else if (PuzzleManager.OverPos == LeftVal)
			{
				// Condition based on magnitude
				if (AxisMin > AxisMax)
				{
					// Top mid1 fighting, bottom end side zone fighting
					if (Pooser >= HalfValue)
					{
						// Only the half toward AxisMin weighs in, rising from 0 at the middle to 1
						// at AxisMin. The other half is flat zero.
						Lerper = Mathf.InverseLerp(HalfValue, AxisMin, Pooser);
						Lerper2 = Mathf.InverseLerp(HalfValue, AxisMin, Pooser);
					}
					else
					{
						Lerper = 0;
						Lerper2 = 0;
					}
				}
				else
				{
					// With Min below Max, the half nearer Min is the one below HalfValue.
					if (Pooser <= HalfValue)
					{
						// Reversed signs
						// Lerping Methods based on HalfValue
						Lerper = Mathf.InverseLerp(HalfValue, AxisMin, Pooser);
						Lerper2 = Mathf.InverseLerp(HalfValue, AxisMin, Pooser);
					}
					else
					{
						Lerper = 0;
						Lerper2 = 0;
					}
				}
				
				// Instant changing float values
				CameraVals[4].ParamValue = CameraVals[6].ParamValue;
				CameraVals[7].ParamValue = CameraVals[9].ParamValue;
				
				FollowingOffsetVect = FollowingOffsetVectSides;
				
			}
			// Right overpos checker
			else if (PuzzleManager.OverPos == RightVal)
			{	
				// Condition based on magnitude
				if (AxisMax < AxisMin)
				{
					// Top mid1 fighting, bottom end side zone fighting
					if (Pooser <= HalfValue)
					{
						// Lerper2 is negated so the right zone pushes the camera to the opposite
						// side from the left zone.
						Lerper = Mathf.InverseLerp(HalfValue, AxisMax, Pooser);
						Lerper2 = -Mathf.InverseLerp(HalfValue, AxisMax, Pooser);
					}
					else
					{
						Lerper = 0;
						Lerper2 = 0;
					}
				}
				else
				{
					if (Pooser >= HalfValue)
					{
						// Lerping Methods based on HalfValue
						Lerper = Mathf.InverseLerp(HalfValue, AxisMax, Pooser);
						Lerper2 = -Mathf.InverseLerp(HalfValue, AxisMax, Pooser);
					}
					else
					{
						Lerper = 0;
						Lerper2 = 0;
					}
				}
				
				// Instant changing float values
				CameraVals[4].ParamValue = CameraVals[6].ParamValue;
				CameraVals[7].ParamValue = CameraVals[9].ParamValue;
				
				FollowingOffsetVect = FollowingOffsetVectSides;
				
			}
		}
	}// End of Maker Lerp Method
	
	// Center Position Finder Method, to be mixed when moving
	private Vector3 MiddlePosFinder(Transform Center, Vector3 Offsetter, float Lerperper)
	{
		// Getting Center object position
		Vector3 CenterPos = new Vector3(Center.position.x, Center.position.y, Center.position.z);
		
		// Making relative Offsetted position
		Vector3 OffsetPosition = new Vector3();
		
		// The side term (Lerper2) is clamped by [4] and the height term (Lerper) by [7]. The
		// forward term from Lerperper is unclamped. For Left90 and Right270 the side and forward
		// terms swap onto z and x.
		switch(PosHandler.Explorer.CurrRott)
		{
			case Explore_Movement.PlayerRotts.Normal0:
				OffsetPosition = new Vector3(Mathf.Clamp((Offsetter.x * Lerper2), -CameraVals[4].ParamValue, CameraVals[4].ParamValue),
								Mathf.Clamp((Offsetter.y * Lerper), -CameraVals[7].ParamValue, CameraVals[7].ParamValue), 
								(Offsetter.z * Lerperper));
			break;
			
			case Explore_Movement.PlayerRotts.Back180:
				OffsetPosition = new Vector3(Mathf.Clamp((-Offsetter.x * Lerper2), -CameraVals[4].ParamValue, CameraVals[4].ParamValue), 
								Mathf.Clamp((Offsetter.y * Lerper), -CameraVals[7].ParamValue, CameraVals[7].ParamValue), 
								(Offsetter.z * -Lerperper));
			break;
			
			case Explore_Movement.PlayerRotts.Left90:
				OffsetPosition = new Vector3((Offsetter.z * Lerperper), 
								Mathf.Clamp((Offsetter.y * Lerper),-CameraVals[7].ParamValue, CameraVals[7].ParamValue), 
								Mathf.Clamp((-Offsetter.x * Lerper2),-CameraVals[4].ParamValue, CameraVals[4].ParamValue));
			break;
			
			case Explore_Movement.PlayerRotts.Right270:
				OffsetPosition = new Vector3((Offsetter.z * -Lerperper), 
								Mathf.Clamp((Offsetter.y * Lerper), -CameraVals[7].ParamValue, CameraVals[7].ParamValue), 
								Mathf.Clamp((Offsetter.x * Lerper2), -CameraVals[4].ParamValue, CameraVals[4].ParamValue));
			break;
		}
		
		LookDirection = Center.forward;
		LookDirection.y = 0; // So YAxis doesnt count
		
		// Same height [1] and distance [2] as TargetPosFinder, so Sided equals Centered when every
		// weight is zero.
		Vector3 TotalPosition = CenterPos + (Center.up * CameraVals[1].ParamValue) + OffsetPosition - (LookDirection * CameraVals[2].ParamValue);
		return TotalPosition;
		
	}// End of MiddlePosFinder Method
	
	// Center Camera Pos Container
	private void CenteredFollowM()
	{
		// First calculate target represented by anchor Pos using Variables
		TargetMovePos = TargetPosFinder(LookAtPoint.Transformer);

		// Then get uberself transform position
		Vector3 SelfPosition = transform.position;

		// Thirid smooth self position representaion until anchor position, not self one
		SmoothPos(ref SelfPosition, TargetMovePos); 

		// Then move gameobject to your just lerped position
		transform.position = SelfPosition;

		// Then keep looking at the Look_At, that is between player and fight zone
		transform.LookAt(LookAtPoint.Transformer.position);
		
	}// End of Centered Follow Method
	
	// Target Pos Position Finder Method
	private Vector3 TargetPosFinder(Transform Target)
	{
		// Get reference variables from map
		Vector3 MovingPosition = new Vector3(Target.position.x,
											Target.position.y,
											Target.position.z);
		
		// UP direction stays the same
		LookDirection = Target.forward;
		LookDirection.y = 0; // So YAxis doesnt count
		
		// Position represents a target position, put into consideration upward up the body and backward from the body
		Vector3 TotalPosition = MovingPosition + (Target.up * CameraVals[1].ParamValue) - (LookDirection * CameraVals[2].ParamValue);
		
		//Return get calculated position
		return TotalPosition;
		
	}// End of TargetPosFinder Method
	
	// smoothing camera calc Method
	private void SmoothPos(ref Vector3 fromPos, Vector3 targetPos)
	{
		// Fraction [3] is applied per frame, not per second. With 0.1 and a 100-unit gap, the
		// camera moves 10 units, then 9 of the remaining 90.
		fromPos = Vector3.Lerp(fromPos, targetPos, CameraVals[3].ParamValue);
	}// End of SmoothPos Method
}// End of Script
