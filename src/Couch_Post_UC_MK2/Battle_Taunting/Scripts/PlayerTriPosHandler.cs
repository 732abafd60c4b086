/*
 * Keeps the player inside the battle arena and controls turning between four facings. Awake takes
 * inset arena limits from a box collider. Each frame UberM first finds the player and its
 * Explore_Movement, then runs the current mode. In Limited mode the player is held on one of two
 * lines through the arena centre. A charge must fill before a trigger turns the facing, and the
 * player then slides over ShiftTime seconds to the matching spot on the crossing line before the
 * charge refills. In FreeMove mode the player is only clamped to the rectangle, and a full charge
 * lets a trigger turn the facing in place, with Explorer.CurrRott as the state both modes read and
 * change.
 */
using UnityEngine;

public class PlayerTriPosHandler : MonoBehaviour 
{
	#region Variables

	#region Objects
	public GameObject BattleArena;
	#endregion

	#region Timed

	public float ShiftTime;
	/// <summary>
	/// Time.time window of the current slide. The MoveRoot methods set it and ShifterM reads it to
	/// get progress.
	/// </summary>
	float ShiftStart;
	float ShiftEnd;

	public float ChargeSpeed;
	/// <summary>
	/// Charge level from 0 to 1. A turn needs it full, and every turn sets it back to 0.
	/// </summary>
	public float CurrGlitcher;

	#endregion

	/// <summary>
	/// Filled in Awake from the arena collider, so values typed into the inspector are replaced.
	/// </summary>
	public float MinX, MaxX, MiddleX, MinZ, MaxZ, MiddleZ;
	/// <summary>
	/// The player's fraction along the current facing's axis, from 0 to 1, counted from the end
	/// that facing treats as its start; see RelativePosHandlerM.
	/// </summary>
	float Holder;
	/// <summary>
	/// World coordinate on the new axis where the current slide ends.
	/// </summary>
	float Targetter;
	/// <summary>
	/// Player position when the slide began; ShifterM interpolates from this point.
	/// </summary>
	float InitterX, InitterZ;

	/// <summary>
	/// Inset taken off every arena edge, in world units.
	/// </summary>
	public float BorderOffset;

	GameObject PlayerS;

	/// <summary>
	/// Taken from the player object in UberM when it is not assigned.
	/// </summary>
	public Explore_Movement Explorer;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	#region Cam

	GameObject CameraMan;

	#endregion

	public Modes Mode;
	public Staters CurrState;

	/// <summary>
	/// Latch so a held key or trigger turns only once until it is released.
	/// </summary>
	bool Presser;

	#endregion

	#region Methods

	#region Void Methods

	#region Major

	void Awake()
	{
		// This stored setting is set to 0 each time the component wakes.
		PlayerPrefs.SetInt("CanUseMrHandy", 0);

		// Bounds are in world space, so the limits follow the arena's placement and scale.
		// Example: bounds x from -10 to 10 with BorderOffset 1 give MinX -9, MaxX 9 and MiddleX 0.
		var Arena = BattleArena.GetComponent<BoxCollider>();
		MinX = Arena.bounds.min.x + BorderOffset;
		MaxX = Arena.bounds.max.x - BorderOffset;

		MinZ = Arena.bounds.min.z + BorderOffset;
		MaxZ = Arena.bounds.max.z - BorderOffset;

		MiddleX = Mathf.Lerp (MinX, MaxX, 0.5f);
		MiddleZ = Mathf.Lerp (MinZ, MaxZ, 0.5f);

		CurrGlitcher = 0;
		// Starts uncharged, so the first turn must wait for a full charge.
		CurrState = Staters.Unseable;
	}

	void Update () 
	{
		UberM ();
	}

	void OnGUI()
	{
	}

	#endregion

	#region Minor

