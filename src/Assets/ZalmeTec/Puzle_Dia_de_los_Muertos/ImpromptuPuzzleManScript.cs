/*
 * Drives a character that appears, talks, snaps its fingers and then fades the screen into another
 * scene. Start spawns a flash, plays the appearing clip and sound, and clears the overlay alpha.
 * Each frame the sprite turns toward the player, optionally keeps them in Interacting, and runs
 * the current state. States advance through animation-completion callbacks, the dialog disabling
 * itself, and time checks. At full fade it saves player prefs, sets TakenByGhost and loads
 * PuzzleScene.
 */
using UnityEngine;
using System.Collections;

public class ImpromptuPuzzleManScript : MonoBehaviour 
{
	private GameObject Player;
	private Explore_Movement PlayerState;
	
	private tk2dSpriteAnimator Animals;
	private tk2dSprite MainSprite;
	private bool StartedTalking = false;
	private bool Fading = false;
	
	public string PuzzleScene;
	public string AppearingAnim;
	public string IdleAnim;
	public float MinTime;
	public float MaxTime;
	public string[] RandomAnims;
	public string FinalAnim;
	public bool FrezzesPlayer;
	private float StartTimeHolder;
	private float MaxTimeHolder;
	public float ChasquidoTime;
	
	public GameObject DialogObjt;
	private DialogScript Dialogger;
	
	//Sounds.
	public AudioClip AppearingSound;
	public AudioClip FingersSound;
	
	public enum ImpromptuStates
	{
		Appearing,
		Talking,
		Teleporting,
		Chasquing,
	};
	public ImpromptuStates CurrentState;
	public enum IdleStates
	{
		Idling,
		Acting,
	};
	public IdleStates IdlingState;
	
	//For the fading out at teh end.
	public float FractionSpeed;
	public Texture2D Filter;
	public Component FlashFab;
	
	public Color GuiColor = Color.white;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void Start ()
	{
		ObjectPool.CreatePool <Component> (FlashFab);
		ObjectPool.Spawn <Component> (FlashFab);
	
		// Looks up the player by the exact name "Main Character(Clone)"; if no object has that
		// name, the next line throws.
		Player = GameObject.Find ("Main Character(Clone)");
		PlayerState = Player.GetComponent <Explore_Movement> ();
		
		MainSprite = GetComponent <tk2dSprite> ();
		Animals = GetComponent <tk2dSpriteAnimator> ();
		
		Dialogger = DialogObjt.GetComponent <DialogScript> ();
		
		//look at the player.
		if (GameObject.Find ("Main Character(Clone)").transform.position.x > transform.position.x)
		{
			MainSprite.FlipX = true;
		}
		
		//Appearing Anims.
		Animals.Play (AppearingAnim);
		Trackingtong.PlayOneShotOnSecondary (AppearingSound);
		
		//Fade Holder.
		GuiColor.a = 0.0f;
		
	}
	
	void Update ()
	{
		LookLeftCheckerMethod ();
		
		if (FrezzesPlayer)
		{
			KeepPlayerInteractingMethod ();
		}
		
		switch (CurrentState)
		{
			case ImpromptuStates.Appearing:
				AppearingMethod ();
				break;
	
				case ImpromptuStates.Talking:
				TalkingMethod ();
				
				break;
				
				case ImpromptuStates.Teleporting:
				TeleportingFinalMethod ();
				
				break;
				
				case ImpromptuStates.Chasquing:
				ChasquingM ();
				
				break;
		}
	}
	
	void OnGUI ()
	{
		// The GuiColor alpha set by FadeToScreen controls how opaque the full-screen Filter is,
		// and it is drawn only while Teleporting.
		GUI.depth = 0;
		
		GUI.color = GuiColor;
	
		if (CurrentState == ImpromptuStates.Teleporting)
		{
			GUI.DrawTexture (new Rect (0.0f, 0.0f, Screen.width, Screen.height), Filter);
		}
	}
	
	void PlayerFindMethod ()
	{
		
	}
	
