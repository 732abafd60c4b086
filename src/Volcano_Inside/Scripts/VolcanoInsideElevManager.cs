/*
 * Places an elevator at one of six stop heights, chosen from the scene name stored in PlayerPrefs
 * "PastScene", and then runs it as a small state machine each frame. UpSwitchPressM and
 * DownSwitchPressM pick a neighbouring stop and put the elevator into Waiting. After Vals[7]
 * seconds a coroutine switches it to Ascending or Descending, and Update translates it until
 * HeighDetectionM sees the target height and MakeIdleM settles it there. The sprite name set along
 * the way decides which rail colliders are enabled, and the move state and current stop decide
 * which switch objects are shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VolcanoInsideElevManager : MonoBehaviour {

	public GameObject ElevatorObj;
	/// <summary>
	/// Its current sprite name is what VarandaCollManager reads, so calling SetSprite is how the
	/// open/closed colliders get changed.
	/// </summary>
	tk2dSprite ElevatorSpritter;

	public BoxCollider VarandaOpenR;
	public BoxCollider VarandaClosedR;
	public BoxCollider VarandaOpenL;
	public BoxCollider VarandaClosedL;

	public GameObject UpSwitch;
	public GameObject DownSwitch;

	GameObject PlayerS;
	Explore_Movement Explorer;

	public tk2dSpriteAnimator[] Dusters;

	//0 FinalAscend,
	//1 FirstStop,
	//2 SecondStop,
	//3 ThirdStop,
	//4 FourthStop,
	//5 RockBottom

	public List<FloatsBuilder> Vals = new List<FloatsBuilder>();
	/// <summary>
	/// Vals[0] is the travel speed and Vals[7] the start delay; Vals[1] to Vals[6] are the heights
	/// for FinalAscend to RockBottom, so a stop's height is at index stop value plus one (ThirdStop
	/// = 3 uses Vals[4]). SoundClips[0] plays on start, [1] on arrival and [2] loops while moving.
	/// </summary>
	public List<AudioClipsBuilder> SoundClips = new List<AudioClipsBuilder>();

	public Stoppers CurrStop;
	/// <summary>
	/// Only read while moving or waiting; MakeIdleM copies it into CurrStop on arrival.
	/// </summary>
	public Stoppers TargetStop;
	public enum Stoppers
	{
		FinalAscend,
		FirstStop,
		SecondStop,
		ThirdStop,
		FourthStop,
		RockBottom
	}

	//0 Descending,
	//1 Ascending,
	//2 Idling,
	//3 Waiting
	public MovingStaters MoveState;
	public enum MovingStaters
	{
		Descending,
		Ascending,
		Idling,
		Waiting
	}

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start ()
	{
		ElevatorSpritter = ElevatorObj.GetComponent<tk2dSprite>();
		// Each branch sets position, sprite, colliders, CurrStop and MoveState together so the
		// first Update sees a consistent state.
		string LastScene = PlayerPrefs.GetString("PastScene");

		if(LastScene == "Island Volcano Climb 1")
		{
			MoveElevToHeigh(Vals[1].ParamValue);

			ElevatorSpritter.SetSprite("Volcano Elevator 1");

			VarandaClosedL.enabled = true;
			VarandaClosedR.enabled = true;
			VarandaOpenL.enabled = false;
			VarandaOpenR.enabled = false;

			// Arriving from the climb scene starts the descent at once, with no Waiting delay,
			// start sound or dust.
			MoveState = MovingStaters.Descending;

			CurrStop = Stoppers.FinalAscend;
			TargetStop = Stoppers.FirstStop;

			Trackingtong.PlayLoopedOnSpecific(ElevatorObj.audio, SoundClips[2].Clip);
		}

		else if(LastScene == "Island Volcano Inside 1 Door 1")
		{
			MoveElevToHeigh(Vals[2].ParamValue);

			ElevatorSpritter.SetSprite("Volcano Elevator 2");

			VarandaClosedL.enabled = true;
			VarandaClosedR.enabled = false;
			VarandaOpenL.enabled = false;
			VarandaOpenR.enabled = true;

			CurrStop = Stoppers.FirstStop;

			MoveState = MovingStaters.Idling;
		}

		else if(LastScene == "Island Volcano Inside 1 Door 2")
		{
			MoveElevToHeigh(Vals[3].ParamValue);

			ElevatorSpritter.SetSprite("Volcano Elevator 2");

			VarandaClosedL.enabled = true;
			VarandaClosedR.enabled = false;
			VarandaOpenL.enabled = false;
			VarandaOpenR.enabled = true;

			CurrStop = Stoppers.SecondStop;

			MoveState = MovingStaters.Idling;
		}

		else if(LastScene == "Island Volcano Inside 1 Door 3")
		{
			MoveElevToHeigh(Vals[4].ParamValue);

			ElevatorSpritter.SetSprite("Volcano Elevator 2");

			VarandaClosedL.enabled = true;
			VarandaClosedR.enabled = false;
			VarandaOpenL.enabled = false;
			VarandaOpenR.enabled = true;

			CurrStop = Stoppers.ThirdStop;

			MoveState = MovingStaters.Idling;
		}

		else if(LastScene == "Island Volcano Inside 1 Door 4")
		{
			MoveElevToHeigh(Vals[5].ParamValue);

			ElevatorSpritter.SetSprite("Volcano Elevator 2");

			VarandaClosedL.enabled = true;
			VarandaClosedR.enabled = false;
			VarandaOpenL.enabled = false;
			VarandaOpenR.enabled = true;

			CurrStop = Stoppers.FourthStop;

			MoveState = MovingStaters.Idling;
		}

		else
		{
			// Any other PastScene value starts the elevator at RockBottom with both sides open.
			MoveElevToHeigh(Vals[6].ParamValue);

			ElevatorSpritter.SetSprite("Volcano Elevator 3");

			VarandaClosedL.enabled = false;
			VarandaClosedR.enabled = false;
			VarandaOpenL.enabled = true;
			VarandaOpenR.enabled = true;

			CurrStop = Stoppers.RockBottom;

			MoveState = MovingStaters.Idling;
		}
	}

	void MoveElevToHeigh(float Heigh)
	{
		ElevatorObj.transform.position = new Vector3(
			ElevatorObj.transform.position.x,
			Heigh,
			ElevatorObj.transform.position.z);
	}

	void Update ()
	{
		UberM();
	}

	/// <summary>
	/// Colliders and switches are refreshed from the state left by the previous frame, before this
	/// frame's movement and arrival check can change it.
	/// </summary>
	void UberM()
	{
		VarandaCollManager();
		SwitchesManagerM();

		switch(MoveState)
		{
		case MovingStaters.Idling:
			ElevatorMoverM(Vector3.zero);
			break;

		case MovingStaters.Descending:
			ElevatorMoverM(Vector3.down);
			switch(TargetStop)
			{
			case Stoppers.FirstStop:
				HeighDetectionM(Vals[2].ParamValue);
				break;
			case Stoppers.SecondStop:
				HeighDetectionM(Vals[3].ParamValue);
				break;
			case Stoppers.ThirdStop:
				HeighDetectionM(Vals[4].ParamValue);
				break;
			case Stoppers.FourthStop:
				HeighDetectionM(Vals[5].ParamValue);
				break;
			case Stoppers.RockBottom:
				HeighDetectionM(Vals[6].ParamValue);
				break;
			}
			break;

		case MovingStaters.Ascending:
			ElevatorMoverM(Vector3.up);
			switch(TargetStop)
			{
			case Stoppers.FinalAscend:
				// The upward target is two units above the stored FinalAscend height, so an
				// elevator that started there at Vals[1] ends up higher than it began.
				HeighDetectionM(Vals[1].ParamValue + 2);
				break;
			case Stoppers.FirstStop:
				HeighDetectionM(Vals[2].ParamValue);
				break;
			case Stoppers.SecondStop:
				HeighDetectionM(Vals[3].ParamValue);
				break;
			case Stoppers.ThirdStop:
				HeighDetectionM(Vals[4].ParamValue);
				break;
			case Stoppers.FourthStop:
				HeighDetectionM(Vals[5].ParamValue);
				break;
			}
			break;

		case MovingStaters.Waiting:
			ElevatorMoverM(Vector3.zero);
			break;
		}
	}

	void ElevatorMoverM(Vector3 Direction)
	{
		// Movement is frame-rate independent: with Vals[0] = 3 at 60 frames per second each frame
		// moves 0.05 units.
		ElevatorObj.transform.Translate(Direction * Vals[0].ParamValue * Time.deltaTime);
	}

	/// <summary>
	/// Each branch tests one marker collider and writes all four only when that marker is in the
	/// wrong state, so a steady sprite costs no collider changes.
	/// </summary>
	void VarandaCollManager()
	{
		if(ElevatorSpritter.CurrentSprite.name == "Volcano Elevator 2")
		{
			if(VarandaOpenR.enabled == false)
			{
				VarandaClosedR.enabled = false;
				VarandaClosedL.enabled = true;

				VarandaOpenL.enabled = false;
				VarandaOpenR.enabled = true;
			}
		}
		else if(ElevatorSpritter.CurrentSprite.name == "Volcano Elevator 3")
		{
			if(VarandaOpenL.enabled == false)
			{
				VarandaClosedR.enabled = false;
				VarandaClosedL.enabled = false;

				VarandaOpenR.enabled = true;
				VarandaOpenL.enabled = true;
			}
		}
		else
		{
			if(VarandaClosedR.enabled == false)
			{
				VarandaOpenR.enabled = false;
				VarandaOpenL.enabled = false;

				VarandaClosedL.enabled = true;
				VarandaClosedR.enabled = true;
			}
		}
	}

	void HeighDetectionM(float TargetHeigh)
	{
		switch(MoveState)
		{
		case MovingStaters.Idling:
			break;

		case MovingStaters.Descending:
			// The position is not clamped to TargetHeigh, so the elevator stops at or slightly
			// past it, by up to one frame of travel.
			if(ElevatorObj.transform.position.y <= TargetHeigh)
			{
				MakeIdleM();
			}
			break;

		case MovingStaters.Ascending:
			if(ElevatorObj.transform.position.y >= TargetHeigh)
			{
				MakeIdleM();
			}
			break;

		case MovingStaters.Waiting:
			break;
		}
	}

	/// <summary>
	/// Arrival sequence: record the stop, play dust, pick the sprite (RockBottom opens both sides,
	/// other stops the right), stop the travel loop and play the arrival clip.
	/// </summary>
	void MakeIdleM()
	{
		CurrStop = TargetStop;

		foreach(tk2dSpriteAnimator Deeh in Dusters)
		{
			Deeh.Play();
		}

		if(CurrStop == Stoppers.RockBottom)
		{
			ElevatorSpritter.SetSprite("Volcano Elevator 3");
		}
		else
		{
			ElevatorSpritter.SetSprite("Volcano Elevator 2");
		}

		ElevatorObj.audio.Stop();
		Trackingtong.PlayOneShotOnSecondary(SoundClips[1].Clip);

		MoveState = MovingStaters.Idling;
	}

	void SwitchesManagerM()
	{
		// While moving only the reversing switch is shown (Descending shows Up, Ascending shows
		// Down), and Waiting hides both so presses can't queue during the delay.
		switch(MoveState)
		{
		case MovingStaters.Idling:
			switch(CurrStop)
			{
			case Stoppers.FirstStop:
				// A nonzero PlayerPrefs value hides the Down switch at this stop; a missing key
				// reads as 0 and keeps it.
				if(PlayerPrefs.GetInt("FirstFloorSalsa") != 0)
				{
					SwitcherAblerM(true, false);
				}
				else
				{
					SwitcherAblerM(true, true);
				}
				break;
			case Stoppers.SecondStop:
				SwitcherAblerM(true, true);
				break;
			case Stoppers.ThirdStop:
				if(PlayerPrefs.GetInt("SecondFloorSalsa") != 0)
				{
					SwitcherAblerM(true, false);
				}
				else
				{
					SwitcherAblerM(true, true);
				}
				break;
			case Stoppers.FourthStop:
				if(PlayerPrefs.GetInt("ThirdFloorSalsa") != 0)
				{
					SwitcherAblerM(true, false);
				}
				else
				{
					SwitcherAblerM(true, true);
				}
				break;
			case Stoppers.RockBottom:
				SwitcherAblerM(true, false);
				break;
			}
			break;
			case MovingStaters.Waiting:
				SwitcherAblerM(false, false);
				break;
			case MovingStaters.Descending:
				SwitcherAblerM(true, false);
				break;
			case MovingStaters.Ascending:
				SwitcherAblerM(false, true);
				break;
		}
	}

	/// <summary>
	/// SetActive is called only when activeInHierarchy differs from the requested state.
	/// </summary>
	void SwitcherAblerM(bool UpSwitchAble, bool DownSwitchAble)
	{
		if(UpSwitch.activeInHierarchy == true && UpSwitchAble == false)
		{
			UpSwitch.SetActive(UpSwitchAble);
		}
		else if(UpSwitch.activeInHierarchy == false && UpSwitchAble == true)
		{
			UpSwitch.SetActive(UpSwitchAble);
		}

		if(DownSwitch.activeInHierarchy == true && DownSwitchAble == false)
		{
			DownSwitch.SetActive(DownSwitchAble);
		}
		else if(DownSwitch.activeInHierarchy == false && DownSwitchAble == true)
		{
			DownSwitch.SetActive(DownSwitchAble);
		}
	}

	/// <summary>
	/// Presses while Waiting or Ascending do nothing. When Idling the new target is one stop above
	/// CurrStop.
	/// </summary>
	public void UpSwitchPressM()
	{
		switch(MoveState)
		{
		case MovingStaters.Idling:
			switch(CurrStop)
			{
			case Stoppers.FirstStop:
				MakeElevState(Stoppers.FinalAscend, MovingStaters.Ascending);
				break;
			case Stoppers.SecondStop:
				MakeElevState(Stoppers.FirstStop, MovingStaters.Ascending);
				break;
			case Stoppers.ThirdStop:
				MakeElevState(Stoppers.SecondStop, MovingStaters.Ascending);
				break;
			case Stoppers.FourthStop:
				MakeElevState(Stoppers.ThirdStop, MovingStaters.Ascending);
				break;
			case Stoppers.RockBottom:
				MakeElevState(Stoppers.FourthStop, MovingStaters.Ascending);
				break;
			}
			break;

		// Mid-descent the reversal is relative to TargetStop: descending toward ThirdStop and
		// pressing Up sets SecondStop as the new target.
		case MovingStaters.Descending:
			switch(TargetStop)
			{
			case Stoppers.FirstStop:
				MakeElevState(Stoppers.FinalAscend, MovingStaters.Ascending);
				break;
			case Stoppers.SecondStop:
				MakeElevState(Stoppers.FirstStop, MovingStaters.Ascending);
				break;
			case Stoppers.ThirdStop:
				MakeElevState(Stoppers.SecondStop, MovingStaters.Ascending);
				break;
			case Stoppers.FourthStop:
				MakeElevState(Stoppers.ThirdStop, MovingStaters.Ascending);
				break;
			case Stoppers.RockBottom:
				MakeElevState(Stoppers.FourthStop, MovingStaters.Ascending);
				break;
			}
			break;
		}
	}

	public void DownSwitchPressM()
	{
		switch(MoveState)
		{
		case MovingStaters.Idling:
			switch(CurrStop)
			{
			case Stoppers.FirstStop:
				// When SecondFloorSalsa is exactly 1, the first stop's Down goes straight to
				// ThirdStop, skipping SecondStop.
				if(PlayerPrefs.GetInt("SecondFloorSalsa") == 1)
				{
					MakeElevState(Stoppers.ThirdStop, MovingStaters.Descending);
				}
				else
				{
					MakeElevState(Stoppers.SecondStop, MovingStaters.Descending);
				}
				break;
			case Stoppers.SecondStop:
				MakeElevState(Stoppers.ThirdStop, MovingStaters.Descending);
				break;
			case Stoppers.ThirdStop:
				MakeElevState(Stoppers.FourthStop, MovingStaters.Descending);
				break;
			case Stoppers.FourthStop:
				MakeElevState(Stoppers.RockBottom, MovingStaters.Descending);
				break;
			}
			break;

		case MovingStaters.Ascending:
			switch(TargetStop)
			{
			case Stoppers.FinalAscend:
				MakeElevState(Stoppers.FirstStop, MovingStaters.Descending);
				break;
			case Stoppers.FirstStop:
				if(PlayerPrefs.GetInt("SecondFloorSalsa") == 1)
				{
					MakeElevState(Stoppers.ThirdStop, MovingStaters.Descending);
				}
				else
				{
					MakeElevState(Stoppers.SecondStop, MovingStaters.Descending);
				}
				break;
			case Stoppers.SecondStop:
				MakeElevState(Stoppers.ThirdStop, MovingStaters.Descending);
				break;
			case Stoppers.ThirdStop:
				MakeElevState(Stoppers.FourthStop, MovingStaters.Descending);
				break;
			case Stoppers.FourthStop:
				MakeElevState(Stoppers.RockBottom, MovingStaters.Descending);
				break;
			}
			break;
		}
	}

	void MakeElevState(Stoppers Target, MovingStaters Mover)
	{
		TargetStop = Target;

		// Dust and the closed sprite only apply when leaving a stop; a mid-travel reversal keeps
		// the current sprite and only replays the start sound.
		if(MoveState == MovingStaters.Idling)
		{
			foreach(tk2dSpriteAnimator Deeh in Dusters)
			{
				Deeh.Play();
			}
			ElevatorSpritter.SetSprite("Volcano Elevator 1");
		}
		Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);

		// Waiting halts the translation and hides both switches until WaitToStart fires.
		MoveState = MovingStaters.Waiting;
		StartCoroutine(WaitToStart(Mover));
	}

	IEnumerator WaitToStart(MovingStaters MoveWay)
	{
		// MoveState is overwritten unconditionally after the delay. This is consistent because no
		// press is accepted while Waiting.
		yield return new WaitForSeconds(Vals[7].ParamValue);

		MoveState = MoveWay;
		Trackingtong.PlayLoopedOnSpecific(ElevatorObj.audio, SoundClips[2].Clip);
	}
}
