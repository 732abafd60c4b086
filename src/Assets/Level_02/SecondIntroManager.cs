/*
 * A scripted door-and-dialog cutscene runs as a state machine that Update advances each frame
 * through CurrState. It starts when the player is in the trigger and presses the action input. The
 * second door opens, the hero runs left to a threshold, and the screen fades in and out while a
 * dialog plays. Then the minions run off, a second fade follows, and the third door opens, lets
 * the hero run left, and closes. Some steps advance from tk2d AnimationCompleted callbacks or from
 * coroutines rather than from the per-frame handlers. OnGUI reads the GuiColorer alpha that the
 * fade handlers change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SecondIntroManager : MonoBehaviour 
{

	public Texture2D Filter;
	public GameObject ActionIcon;
	/// <summary>
	/// Set by the trigger callbacks for objects tagged Player, and read only in the Idle state to
	/// show the action icon and accept input.
	/// </summary>
	private bool PlayerHere;
	
	public GameObject Hero;
	private Explore_Movement HeroExplore;
	private tk2dSpriteAnimator HeroAmminator;
	
	public GameObject SecondDoor;
	private tk2dSpriteAnimator SecondAmminator;
	
	public GameObject ThirdDoor;
	private tk2dSpriteAnimator ThirdAmminator;
	
	public GameObject[] SimpleMinions;
	/// <summary>
	/// Filled in Start in the same order as SimpleMinions, so index 0 is the minion that turns to
	/// idle at a chosen dialog line.
	/// </summary>
	private tk2dSpriteAnimator[] SimpleMinionsAmminators;
	
	private DialogScript Dialogger;
	public GameObject[] ActMinions;
	
	public GameObject ConvAnchor;	
	public Character_Follow CameraMan;
	
	public GameObject SimbolPlayer;
	
	/// <summary>
	/// Its alpha is the fade level; Start sets it to 0 and the fade handlers step it toward 1 and
	/// back.
	/// </summary>
	private Color GuiColorer = Color.white;
	
	public ManagerStates CurrState;
	
	private Matrix4x4 Matrixt;
	
	/// <summary>
	/// Each is created once in Start and started at most once, because the fade handlers keep
	/// running every frame after a fade completes; Jaded1 and Jaded2 record that the start has
	/// happened.
	/// </summary>
	private IEnumerator FirstWait2;
	private IEnumerator FirstWait3;
	
	private bool Jaded2;
	private bool Jaded1;
	
	/// <summary>
	/// Indexed by position: 0 and 5 are the x thresholds for the two walks, 1 is the alpha step per
	/// frame, 2 is the wait in seconds, and 3 and 4 are dialog indices; Clips 0 is played on door
	/// opening and 1 on closing.
	/// </summary>
	public List<FloatsBuilder>Values = new List<FloatsBuilder> ();
	public List<AudioClipsBuilder>Clips = new List<AudioClipsBuilder> ();
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	public enum ManagerStates
	{
		Idle,
		OpeningSecond,
		MovingHero1,
		ClosingSecond,
		FirstFading,
		FirstUnfading,
		MinionsTalking,
		SecondFading,
		SecondUnfading,
		OpeningThird,
		MovingHero2,
		ClosingThird,
		Done
	}
	
	void OnTriggerEnter (Collider Detektor) 
	{
		if(Detektor.gameObject.tag=="Player")
		{
			PlayerHere = true;	
		}
	}
	
	/// <summary>
	/// Sets the flag again on each physics step while the player stays inside.
	/// </summary>
	void OnTriggerStay (Collider Detektor) 
	{
		if(Detektor.gameObject.tag=="Player")
		{
			PlayerHere = true;	
		}
	}
	
	void OnTriggerExit (Collider Detektor) 
	{
		if(Detektor.gameObject.tag=="Player")
		{
			PlayerHere = false;	
		}
	}
	
	void Start () 
	{
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		CurrState = ManagerStates.Idle;
		HeroAmminator = Hero.GetComponent<tk2dSpriteAnimator>();
		HeroExplore = Hero.GetComponent<Explore_Movement>();
		
		SecondAmminator = SecondDoor.GetComponent<tk2dSpriteAnimator>();
		ThirdAmminator = ThirdDoor.GetComponent<tk2dSpriteAnimator>();
		
		SimpleMinionsAmminators = new tk2dSpriteAnimator[SimpleMinions.Length];
		
		for(int i=0; i<(SimpleMinions.Length); i++)
		{
			SimpleMinionsAmminators[i] = SimpleMinions[i].GetComponent<tk2dSpriteAnimator>();
		}
		
		// Hidden until ThirdCloserDel shows them at the end of the sequence.
		foreach(GameObject Mini in ActMinions)
		{
			Mini.SetActive(false);
		}
		
		GuiColorer.a=0;
		
		Dialogger = this.GetComponent<DialogScript>();
		
		// Calling an iterator method runs none of its body; Values[2] is read only once
		// StartCoroutine begins it.
		FirstWait2 = WaitToUnfade1();
		FirstWait3 = WaitToUnfade2();
	}
	
	void Update () 
	{
		UberM();
	}
	
	void OnGUI()
	{
		GUI.depth = 0;
		GUI.color = GuiColorer;
		
		// The full-screen Filter is drawn only in the four fade states, tinted by GuiColorer, so
		// an alpha of 0 draws nothing visible.
		if(CurrState==ManagerStates.FirstFading||CurrState==ManagerStates.FirstUnfading||CurrState==ManagerStates.SecondFading||CurrState==ManagerStates.SecondUnfading)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
		}
	}
	
	void UberM()
	{
		switch(CurrState)
		{
		case ManagerStates.Idle:
			IdleM();
		break;
		case ManagerStates.OpeningSecond:
			SecondOpeningM();
		break;
		case ManagerStates.MovingHero1:
			MovingHero1M();		
		break;
		case ManagerStates.FirstFading:
			FirstFadingM();
		break;
		case ManagerStates.FirstUnfading:
			FirstUnfadingM();
		break;
		case ManagerStates.MinionsTalking:
			MinionsTalkingM();
		break;
		case ManagerStates.SecondFading:
			SecondFadingM();
		break;
		case ManagerStates.SecondUnfading:
			SecondUnfadingM();
		break;
		case ManagerStates.OpeningThird:
			ThirdDoorOpenM();
		break;
		case ManagerStates.MovingHero2:
			MovingHero2M();		
		break;
		case ManagerStates.ClosingThird:
			ClosingThirdM();
		break;
		}
	}
	
	void ClosingThirdM()
	{
		// The callback is reassigned every frame and replaces any earlier one; ThirdCloserDel runs
		// when the close clip finishes.
		ThirdAmminator.AnimationCompleted = ThirdCloserDel;
	}
	
	void ThirdCloserDel(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		HeroExplore.right = false;
		HeroExplore.left = true;
		HeroExplore.Over_State = Explore_Movement.Player_States.Exploring;
		
		foreach(GameObject Mini in ActMinions)
		{
			Mini.SetActive(true);
		}
		
		SimbolPlayer.SetActive(false);
		
		// Disabling the component stops Update and OnGUI, so no later state is handled.
		enabled = false;
	}
	
	void MovingHero2M()
	{		
		// The run animation starts on the first frame; velocity is set only on later frames while
		// it plays, until x reaches Values[5] or less.
		if(Hero.transform.position.x>Values[5].ParamValue)
		{
			if(!HeroAmminator.IsPlaying("Hero L Run"))
			{
				HeroAmminator.Play("Hero L Run");
			}
			else
			{
				Hero.rigidbody.velocity =  new Vector3(-HeroExplore.Movement_Speed, 0, 0);
			}
		}
		else
		{
			if(!HeroAmminator.IsPlaying("Hero L Idle"))
			{
				HeroAmminator.Play("Hero L Idle");
			}
			
			ThirdAmminator.Play("Side Door Close");
			
			// The collider was turned off in SecondFadingM, so the close sound plays on this frame
			// before the collider is turned back on.
			if(!ThirdDoor.collider.enabled)
			{
				Trackingtong.PlayOneShotOnSecondary(Clips[1].Clip);
			}
			
			ThirdDoor.collider.enabled = true;
			Hero.rigidbody.velocity = Vector3.zero;
			
			CurrState = ManagerStates.ClosingThird;
		}
	}
	
	void ThirdDoorOpenM()
	{
		ThirdAmminator.AnimationCompleted = ThirdOpennerDel;
	}
	
	void ThirdOpennerDel(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		// The guard keeps a completion that arrives in another state from restarting the walk.
		if(CurrState==ManagerStates.OpeningThird)
		{
			HeroExplore.Over_State = Explore_Movement.Player_States.Other;

			CurrState = ManagerStates.MovingHero2;
		}
	}
	
	void SecondUnfadingM()
	{
		if(GuiColorer.a>0)
		{
			// The alpha is not scaled by deltaTime, so the fade length is counted in frames. For
			// example, with a step of 0.3 the alpha goes 1, 0.7, 0.4, 0.1, -0.2 and stops after 4
			// frames.
			GuiColorer.a-=Values[1].ParamValue;
		}
		else
		{
			ThirdAmminator.Play("Side Door Open");
			Trackingtong.PlayOneShotOnSecondary(Clips[0].Clip);
			CurrState = ManagerStates.OpeningThird;
		}
	}
	
	void SecondFadingM()
	{
		if(GuiColorer.a<1)
		{
			GuiColorer.a+=Values[1].ParamValue;
			
			for(int i=0; i<SimpleMinions.Length; i++)
			{
				// The minions keep running right while the screen darkens.
				SimpleMinions[i].transform.Translate(Vector3.right*HeroExplore.Movement_Speed*Time.deltaTime);
			}
		}
		else
		{		
			foreach(GameObject Mini in SimpleMinions)
			{
				Mini.SetActive(false);
			}
			
			// The camera check makes this block run once, on the first frame at full alpha. It
			// also restores the hero GUI components that FirstFadingM turned off.
			if(CameraMan.CurrentStates!=Character_Follow.CameraStates.FollowingPlayer)
			{
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;	
				
				ThirdDoor.collider.enabled = false;	
				
				Hero.GetComponent<GuiCharacterElements>().enabled = true;
				Hero.GetComponent<GuiCharacterElements2>().enabled = true;
				Hero.GetComponent<GuiCharacterElements3>().enabled = true;
				
				if(!Jaded2)
				{
					StartCoroutine(FirstWait3);
					Jaded2 = true;
				}
			}	
		}
	}
	
	IEnumerator WaitToUnfade2()
	{
		yield return new WaitForSeconds(Values[2].ParamValue);
		
		// This snaps the hero to 0.3 units right of the third door again before the second unfade.
		Hero.transform.position = new Vector3(
			ThirdDoor.transform.position.x+0.3f,
			Hero.transform.position.y,
			Hero.transform.position.z);
		
		CurrState = ManagerStates.SecondUnfading;
	}
	
	void MinionsTalkingM()
	{
		// Dialogger is enabled by FirstUnfadingM; once it is disabled, the code treats the dialog
		// as finished.
		if(Dialogger.enabled)
		{
			// The dialog indices come from float Values, so they are rounded before the
			// comparison.
			if(Dialogger.CurrentDialog==Mathf.RoundToInt(Values[3].ParamValue)&&!SimpleMinionsAmminators[0].IsPlaying("Kid L Idle"))
			{
				SimpleMinionsAmminators[0].Play("Kid L Idle");
			}
			
			if(Dialogger.CurrentDialog>=Mathf.RoundToInt(Values[4].ParamValue))
			{
				for(int i=0; i<SimpleMinions.Length; i++)
				{
					if(!SimpleMinionsAmminators[i].IsPlaying("Kid R Run"))
					{
						SimpleMinionsAmminators[i].Play("Kid R Run");
					}
					
					SimpleMinions[i].transform.Translate(Vector3.right*HeroExplore.Movement_Speed*Time.deltaTime);
				}
			}
			
			// The hero is held in place and kept idle every frame while the dialog runs.
			Hero.rigidbody.velocity = Vector3.zero;
			HeroExplore.MovementVector = Vector3.zero;
			
			Hero.transform.position = new Vector3(
				ThirdDoor.transform.position.x+0.3f,
				Hero.transform.position.y,
				Hero.transform.position.z);
								
			if(!HeroAmminator.IsPlaying("Hero L Idle"))
			{
				HeroAmminator.Play("Hero L Idle");
			}			
		}
		else
		{	
			if(HeroExplore.Over_State!=Explore_Movement.Player_States.Spawning)
			{
				HeroExplore.Over_State = Explore_Movement.Player_States.Spawning;
			}
				
			CurrState = ManagerStates.SecondFading;
		}
	}
	
	void FirstUnfadingM()
	{
		if(GuiColorer.a>0)
		{
			GuiColorer.a-=Values[1].ParamValue;
		}
		else
		{
			Dialogger.enabled = true;
			CurrState = ManagerStates.MinionsTalking;
		}
	}
	
	void FirstFadingM()
	{
		if(GuiColorer.a<1)
		{
			// With a step of 0.3 the alpha goes 0.3, 0.6, 0.9, 1.2, so this else branch runs from
			// the fourth frame on.
			GuiColorer.a+=Values[1].ParamValue;
		}
		else
		{
			Hero.transform.position = new Vector3(
				ThirdDoor.transform.position.x+0.3f,
				Hero.transform.position.y,
				Hero.transform.position.z);
			
			// The hero GUI components stay off until SecondFadingM turns them back on.
			Hero.GetComponent<GuiCharacterElements>().enabled = false;
			Hero.GetComponent<GuiCharacterElements2>().enabled = false;
			Hero.GetComponent<GuiCharacterElements3>().enabled = false;
			
			Hero.rigidbody.velocity = Vector3.zero;
			
			Hero.transform.position = new Vector3(
				ThirdDoor.transform.position.x+0.3f,
				Hero.transform.position.y,
				Hero.transform.position.z);	
			
			// The camera is pointed at ConvAnchor for the dialog.
			CameraMan.OtherToFollow = ConvAnchor;
			
			// Jaded1 and the camera check keep the wait coroutine from starting twice, because
			// this branch repeats every frame until the wait ends.
			if(CameraMan.CurrentStates!=Character_Follow.CameraStates.FollowingOther&&!Jaded1)
			{
				StartCoroutine(FirstWait2);
				
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;				
				Jaded1 = true;
			}
		}
	}
	
	IEnumerator WaitToUnfade1()
	{
		yield return new WaitForSeconds(Values[2].ParamValue);
		CurrState = ManagerStates.FirstUnfading;
	}
	
	void MovingHero1M()
	{		
		// The hero runs left until its x is at or below Values[0].
		if(Hero.transform.position.x>Values[0].ParamValue)
		{
			if(!HeroAmminator.IsPlaying("Hero L Run"))
			{
				HeroAmminator.Play("Hero L Run");
			}
			else
			{
				Hero.rigidbody.velocity =  new Vector3(-HeroExplore.Movement_Speed, 0, 0);
			}
		}
		else
		{
			SecondAmminator.Play("Side Door Close");
			
			// The close sound plays only if the hero still had horizontal velocity from the walk.
			if(Hero.rigidbody.velocity.x!=0)
			{			
				Trackingtong.PlayOneShotOnSecondary(Clips[1].Clip);
			}
			
			Hero.GetComponent<Explore_Movement>().MovementVector = Vector3.zero;
			Hero.rigidbody.velocity = Vector3.zero;
			
			CurrState = ManagerStates.FirstFading;
		}
	}
	
	void SecondOpeningM()
	{
		Trackingtong.ActionIconEnabler(ActionIcon, false);
		
		// SecondOpennerDel moves the state on when the door clip completes.
		SecondAmminator.AnimationCompleted = SecondOpennerDel;
	}
	
	void SecondOpennerDel(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if(CurrState==ManagerStates.OpeningSecond)
		{
			CurrState = ManagerStates.MovingHero1;
		}
	}
	
	void IdleM()
	{
		Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
		
		if(PlayerHere)
		{
			// Only these two input types are checked; with any other type, Idle ignores the press.
			switch(HeroExplore.CurrentInput)
			{
				case Explore_Movement.InputType.MouseAndKey:
					if(Input.GetKeyDown(KeyCode.Return))
					{
						IdlePressM();
					}
				break;
				
				case Explore_Movement.InputType.PcController:
					if(Input.GetButtonDown("joystick button 2"))
					{
						IdlePressM();
					}
				break;
			}
		}
	}
	
	void IdlePressM()
	{
		// The press is ignored unless the hero is exploring and grounded, and the state stays
		// Idle.
		if(HeroExplore.Over_State==Explore_Movement.Player_States.Exploring
			&&HeroExplore.Exp_State==Explore_Movement.Exploring_States.Grounded)
		{
			HeroExplore.Over_State = Explore_Movement.Player_States.Other;
			
			SecondAmminator.Play("Side Door Open");
			Trackingtong.PlayOneShotOnSecondary(Clips[0].Clip);
			
			// The second door's collider is turned off here and never turned back on in this
			// class.
			SecondDoor.collider.enabled = false;
			
			CurrState = ManagerStates.OpeningSecond;
		}
	}
}
