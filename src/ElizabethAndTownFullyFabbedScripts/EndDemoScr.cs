/*
 * Plays the end-of-demo sequence as a state machine advanced from Update. After a delay it
 * switches the music box to Exploring, plays a sound and moves Stitches to StitchesPos. It then
 * runs a dialog, waits out a credits manager and fades in the end-screen sprites and texts group
 * by group. After a final press it fades the overlay back in and loads the Main Menu scene. The
 * overlay is the Filter texture drawn full-screen in OnGUI with GuiColorer, and every fade moves
 * alpha by FloatVals[2] per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndDemoScr : MonoBehaviour {

	public enum States
	{
		Starting,
		WaitingStitches,
		MovingStitches,
		Talking,
		WaitingCredits,
		Displaying,
		Done, Fading
	}
	
	//Greenlights
	public GameObject Stitches;
	public Vector3 StitchesPos;
	
	public GameObject GreenLightObjt;
	tk2dSprite GreenSpritter;
	public GameObject GreenInputObjt;
	tk2dSprite GreenInSpritter;
	
	//Kickstarters
	public GameObject KickerObjt;
	tk2dSprite KickerSpritter;
	public GameObject KickerInputObjt;
	tk2dSprite KickerInSpritter;
	
	//Ending
	public GameObject PressEndObjt;
	tk2dSprite PressEndSpritter;
	public TextMesh TankYou;
	public TextMesh ArmyText;
	public TextMesh MinionText;
	public TextMesh ArmyText2;
	public TextMesh MinionText2;
	public TextMesh[] OurNames;
	public DemoCreditsManagerScr DemoCreditsScr;
	
	//Dialog & Misc
	private DialogScript Dialogger;
	public List<AudioClipsBuilder> AuClips;
	public List<FloatsBuilder> FloatVals = new List<FloatsBuilder>();
	public Texture2D Filter;
	public Color GuiColorer;
	public States CurrState;
	public string GreenlightURL;
	public string GreenlightAppURL;
	public string IndiegogoURL;
	public bool Restict;
	float MaxTimer;
	
	private PlayerTrackingFunctions TrackingTong = new PlayerTrackingFunctions();

	void Start () {
		// The sequence starts fully covered by the overlay, and the first four states fade it out.
		GuiColorer.a = 1f;
		GreenSpritter = GreenLightObjt.GetComponent<tk2dSprite>();
		GreenInSpritter = GreenInputObjt.GetComponent<tk2dSprite>();
		KickerSpritter = KickerObjt.GetComponent<tk2dSprite>();
		KickerInSpritter = KickerInputObjt.GetComponent<tk2dSprite>();
		PressEndSpritter = PressEndObjt.GetComponent<tk2dSprite>();
		
		Dialogger =  GetComponent<DialogScript>();
	}
	
	void Update()
	{
		UberM();
	}
	
	void OnGUI()
	{
		GUI.depth = 0;
		
		// The texture is drawn on every GUI pass, so GuiColorer's alpha alone decides how much of
		// the screen it covers.
		GUI.color = GuiColorer;  
		GUI.DrawTexture(new Rect(0, 0, Screen.width, 
		                        Screen.height), Filter);
	}
	
	void UberM()
	{
		switch( CurrState )
		{
		// Starting lasts a single frame: StartingM launches the timer coroutine and leaves the
		// state at once, so the coroutine starts only once.
		case States.Starting:
			OtherFading();
			StartingM();
			break;
		case States.WaitingStitches:
			OtherFading();
			break;
		case States.MovingStitches:
			OtherFading();
			MovingStitchesM();
			break;
		case States.Talking:
			OtherFading();
			TalkingM();
			break;
		case States.WaitingCredits:
			WaitingCreditsM();
			break;
		case States.Displaying:
			DisplayingM();
			break;
		case States.Done:
			DoneM();
			break;
		case States.Fading:
			FadingM();
			break;
		}
	}

	void OtherFading()
	{
		if( GuiColorer.a > 0f )
		{ GuiColorer = MakeAlpha0M( GuiColorer ); } 
	}

	void FadingM()
	{
		// The overlay alpha rises by the fade step each frame, and the scene loads on the first
		// frame it is at or above 1.
		if( GuiColorer.a < 1f )
		{ GuiColorer = MakeAlpha1M( GuiColorer ); } 
		else
		{ Application.LoadLevel("Main Menu"); }
	}
	
	void DoneM()
	{ 
		if( Input.GetButtonDown("joystick button 0")
		   || Input.GetKeyDown(KeyCode.Return) 
		   && !Input.GetMouseButton(0) )
		{ }
		else if( Input.GetButtonDown("joystick button 2")
		        || Input.GetKeyDown(KeyCode.Space) )
		{ }
		else if( Input.GetButtonDown("joystick button 7")
		        || Input.GetKeyDown(KeyCode.Return)
		        || Input.GetKeyDown(KeyCode.Escape) )
		{ CurrState = States.Fading; }
	}
	
	void DisplayingM()
	{
		// Each frame advances only the first group whose checked alpha is still below 1, so the
		// groups fade in strictly in order: Greenlight sprite with the army texts, Kickstarter
		// sprite with the minion texts, both input sprites, the thank-you text, then the press-end
		// sprite. After that the state becomes Done.
		if( GreenSpritter.color.a < 1f )
		{ 
			ArmyText.color = MakeAlpha1M( ArmyText.color );
			ArmyText2.color = MakeAlpha1M( ArmyText2.color );
			GreenSpritter.color = MakeAlpha1M( GreenSpritter.color ); 
		} 
		else if( KickerSpritter.color.a < 1f )
		{
			MinionText.color = MakeAlpha1M( MinionText.color );
			MinionText2.color = MakeAlpha1M( MinionText2.color );
			KickerSpritter.color = MakeAlpha1M( KickerSpritter.color ); 
		}
		else if( GreenInSpritter.color.a < 1f )
		{ 
			KickerInSpritter.color = MakeAlpha1M( KickerInSpritter.color );
			GreenInSpritter.color = MakeAlpha1M( GreenInSpritter.color ); 
		}
		else if( TankYou.color.a < 1f )
		{ TankYou.color = MakeAlpha1M( TankYou.color ); }
		else if( PressEndSpritter.color.a < 1f )
		{ PressEndSpritter.color = MakeAlpha1M( PressEndSpritter.color ); }
		else
		{ CurrState = States.Done; }
	}
	
	/// <summary>
	/// Color is a struct, so callers must assign the returned copy back. Alpha rises by one step
	/// only while below 1, so it can overshoot: a step of 0.3 from 0 gives 0.3, 0.6, 0.9, 1.2, then
	/// stops.
	/// </summary>
	Color MakeAlpha1M( Color Colorer )
	{ if( Colorer.a < 1f ) { Colorer = new Color( Colorer.r, Colorer.g, Colorer.b, 
	                                           Colorer.a + FloatVals[2].ParamValue); } 
		return Colorer;	}
	
	/// <summary>
	/// This mirrors MakeAlpha1M, subtracting the same step while alpha is above 0, so it can end
	/// slightly below 0.
	/// </summary>
	Color MakeAlpha0M( Color Colorer )
	{ if( Colorer.a > 0f )
	{ Colorer = new Color( Colorer.r, Colorer.g, Colorer.b, 
	                      Colorer.a - FloatVals[2].ParamValue); } 
		return Colorer;	}
	
	void WaitingCreditsM()
	{
		// The credits end when the manager reports Inactive. A Return or joystick button 0 press
		// calls KillThemM, and Restict then ignores further presses until that button is released.
		if( DemoCreditsScr.CurrState == DemoCreditsManagerScr.Staters.Inactive  )
		{
			CurrState = States.Displaying;
		}
		else if( !Restict )
		{
			if( Input.GetKeyDown(KeyCode.Return) 
			   || Input.GetButtonDown("joystick button 0") )
			{
				DemoCreditsScr.KillThemM();
				Restict = true;
			}
		}
		else
		{
			if( Input.GetKeyUp(KeyCode.Return)
			   || Input.GetButtonUp("joystick button 0") )
			{ Restict = false; }
		}
	}
	
	void TalkingM()
	{
		// The dialog is treated as finished once DialogScript disables itself. If confirm is still
		// held at that moment, Restict is set so the same press does not also skip the credits in
		// WaitingCreditsM.
		if( !Dialogger.enabled )
		{
			if( Input.GetKey( KeyCode.Return ) 
			   || Input.GetButton( "joystick button 0" ) )
			{ Restict = true; }
			
			CurrState = States.WaitingCredits;
		}
	}

	void MovingStitchesM()
	{
		// Stitches moves diagonally while short of the target on both axes, then along whichever
		// axis is still short. Example: from (0,0) to (2,5) it goes diagonally until x reaches 2,
		// then straight up until y reaches 5. Arrival needs both coordinates at or past
		// StitchesPos.
		if( Stitches.transform.position.x < StitchesPos.x
		   && Stitches.transform.position.y < StitchesPos.y )
		{
			Stitches.transform.Translate( new Vector3( 1f, 1f, 0f ) * FloatVals[1].ParamValue * Time.deltaTime );
		}
		else if( Stitches.transform.position.x >= StitchesPos.x
		        && Stitches.transform.position.y < StitchesPos.y )
		{
			Stitches.transform.Translate( new Vector3( 0f, 1f, 0f ) * FloatVals[1].ParamValue * Time.deltaTime );
		}
		else if( Stitches.transform.position.x < StitchesPos.x
		        && Stitches.transform.position.y >= StitchesPos.y )
		{
			Stitches.transform.Translate( new Vector3( 1f, 0f, 0f ) * FloatVals[1].ParamValue * Time.deltaTime );
		}
		else if( Stitches.transform.position.x >= StitchesPos.x
		        && Stitches.transform.position.y >= StitchesPos.y )
		{	
			// On arrival, the music scene type is set, the dialog is enabled and the state moves
			// to Talking.
			TrackingTong.MakeSceneType3M( MusicBoxScript.SceneTypes.LowerNormal, 0f );
			Dialogger.enabled = true;
			MaxTimer = Time.time + 10f;
			CurrState = States.Talking;
		}
	}

	void StartingM()
	{
		StartCoroutine( WaiterTimer() );
		CurrState = States.WaitingStitches;
	}
	
	/// <summary>
	/// The state stays WaitingStitches for FloatVals[0] seconds. Then the MusicBox-tagged object is
	/// switched to Exploring, Stitches starts moving and AuClips[0] plays.
	/// </summary>
	IEnumerator WaiterTimer()
	{
		yield return new WaitForSeconds( FloatVals[0].ParamValue );
		GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().CurrState 
			= MusicBoxScript.BoxesState.Exploring;
		CurrState = States.MovingStitches;
		TrackingTong.PlayOneShotOnSecondary( AuClips[0].Clip ); 
	}
	
	void MakeOurNameAlpha( float TargetAlpha )
	{
		if( OurNames[OurNames.Length-1].color.a < TargetAlpha )
		{ foreach( TextMesh Namer in OurNames ) 
			{ Namer.color = MakeAlpha1M( Namer.color ); }
		}
		else if( OurNames[OurNames.Length-1].color.a > TargetAlpha )
		{ foreach( TextMesh Namer in OurNames ) 
			{ Namer.color = MakeAlpha0M( Namer.color ); }
		}
	}
}
