/*
 * Lets the player grab and climb a vine. Trigger callbacks track whether the player is inside the
 * vine's collider. Each frame UberMethod first finds the player and its Explore_Movement, then
 * either waits for climb input (Idle) or holds the player on the vine (Climbing). Start turns the
 * inspector offsets in Values[0] and Values[1] into left and right climbing x positions and bottom
 * and top y limits in Values[2]–[5]. While climbing, those four values are copied into
 * Explore_Movement's Values[0]–[3] every frame. The vine goes back to Idle when a jump press
 * releases it or when the player's state returns to Exploring or Tossed.
 */
using UnityEngine;
using System.Collections.Generic;

public class VineToClimbScript : MonoBehaviour 
{
	/// <summary>
	/// True while the player is inside the trigger and was exploring at that moment. It gates climb
	/// detection and is cleared on exit, on a jump release or by NoClimbingM.
	/// </summary>
	private bool PlayerHere;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private GameObject PlayerS;
	public Explore_Movement Explorer;
	private BoxCollider BoxerBox;
	public AudioClip ClimbSound;

	/// <summary>
	/// Index use: 0 is the horizontal offset from the vine's centre, 1 the vertical inset from the
	/// collider's ends, 2 and 3 the left and right climbing x, 4 and 5 the lowest and highest
	/// climbing y. Start writes indices 2–5, so the list needs at least six entries, and a
	/// HorizontalMover also reads index 8.
	/// </summary>
	public List <FloatsBuilder> Values= new List<FloatsBuilder>();

	public enum VineStates 
	{
		Idle, Climbing
	}
	public VineStates VineState;

	public enum VineTypes
	{
		Static,HorizontalMover,VerticalMover
	}
	[SerializeField]
	private VineTypes VineType;

	void OnTriggerEnter (Collider Detektor)
	{
		// Comparing against PlayerS means contacts are ignored until UberMethod has found the
		// player.
		if(Detektor.gameObject == PlayerS)
		{
			if(Explorer.Over_State == Explore_Movement.Player_States.Exploring)
			{
				PlayerHere = true;
			}
		}

	}
	void OnTriggerStay (Collider Detektor)
	{
		if(Detektor.gameObject == PlayerS)
		{
			if(Explorer.Over_State == Explore_Movement.Player_States.Exploring)
			{
				// Re-arms PlayerHere after a jump release cleared it while the player is still
				// inside the collider, so the vine can be grabbed again without leaving and
				// re-entering.
				if(PlayerHere == false)
				{
					PlayerHere = true;
				}
			}
		}
	}
	void OnTriggerExit (Collider Detektor)
	{
		if(Detektor.gameObject == PlayerS)
		{
			PlayerHere = false;
		}
	}
	// Use this for initialization
	void Start () 
	{
		VineState = VineStates.Idle;
		BoxerBox = GetComponent<BoxCollider> ();
		// Example: a vine at x = 10 with Values[0] = 0.5 gives a climbing x of 9.5 on the left and
		// 10.5 on the right. A collider spanning y 0 to 8 with Values[1] = 1 limits climbing to y
		// 1–7.
		Values [2].ParamValue = transform.position.x - Values [0].ParamValue;
		Values [3].ParamValue = transform.position.x + Values [0].ParamValue;
		Values [4].ParamValue = BoxerBox.bounds.min.y + Values [1].ParamValue;
		Values [5].ParamValue = BoxerBox.bounds.max.y - Values [1].ParamValue;

	}
	
	// Update is called once per frame
	void Update () 
	{
		UberMethod ();
	}

	void UberMethod()
	{
		// Nothing else runs until the player has been found, because every later step reads
		// PlayerS and Explorer.
		if(PlayerS == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}else
		{
			if(Explorer == null)
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		// Runs before the state switch, so a vine whose climber has already returned to Exploring
		// or Tossed is reset this frame instead of pulling the player back on.
		NoClimbingM ();
		switch(VineType)
		{
		case VineTypes.Static:

			break;
		case VineTypes.HorizontalMover:
			// A horizontally moving vine recomputes its left and right grip x from the collider's
			// current bounds each frame, so the grip points follow it.
			Values[2].ParamValue = this.collider.bounds.min.x + Values[8].ParamValue;
			Values[3].ParamValue = this.collider.bounds.max.x + Values[0].ParamValue;
			break;
		}
		switch(VineState)
		{
		case VineStates.Idle:
			ClimbDetectionM();
			break;
		case VineStates.Climbing:
			BeingClimbedM();
			break;
		}
		}


	}

