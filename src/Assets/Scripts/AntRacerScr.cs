/*
 * Moves a racer through a fixed sequence of states: it waits at the start, runs toward negative x,
 * and switches to AfterMove on reaching Values[1] and to Done on reaching Values[1] + Values[2].
 * This class never sets Racing itself, so the race begins only when the public CurrState is set to
 * it. Update picks the animation and checks arrival, and FixedUpdate sets the horizontal velocity
 * for the same state. While Racing, the racer moves only when the player's state is Exploring,
 * Fighting or Tossed, so it pauses during dialogs or other player states.
 */
using UnityEngine;
using System.Collections.Generic;

public class AntRacerScr : MonoBehaviour 
{
	tk2dSpriteAnimator Minator;
	public string StartingAnim, RacingAnim, VictoryAnim, DefeatedAnim;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public bool Won;
	Explore_Movement Explorer;
	public enum Staters
	{
		AtStart,
		Racing,
		Done,
		AfterMove,
	}

	public Staters CurrState;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// Use this for initialization
	void Start () 
	{
		Minator = GetComponent<tk2dSpriteAnimator>();
		CurrState = Staters.AtStart;
	}
	// Update is called once per frame
	void Update () 
	{
		switch(CurrState)
		{
		case Staters.AtStart:
			MakeAnimPlayM(StartingAnim);
			break;
		case Staters.Racing:
			MakeAnimPlayM(RacingAnim);
			// Arrival uses a window of Values[3] around the target: with Values[1] = 10 and
			// Values[3] = 0.5, the state changes once x is between 9.5 and 10.5.
			CheckIfArrivedAt(Values[1].ParamValue, Staters.AfterMove);
			break;
		case Staters.AfterMove:
			MakeAnimPlayM(RacingAnim);
			CheckIfArrivedAt(Values[1].ParamValue + Values[2].ParamValue, Staters.Done);
			break;
		case Staters.Done:
			if(Won)
			{
				MakeAnimPlayM(VictoryAnim);
			}
			else
			{
				MakeAnimPlayM(DefeatedAnim);
			}
			break;
		}
	}

	void FixedUpdate()
	{
		switch(CurrState)
		{
		case Staters.AtStart:
			MakeRigidSpeedM(0.0f);
			break;
		case Staters.Racing:
			// The player's Explore_Movement is looked up lazily, so the first Racing physics step
			// only finds it and leaves the velocity as it is.
			if(Explorer == null)
			{
				Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
			}
			else if(Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State == Explore_Movement.Player_States.Fighting || Explorer.Over_State == Explore_Movement.Player_States.Tossed)
			{
				// The minus sign makes Values[0] a speed toward negative x.
				MakeRigidSpeedM(- Values[0].ParamValue);
			}
			else
			{
				MakeRigidSpeedM(0.0f);
			}
			break;
		case Staters.AfterMove:
			MakeRigidSpeedM(- Values[0].ParamValue);
			break;
		case Staters.Done:
			MakeRigidSpeedM(0.0f);
			break;
		}
	}

	bool CheckIfArrivedAt(float WhereX, Staters ToState)
	{
		bool Arrived = false;
		float ThisX = transform.position.x;
		if(ThisX >= WhereX  - Values[3].ParamValue && ThisX <= WhereX + Values[3].ParamValue)
		{
			Arrived = true;
		}

		if(Arrived)
		{
			CurrState = ToState;
		}

		return Arrived;
	}

	void MakeRigidSpeedM(float Speed)
	{
		// Only x is replaced; y keeps its current value so falling or gravity is not cancelled,
		// and z is zeroed.
		Vector3 PushVect = new Vector3(Speed, rigidbody.velocity.y, 0.0f);
		if(rigidbody.velocity != PushVect)
		{
			rigidbody.velocity = PushVect;
		}
	}

	void MakeAnimPlayM(string ToPlay)
	{
		// Play is called only when the clip is not already playing, because Update calls this
		// every frame.
		if(!Minator.IsPlaying(ToPlay))
		{
			Minator.Play(ToPlay);
		}
	}
}