	/// <summary>
	/// Each frame does at most one setup step: first finding the player, then fetching its
	/// Explore_Movement. The mode logic only runs on later frames, so nothing moves until both
	/// references exist.
	/// </summary>
	void UberM()
	{
		if(PlayerS == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
		}

		else if(Explorer == null)
		{
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}

		else
		{
			switch(Mode)
			{
			case Modes.Limited:

				// In Useable and Unseable the player is pinned to the line. Shifting leaves
				// position control to ShifterM alone, so the pinning cannot undo the slide.
				switch(CurrState)
				{
				case Staters.Useable:

					RelativePosHandlerM();
					KeepPlayerAtPos();
					RottControlM();
					break;

				case Staters.Unseable:

					RelativePosHandlerM();
					KeepPlayerAtPos();
					// Charging only happens here. Once the charge is full, GlitchChargerM switches
					// to Useable and is no longer called in this mode.
					GlitchChargerM();

					break;

				case Staters.Shifting:

					ShiftingM();
					break;
				}

				break;

			case Modes.FreeMove:

				// FreeMove never reads CurrState. Here the charge itself gates turning, inside
				// RottControlM.
				KeepPlayerInBorders();
				GlitchChargerM();
				RottControlM();
				break;
			}
		}
	}

	/// <summary>
	/// Adds ChargeSpeed on each call, which is once per frame, so fill time is counted in frames:
	/// ChargeSpeed 0.02 fills in 50 frames. The call that finds the charge at 1 or more only clamps
	/// it and switches to Useable.
	/// </summary>
	void GlitchChargerM()
	{
		if (CurrGlitcher >= 1)
		{
			CurrGlitcher = 1;
			// Clearing the latch here lets a trigger already held when charging completes act on
			// the next read.
			Presser = false;
			CurrState = Staters.Useable;
		}

		else
		{
			CurrGlitcher += ChargeSpeed;
		}
	}

	/// <summary>
	/// Sets Holder from the coordinate the current facing moves along, each facing reading its axis
	/// from its own start end. Example: MinX 0, MaxX 10 and x 2.5 give 0.25 facing Normal0 but 0.75
	/// facing Back180.
	/// </summary>
	void RelativePosHandlerM()
	{
		switch(Explorer.CurrRott)
		{
		case Explore_Movement.PlayerRotts.Normal0:

			HolderTrackerM (MinX, MaxX, PlayerS.transform.position.x);
			break;

		case Explore_Movement.PlayerRotts.Left90:

			HolderTrackerM (MaxZ, MinZ, PlayerS.transform.position.z);
			break;

		case Explore_Movement.PlayerRotts.Back180:

			HolderTrackerM (MaxX, MinX, PlayerS.transform.position.x);
			break;

		case Explore_Movement.PlayerRotts.Right270:

			HolderTrackerM (MinZ, MaxZ, PlayerS.transform.position.z);
			break;
		}
	}

	void HolderTrackerM(float Min, float Max, float PlayerAxis)
	{
		// InverseLerp clamps, so a player outside the limits gives 0 or 1.
		Holder = Mathf.InverseLerp (Min, Max, PlayerAxis);
	}

	/// <summary>
	/// Normal0 and Back180 move along x: x is clamped into MinX to MaxX and z is pinned to MiddleZ.
	/// Left90 and Right270 clamp z instead and pin x to MiddleX.
	/// </summary>
	void KeepPlayerAtPos()
	{
		Vector3 PlayerPos = PlayerS.transform.position;

		if(Explorer.CurrRott == Explore_Movement.PlayerRotts.Normal0
			||
			Explorer.CurrRott == Explore_Movement.PlayerRotts.Back180)
		{
			if(PlayerPos.x < MinX)
			{
				PlayerPos = new Vector3(MinX, PlayerPos.y, PlayerPos.z);
			}

			else if(PlayerPos.x > MaxX)
			{
				PlayerPos = new Vector3(MaxX, PlayerPos.y, PlayerPos.z);
			}

			PlayerPos = new Vector3(PlayerPos.x, PlayerPos.y, MiddleZ);
		}

		else
		{
			if(PlayerPos.z < MinZ)
			{
				PlayerPos = new Vector3(PlayerPos.x, PlayerPos.y, MinZ);
			}

			else if(PlayerPos.z > MaxZ)
			{
				PlayerPos = new Vector3(PlayerPos.x, PlayerPos.y, MaxZ);
			}

			PlayerPos = new Vector3(MiddleX, PlayerPos.y, PlayerPos.z);
		}

		PlayerS.transform.position = PlayerPos;
	}