	void BeingClimbedM()
	{
		
		// Each frame this snaps x to the held side, publishes this vine's side positions and
		// height limits to the player, then handles release and clamps height.
		PlayerPosCorr ();
		MakeExploreVal (0, 2);
		MakeExploreVal (1, 3);
		MakeExploreVal (2, 4);
		MakeExploreVal (3, 5);
		// Jump releases the vine. Clearing PlayerHere keeps ClimbDetectionM from grabbing again
		// until OnTriggerStay sets it.
		if(Input.GetButtonDown("joystick button 0")||Input.GetKeyDown(KeyCode.Space))
		{
			PlayerHere = false;
			VineState = VineStates.Idle;
		}
		// Keeps the player between the bottom limit (Values[4]) and the top limit (Values[5]).
		if(PlayerS.transform.position.y < Values[4].ParamValue)
		{
			PlayerS.transform.position = new Vector3(PlayerS.transform.position.x,Values[4].ParamValue,PlayerS.transform.position.z);
		}else if(PlayerS.transform.position.y > Values[5].ParamValue)
		{
			PlayerS.transform.position = new Vector3(PlayerS.transform.position.x,Values[5].ParamValue,PlayerS.transform.position.z);
		}
		
	}

	void PlayerPosCorr()
	{
		// Left-side climb states pin x to Values[2] and right-side ones to Values[3]. Any other
		// climb state leaves x unchanged.
		if(Explorer.ClimbState == Explore_Movement.ClimbingStates.DowningL || Explorer.ClimbState == Explore_Movement.ClimbingStates.UppingL || Explorer.ClimbState == Explore_Movement.ClimbingStates.IdlingL)
		{
			if(PlayerS.transform.position.x != Values[2].ParamValue)
			{
				PlayerS.transform.position = new Vector3(Values[2].ParamValue,PlayerS.transform.position.y,PlayerS.transform.position.z);
			}
		}else if(Explorer.ClimbState == Explore_Movement.ClimbingStates.DowningR || Explorer.ClimbState == Explore_Movement.ClimbingStates.UppingR || Explorer.ClimbState == Explore_Movement.ClimbingStates.IdlingR)
		{
			if(PlayerS.transform.position.x != Values[3].ParamValue)
			{
				PlayerS.transform.position = new Vector3(Values[3].ParamValue,PlayerS.transform.position.y,PlayerS.transform.position.z);
			}
		}
	
	}

	void MakeExploreVal(int ExpValPos,int OwnValPos)
	{
		// Writes only when the value differs. The pairs used are player index 0 from 2, 1 from 3,
		// 2 from 4 and 3 from 5.
		if(Explorer.Values [ExpValPos].ParamValue != Values [OwnValPos].ParamValue)
		{
			Explorer.Values [ExpValPos].ParamValue = Values [OwnValPos].ParamValue;
		}
	}