	void KeepPlayerInteractingMethod ()
	{
		if (PlayerState.Over_State != Explore_Movement.Player_States.Interacting)
		{
			PlayerState.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}
	
	/// <summary>
	/// FlipX true means facing right. A player at exactly the same x counts as being on the left.
	/// </summary>
	void LookLeftCheckerMethod ()
	{
		if (Player.transform.position.x <= transform.position.x)
		{
			//look left.
			if (MainSprite.FlipX)
			{
				MainSprite.FlipX = false;
			}
		}
		
		else if (Player.transform.position.x > transform.position.x)
		{
			if (!MainSprite.FlipX)
			{
				MainSprite.FlipX = true;
			}
		}
	}
	
	/// <summary>
	/// Fires when any clip ends, so the state check limits it to the first completion during
	/// Appearing. The dialog object is moved onto the player before the dialog is enabled.
	/// </summary>
	void AppearingCompleteDelegate (tk2dSpriteAnimator pritter, tk2dSpriteAnimationClip clipper)
	{
		if (CurrentState == ImpromptuStates.Appearing)
		{
			DialogObjt.transform.position = Player.transform.position;
			
			Dialogger.enabled = true;
			
			CurrentState = ImpromptuStates.Talking;
		}
	}
	
	/// <summary>
	/// Assigning rather than adding replaces whatever handler was there, so only this callback runs
	/// while Appearing.
	/// </summary>
	void AppearingMethod ()
	{
		//after appearing.
		Animals.AnimationCompleted = AppearingCompleteDelegate;
	}
	
	/// <summary>
	/// Waits a random time between MinTime and MaxTime, then plays a random clip from RandomAnims.
	/// With an empty array it drops straight back to Idling.
	/// </summary>
	IEnumerator WaitToActTimer ()
	{
		float SelectedTime = UnityEngine.Random.Range (MinTime, MaxTime);
		yield return new WaitForSeconds (SelectedTime);
		
		IdlingState = IdleStates.Acting;
		
		if (RandomAnims.Length > 0)
		{
			Animals.Play (RandomAnims [UnityEngine.Random.Range (0, RandomAnims.Length)]);
		}
		
		else
		{
			IdlingState = IdleStates.Idling;
		}
	}
	
	/// <summary>
	/// Returns to Idling when a random act clip ends, once TalkingMethod has installed this
	/// handler.
	/// </summary>
	void ActingCompleteDelegate (tk2dSpriteAnimator pritter, tk2dSpriteAnimationClip clipper)
	{
		IdlingState = IdleStates.Idling;
	}
	
	/// <summary>
	/// For example, if the snap starts at t=20 with ChasquidoTime=1.5, teleporting begins on the
	/// first frame after t=21.5.
	/// </summary>
	void ChasquingM ()
	{
		if (Time.time > MaxTimeHolder)
		{
			CurrentState = ImpromptuStates.Teleporting;
		}
	}
	
	void TalkingMethod ()
	{
		switch (IdlingState)
		{
			//IdleAnimation.
			case IdleStates.Idling:
				// Restarts the idle clip whenever something else has stopped it.
				if (IdleAnim != null && !Animals.IsPlaying (IdleAnim))
				{
					Animals.Play (IdleAnim);
				}
				
				// Moves on only once idle is playing and the DialogScript has disabled itself,
				// meaning the conversation is over.
				if (Animals.IsPlaying (IdleAnim) && !Dialogger.enabled)
				{
					Animals.Play (FinalAnim);
					Trackingtong.PlayOneShotOnSecondary (FingersSound);
					
					StartTimeHolder = Time.time;
					MaxTimeHolder = StartTimeHolder + ChasquidoTime;
					
					CurrentState = ImpromptuStates.Chasquing;
				}
				
				break;
				
				//RandomActs.
				case IdleStates.Acting:
				// Swaps the completion handler so the end of the act clip sets IdlingState back to
				// Idling.
				Animals.AnimationCompleted = ActingCompleteDelegate;
				
				break;
		}
	}
	
	void FinalAnimCompleteDelegate (tk2dSpriteAnimator pritter, tk2dSpriteAnimationClip clipper)
	{
		Fading = true;
	}
	
	IEnumerator FinalWait ()
	{
		yield return new WaitForSeconds (2.0f);
		// The prefs are saved before the flag is written and the scene is loaded, so both persist
		// across the scene change.
		PlayerTempprefSaver.PrefSaver ();
		PlayerPrefs.SetInt ("TakenByGhost", 1);
		
		Application.LoadLevel (PuzzleScene);
	}
	
	/// <summary>
	/// Raises the alpha by 1/FractionSpeed each frame. For example, FractionSpeed=50 reaches full
	/// opacity after 50 frames, so the fade's length depends on frame rate.
	/// </summary>
	void FadeToScreen ()
	{
		Trackingtong.LerpVolToZeroM (GuiColor.a);
		
		if (GuiColor.a < 1.0f)
		{
			GuiColor.a += 1.0f / FractionSpeed;
		}
		
		// Reaching full opacity starts the wait that leads to the scene load.
		if (GuiColor.a >= 1.0f)
		{
			StartCoroutine (FinalWait ());
		}
	}
	
	void TeleportingFinalMethod ()
	{
		FadeToScreen ();
	}
}