	/// <summary>
	/// Clamps x and z separately into the inset rectangle; y is left as it is.
	/// </summary>
	void KeepPlayerInBorders()
	{
		Vector3 PlayerPos = PlayerS.transform.position;

		if(PlayerPos.x < MinX)
		{
			PlayerPos = new Vector3(MinX, PlayerPos.y, PlayerPos.z);
		}

		else if(PlayerPos.x > MaxX)
		{
			PlayerPos = new Vector3(MaxX, PlayerPos.y, PlayerPos.z);
		}

		if(PlayerPos.z < MinZ)
		{
			PlayerPos = new Vector3(PlayerPos.x, PlayerPos.y, MinZ);
		}

		else if(PlayerPos.z > MaxZ)
		{
			PlayerPos = new Vector3(PlayerPos.x, PlayerPos.y, MaxZ);
		}

		PlayerS.transform.position = PlayerPos;
	}

	/// <summary>
	/// The first call only switches Explorer into Moving3D and reads no input; turns are handled
	/// from the next call on. In FreeMove a turn also needs a full charge, while in Limited mode
	/// reaching this method already requires the Useable state.
	/// </summary>
	void RottControlM()
	{
		if(Explorer.Moving3D == false)
		{
			Explorer.Moving3D = true;
		}

		else
		{
			switch(Mode)
			{
			case Modes.Limited:

				MakeRottingM();
				break;

			case Modes.FreeMove:

				if(CurrGlitcher >= 1)
				{
					MakeRottingM2();
				}

				break;
			}
		}
	}

	void MakeRottingM()
	{
		// Key 1 or the left trigger past 0.7 turns one way, and key 2 or the right trigger turns
		// the other. If both fire in one frame only the first acts, because the latch is set
		// before the second check.
		if(Input.GetKeyDown(KeyCode.Alpha1) || Input.GetAxis ("LT axis") > .7f)
		{
			if(Presser == false)
			{
				HalfCheckerM (true);
				Presser = true;
			}
		}

		if(Input.GetKeyDown(KeyCode.Alpha2) || Input.GetAxis ("RT axis") > .7f)
		{
			if(Presser == false)
			{
				HalfCheckerM (false);
				Presser = true;
			}
		}

		// The latch clears on a key release, or whenever both trigger axes are at or below 0.7.
		if(Input.GetKeyUp (KeyCode.Alpha1) || Input.GetKeyUp (KeyCode.Alpha2) 
			|| (Input.GetAxis ("LT axis") <= .7f && Input.GetAxis ("RT axis") <= .7f))
		{
			Presser = false;
		}
	}

	/// <summary>
	/// Same input scheme as MakeRottingM, but it turns in place through RottUp and RottDown with no
	/// slide, and only while Explorer is in its Exploring state.
	/// </summary>
	void MakeRottingM2()
	{
		if(Input.GetKeyDown(KeyCode.Alpha1) || Input.GetAxis ("LT axis") > .7f)
		{
			if(Presser == false && CheckIfExploringM() == true)
			{
				RottUp ();
				Presser = true;
			}
		}

		if(Input.GetKeyDown(KeyCode.Alpha2) || Input.GetAxis ("RT axis") > .7f)
		{
			if(Presser == false && CheckIfExploringM() == true)
			{
				RottDown ();
				Presser = true;
			}
		}

		if(Input.GetKeyUp (KeyCode.Alpha1) || Input.GetKeyUp (KeyCode.Alpha2) 
			|| (Input.GetAxis ("LT axis") <= .7f && Input.GetAxis ("RT axis") <= .7f))
		{
			Presser = false;
		}
	}

	bool CheckIfExploringM()
	{
		bool The_Statement = false;

		if(Explorer.Over_State == Explore_Movement.Player_States.Exploring)
		{
			The_Statement = true;
		}

		return The_Statement;
	}