	void ClimbDetectionM()
	{
		if(PlayerHere)
		{
			switch(Explorer.CurrentInput)
			{
			case Explore_Movement.InputType.MouseAndKey:
				if(Explorer.Over_State == Explore_Movement.Player_States.Exploring)
				{
					// A player at or left of the vine's centre grabs its left side, otherwise the
					// right side. Up without Down or Down without Up starts a climb; both keys or
					// neither do nothing.
					if(PlayerS.transform.position.x <= transform.position.x)
					{
						if(Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow))
						{
							MakePlayerClimb(Explore_Movement.ClimbingStates.UppingL,true);
						}else
						{
							if(!Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.DownArrow))
							{
								MakePlayerClimb(Explore_Movement.ClimbingStates.DowningL,true);
							}
						}
					}else
					{
						if(Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow))
						{
							MakePlayerClimb(Explore_Movement.ClimbingStates.UppingR,false);
						}else
						{
							if(!Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.DownArrow))
							{
								MakePlayerClimb(Explore_Movement.ClimbingStates.DowningR,false);
							}
						}
					}
				}
				break;
			case Explore_Movement.InputType.PcController:
				if(Explorer.Over_State == Explore_Movement.Player_States.Exploring)
				{
					if(PlayerS.transform.position.x <= transform.position.x)
					{
						// Both checks are tested in the same frame. If both report true,
						// MakePlayerClimb runs twice and the downward state, set last, is kept.
						if(Explorer.CheckCompareForAboveY())
						{
							MakePlayerClimb(Explore_Movement.ClimbingStates.UppingL,true);;
						}
						if(Explorer.CheckCompareForBelowY())
						{
							MakePlayerClimb(Explore_Movement.ClimbingStates.DowningL,true);
						}
					}else
					{
						
						if(Explorer.CheckCompareForAboveY())
						{
							MakePlayerClimb(Explore_Movement.ClimbingStates.UppingR,false);;
						}
						if(Explorer.CheckCompareForBelowY())
						{
							MakePlayerClimb(Explore_Movement.ClimbingStates.DowningR,false);
						}
					}
				}
				break;
			}
		}
	}
	void MakePlayerClimb(Explore_Movement.ClimbingStates MakeClimb,bool Left)
	{
		bool flag = true;
		
		// Static vines clear CantSwitchVine and HorizontalMover vines set it. VerticalMover leaves
		// it unchanged.
		switch(VineType)
		{
		case VineTypes.Static:
			Explorer.CantSwitchVine = false;
			break;
		case VineTypes.HorizontalMover:
			Explorer.CantSwitchVine = true;
			break;
		}

		// Stops and un-loops every AudioSource on the player's object, so sounds looping there end
		// before the climb sound plays.
		AudioSource [] HelBoy = Explorer.GetComponents<AudioSource>();
		foreach(AudioSource Hossa in HelBoy)
		{
			Hossa.Stop();
			Hossa.loop = false;
		}

		Explorer.ClimbState = MakeClimb;
		Explorer.Over_State = Explore_Movement.Player_States.Climbing;
		Trackingtong.PlayOneShotOnSecondary(ClimbSound);
		
		// Clamps the grab height into the climbing range before the side snap below.
		if(PlayerS.transform.position.y <= Values[4].ParamValue)
		{
			PlayerS.transform.position = new Vector3(PlayerS.transform.position.x,Values[4].ParamValue,PlayerS.transform.position.z);
		}else if(PlayerS.transform.position.y >= Values[5].ParamValue)
		{
			PlayerS.transform.position = new Vector3(PlayerS.transform.position.x,Values[5].ParamValue,PlayerS.transform.position.z);
		}else
		{
			PlayerS.transform.position = new Vector3(PlayerS.transform.position.x,PlayerS.transform.position.y,PlayerS.transform.position.z);

		}
		// Left = false snaps the player to the right grip x (Values[3]) and true snaps it to the
		// left grip (Values[2]); the player's ClimbSide is set to match.
		if(Left == false)
		{
			Explorer.ClimbSide = Explore_Movement.ClimbingSides.Right;
			PlayerS.transform.position = new Vector3(Values[3].ParamValue,PlayerS.transform.position.y,PlayerS.transform.position.z);
		}else if(Left == flag)
		{
			Explorer.ClimbSide = Explore_Movement.ClimbingSides.Left;
			PlayerS.transform.position = new Vector3(Values[2].ParamValue,PlayerS.transform.position.y,PlayerS.transform.position.z);
		}
		VineState = VineStates.Climbing;
	}
	void NoClimbingM()
	{
		// Notices that the player left climbing through another path and returns the vine to Idle.
		// PlayerHere is cleared, so OnTriggerStay has to re-arm it before the next grab.
		if(Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State == Explore_Movement.Player_States.Tossed)
		{
			if(VineState != VineStates.Idle)
			{
				PlayerHere = false;
				VineState = VineStates.Idle;
			}
		}
	}

}