	/// <summary>
	/// With boller true it always calls MoveRootUpM. With boller false it calls MoveRootDownM2 from
	/// Normal0 or Back180 and MoveRootDownM from Left90 or Right270, whichever half the player is
	/// in. These pairings leave Holder unchanged after the slide, so the player keeps its relative
	/// place on the new line.
	/// </summary>
	void HalfCheckerM(bool boller)
	{
		Vector3 Position = PlayerS.transform.position;

		switch(Explorer.CurrRott)
		{
		case Explore_Movement.PlayerRotts.Normal0:

			if(boller == true)
			{
				if(Position.x >= MiddleX)
				{
					MoveRootUpM ();
				}

				else
				{
					MoveRootUpM ();
				}
			}

			else
			{
				if(Position.x >= MiddleX)
				{
					MoveRootDownM2 ();
				}

				else
				{
					MoveRootDownM2 ();
				}
			}

			break;

		case Explore_Movement.PlayerRotts.Left90:

			if(boller == true)
			{
				if(Position.z >= MiddleZ)
				{
					MoveRootUpM ();
				}

				else
				{
					MoveRootUpM ();
				}
			}

			else
			{
				if(Position.z >= MiddleZ)
				{
					MoveRootDownM ();
				}

				else
				{
					MoveRootDownM ();
				}
			}

			break;

		case Explore_Movement.PlayerRotts.Back180:

			if(boller == true)
			{
				if(Position.x >= MiddleX)
				{
					MoveRootUpM ();
				}

				else
				{
					MoveRootUpM ();
				}
			}

			else
			{
				if(Position.x >= MiddleX)
				{
					MoveRootDownM2 ();
				}

				else
				{
					MoveRootDownM2 ();
				}
			}

			break;

		case Explore_Movement.PlayerRotts.Right270:

			if(boller == true)
			{
				if(Position.z >= MiddleZ)
				{
					MoveRootUpM ();
				}

				else
				{
					MoveRootUpM ();
				}
			}

			else
			{
				if(Position.z >= MiddleZ)
				{
					MoveRootDownM ();
				}

				else
				{
					MoveRootDownM ();
				}
			}

			break;
		}
	}

	/// <summary>
	/// Picks a down or up turn by which side of center poster is on. With Checks true, at or past
	/// center goes down; with Checks false the test becomes at or below center. Presse true uses
	/// the variants without 2, false the variants with 2.
	/// </summary>
	void HalfCompare(bool Presse, float poster, float center, bool Checks)
	{
		if(Checks == true)
		{
			if(Presse == true)
			{
				if(poster >= center)
				{
					MoveRootDownM ();
				}

				else
				{
					MoveRootUpM ();
				}
			}

			else
			{
				if(poster >= center)
				{
					MoveRootDownM2 ();
				}

				else
				{
					MoveRootUpM2 ();
				}
			}
		}

		else
		{
			if(Presse == true)
			{
				if(poster <= center)
				{
					MoveRootDownM ();
				}

				else
				{
					MoveRootUpM ();
				}
			}

			else
			{
				if(poster <= center)
				{
					MoveRootDownM2 ();
				}

				else
				{
					MoveRootUpM2 ();
				}
			}
		}
	}

	void ShiftingM()
	{
		if(ShifterM() == true)
		{
			// Going back to Unseable makes the charge refill before the next turn is read.
			CurrState = Staters.Unseable;
		}
	}

	/// <summary>
	/// Slides the player from the recorded start to Targetter on the new facing's axis and to the
	/// middle of the other axis, linearly from ShiftStart to ShiftEnd. Example: ShiftTime 0.5 and
	/// 0.25 s elapsed give Progress 0.5, halfway. Progress clamps at 1, so the player lands on the
	/// target, and the next call finds it within 0.02 on both axes.
	/// </summary>
	bool ShifterM()
	{
		bool Done = false;
		Vector3 PlayerPos = PlayerS.transform.position;

		if(Explorer.CurrRott == Explore_Movement.PlayerRotts.Normal0
			||
			Explorer.CurrRott == Explore_Movement.PlayerRotts.Back180)
		{
			if(PlayerPos.z >= MiddleZ - .02f && PlayerPos.z <= MiddleZ + .02f
				&&
				PlayerPos.x >= Targetter -.02f && PlayerPos.x <= Targetter+.02f)
			{
				Done = true;
			}

			else
			{
				// ShiftTime must be positive: when ShiftStart equals ShiftEnd, InverseLerp returns
				// 0 and the player stays at the start.
				float Progress = Mathf.InverseLerp(ShiftStart, ShiftEnd, 
					Time.time);

				float SpeedX = Mathf.Lerp (InitterX, Targetter, Progress);
				float SpeedZ = Mathf.Lerp (InitterZ, MiddleZ, Progress);

				PlayerPos = new Vector3 (SpeedX, PlayerPos.y, SpeedZ);
			}
		}

		else
		{
			if(PlayerPos.x >= MiddleX - .02f && PlayerPos.x <= MiddleX + .02f
				&&
				PlayerPos.z >= Targetter -.02f && PlayerPos.z <= Targetter+.02f)
			{
				Done = true;
			}

			else
			{
				float Progress = Mathf.InverseLerp(ShiftStart, ShiftEnd, 
					Time.time);

				float SpeedX = Mathf.Lerp (InitterX, MiddleX, Progress);
				float SpeedZ = Mathf.Lerp (InitterZ, Targetter, Progress);

				PlayerPos = new Vector3 (SpeedX, PlayerPos.y, SpeedZ);
			}
		}

		// On the done frame the position is written back unchanged.
		PlayerS.transform.position = PlayerPos;
		return Done;
	}
		
	/// <summary>
	/// Cycles Normal0, Left90, Back180, Right270 and back to Normal0 without moving the player.
	/// Zeroing the charge makes the next FreeMove turn wait for a refill.
	/// </summary>
	void RottUp()
	{
		CurrGlitcher = 0;

		switch(Explorer.CurrRott)
		{
		case Explore_Movement.PlayerRotts.Normal0:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;
			break;

		case Explore_Movement.PlayerRotts.Left90:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;
			break;

		case Explore_Movement.PlayerRotts.Back180:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;
			break;

		case Explore_Movement.PlayerRotts.Right270:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
			break;
		}
	}

	/// <summary>
	/// Runs the cycle of RottUp in reverse and also empties the charge.
	/// </summary>
	void RottDown()
	{
		CurrGlitcher = 0;

		switch(Explorer.CurrRott)
		{
		case Explore_Movement.PlayerRotts.Normal0:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;
			break;

		case Explore_Movement.PlayerRotts.Right270:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;
			break;

		case Explore_Movement.PlayerRotts.Back180:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;
			break;

		case Explore_Movement.PlayerRotts.Left90:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
			break;
		}
	}

	/// <summary>
	/// Records the start, advances the facing as RottUp does, and maps Holder onto the new axis so
	/// Holder reads the same after arrival. Example: from Normal0 with Holder 0.25, MinZ 0 and MaxZ
	/// 10, the facing becomes Left90 and Targetter 7.5, which Left90 reads as 0.25.
	/// </summary>
	void MoveRootUpM()
	{
		Vector3 Position = PlayerS.transform.position;

		InitterX = Position.x;
		InitterZ = Position.z;

		// The facing changes at once, so ShifterM works in the new facing for the whole slide.
		switch(Explorer.CurrRott)
		{
		case Explore_Movement.PlayerRotts.Normal0:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;

			Targetter = Mathf.Lerp (MaxZ, MinZ, Holder);

			break;

		case Explore_Movement.PlayerRotts.Left90:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;

			Targetter = Mathf.Lerp (MaxX, MinX, Holder);

			break;

		case Explore_Movement.PlayerRotts.Back180:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;

			Targetter = Mathf.Lerp (MinZ, MaxZ, Holder);

			break;

		case Explore_Movement.PlayerRotts.Right270:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;

			Targetter = Mathf.Lerp (MinX, MaxX, Holder);

			break;
		}

		ShiftStart = Time.time;
		ShiftEnd = ShiftStart + ShiftTime;

		CurrState = Staters.Shifting;
		CurrGlitcher = 0;
	}

	/// <summary>
	/// Makes the same turn as MoveRootUpM but targets the mirrored point, so Holder reads 1 minus
	/// its old value after arrival: 0.25 becomes 0.75.
	/// </summary>
	void MoveRootUpM2()
	{
		Vector3 Position = PlayerS.transform.position;

		InitterX = Position.x;
		InitterZ = Position.z;

		switch(Explorer.CurrRott)
		{
		case Explore_Movement.PlayerRotts.Normal0:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;

			Targetter = Mathf.Lerp (MinZ, MaxZ, Holder);

			break;

		case Explore_Movement.PlayerRotts.Left90:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;

			Targetter = Mathf.Lerp (MinX, MaxX, Holder);

			break;

		case Explore_Movement.PlayerRotts.Back180:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;

			Targetter = Mathf.Lerp (MaxZ, MinZ, Holder);

			break;

		case Explore_Movement.PlayerRotts.Right270:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;

			Targetter = Mathf.Lerp (MaxX, MinX, Holder);

			break;
		}

		ShiftStart = Time.time;
		ShiftEnd = ShiftStart + ShiftTime;

		CurrState = Staters.Shifting;
		CurrGlitcher = 0;
	}

	/// <summary>
	/// Turns as RottDown does. Leaving Normal0 or Back180 the target mirrors Holder, so 0.25
	/// becomes 0.75; leaving Right270 or Left90 the target keeps it.
	/// </summary>
	void MoveRootDownM()
	{
		Vector3 Position = PlayerS.transform.position;

		InitterX = Position.x;
		InitterZ = Position.z;

		switch(Explorer.CurrRott)
		{
		case Explore_Movement.PlayerRotts.Normal0:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;

			Targetter = Mathf.Lerp (MaxZ, MinZ, Holder);

			break;

		case Explore_Movement.PlayerRotts.Right270:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;

			Targetter = Mathf.Lerp (MaxX, MinX, Holder);

			break;

		case Explore_Movement.PlayerRotts.Back180:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;

			Targetter = Mathf.Lerp (MinZ, MaxZ, Holder);

			break;

		case Explore_Movement.PlayerRotts.Left90:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;

			Targetter = Mathf.Lerp (MinX, MaxX, Holder);

			break;
		}

		ShiftStart = Time.time;
		ShiftEnd = ShiftStart + ShiftTime;

		CurrState = Staters.Shifting;
		CurrGlitcher = 0;
	}

	/// <summary>
	/// Makes the same turn as MoveRootDownM with the opposite mapping: Holder is kept when leaving
	/// Normal0 or Back180 and mirrored when leaving Right270 or Left90.
	/// </summary>
	void MoveRootDownM2()
	{
		Vector3 Position = PlayerS.transform.position;

		InitterX = Position.x;
		InitterZ = Position.z;

		switch(Explorer.CurrRott)
		{
		case Explore_Movement.PlayerRotts.Normal0:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;

			Targetter = Mathf.Lerp (MinZ, MaxZ, Holder);

			break;

		case Explore_Movement.PlayerRotts.Right270:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;

			Targetter = Mathf.Lerp (MinX, MaxX, Holder);

			break;

		case Explore_Movement.PlayerRotts.Back180:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;

			Targetter = Mathf.Lerp (MaxZ, MinZ, Holder);

			break;

		case Explore_Movement.PlayerRotts.Left90:

			Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;

			Targetter = Mathf.Lerp (MaxX, MinX, Holder);

			break;
		}

		ShiftStart = Time.time;
		ShiftEnd = ShiftStart + ShiftTime;

		CurrState = Staters.Shifting;
		CurrGlitcher = 0;
	}
	#endregion

	#endregion

	#endregion

	#region Enums

	/// <summary>
	/// Limited pins the player to the centre lines and slides on turns; FreeMove clamps to the
	/// rectangle and turns in place.
	/// </summary>
	public enum Modes
	{
		Limited,
		FreeMove
	};

	/// <summary>
	/// Read only in Limited mode: Useable reads turn input, Unseable recharges and Shifting slides.
	/// </summary>
	public enum Staters
	{
		Useable,
		Unseable,
		Shifting
	}

	#endregion
}
