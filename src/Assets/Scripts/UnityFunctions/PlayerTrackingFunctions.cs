/*
 * Holds the shared helper methods that other scripts call to reach the player, the main camera,
 * the music box, the pooled secondary audio sources, the floating-number spawner, action icons,
 * the candle helper and a few PlayerPrefs switches. Most methods find their target again on every
 * call, by tag ("Player", "MainCamera", "MusicBox", "Item Database") or by object name, so they
 * depend on those objects being present in the loaded scene. Several methods take an argument only
 * to overwrite and return it, and others hand results back through a ref parameter or a callback.
 * The audio helpers share one pattern: they scan the AudioSources on the "Secondary Au Source"
 * object and use the first idle one, some from the front of the list and some from the back.
 */
using UnityEngine;

public class PlayerTrackingFunctions{

	GameObject Player;
	string CharacterObjectName = "Main Character(Clone)";
	
	/// <summary>
	/// Since this class is not a MonoBehaviour, a MonoBehaviour has to run this with
	/// StartCoroutine; the finished texture reaches the caller only through Taker.
	/// </summary>
	public System.Collections.IEnumerator ScreenShotM( System.Action<Texture2D> Taker ){	//Reads the screen into a texture once the frame is drawn.
		// ReadPixels copies from the active render target, so the read waits until the frame has
		// finished drawing.
		yield return new WaitForEndOfFrame();
		// The texture is sized to the current screen with no mipmaps, so the whole screen maps
		// onto it pixel for pixel.
		Texture2D Shot = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false );
		Shot.ReadPixels( new Rect( 0, 0, Screen.width, Screen.height ), 0, 0 );
		// Apply uploads the copied pixels so the texture can be drawn.
		Shot.Apply();
		Taker( Shot );
	}

	/// <summary>
	/// The returned rect keeps BaseRect's size and places its centre at half of BaseRect's x and y;
	/// e.g. x 1024, y 768, width 200, height 100 gives a rect at (412, 334).
	/// </summary>
	public Rect CenteredRectTurnerM( Rect BaseRect ){
		return new Rect( BaseRect.x/2 - BaseRect.width/2, BaseRect.y/2 - BaseRect.height/2, BaseRect.width, BaseRect.height );
	}

	public string GetCoinColorM( int Value ){	//Returns the color of the coins based on the amounto fo coins acquired.
		// Tier 0 is the default, so any Value of 1 or less, including zero and negatives, keeps
		// it; each branch below looks up the Item Database spawner again.
		string ReturnColor = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().CoinAnims[0].Text;
		
		// Tiers: up to 1 gives entry 0, 2 to 4 entry 1, 5 to 9 entry 2, 10 to 19 entry 3, and 20
		// or more entry 4; e.g. Value 7 returns CoinAnims[2].Text, so CoinAnims needs at least
		// five entries.
		if ( Value <= 1 ){
		}else if ( Value > 1 && Value <= 4 ){
			ReturnColor = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().CoinAnims[1].Text;
		}else if ( Value > 4 && Value <= 9 ){
			ReturnColor = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().CoinAnims[2].Text;
		}else if ( Value > 9 && Value <= 19 ){
			ReturnColor = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().CoinAnims[3].Text;
		}else if ( Value > 19 ){
			ReturnColor = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().CoinAnims[4].Text;
		}

		
		return ReturnColor;
	}

	public void MakeBallsTripM(){

	}

	/// <summary>
	/// SetActive is called only when Activest differs from activeInHierarchy; an icon under an
	/// inactive parent reads as inactive and gets SetActive(true) again on each call.
	/// </summary>
	public void ActionIconEnabler( GameObject Icon, bool Activest ){
		if ( Activest == false ){
			if ( Icon.activeInHierarchy == true ){
				Icon.SetActive(false);
			}
		}else if ( Activest == true ){
			if ( Icon.activeInHierarchy == false ){
				Icon.SetActive(true);
			}
		}
		
	}
	
	public void MakeAnimPlay( tk2dSpriteAnimator Minator, string Anim ){
		
		// The clip starts only when it is not already playing, so calling this every frame does
		// not restart it from its first frame.
		if ( Minator.IsPlaying( Anim ) == false ){
			Minator.Play( Anim );
		}
		
	}
	
	public void ActionIconChangerMethod( Explore_Movement PlayerInputter, tk2dSprite TargetIcon ){
		// The sprite is swapped only when its name differs from the one wanted, so repeated calls
		// leave it alone; any other input value leaves the sprite as it is.
		switch ( PlayerInputter.CurrentInput ){
		case Explore_Movement.InputType.MouseAndKey:
			if ( TargetIcon.CurrentSprite.name != "Action button Enter" ){
				TargetIcon.SetSprite( "Action button Enter" );
			}
			break;
		case Explore_Movement.InputType.PcController:
			if ( TargetIcon.CurrentSprite.name != "Action Button" ){
				TargetIcon.SetSprite( "Action Button" );
			}
			break;
		}
		
	}

	//Methods for "Getting a Ref"

	public Explore_Movement ExploreFiller( Explore_Movement Explorer ){
		// The incoming Explorer value is ignored; the result always comes from the object tagged
		// Player.
		Explorer = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();

		return Explorer;
	}

	public GameObject PlayerFindingMethod( GameObject ToFill ){

		// Like ExploreFiller, the argument is discarded and the Player-tagged object is returned.
		ToFill = GameObject.FindGameObjectWithTag("Player");

		return ToFill;
	}

	public void PlayerFindingMethod2( ref GameObject ToFill ){

		// Writes the result back through ref instead of returning it.
		ToFill = GameObject.FindGameObjectWithTag("Player");

	}

	public GameObject PlayerFindingMethod3(){
		
		return GameObject.FindGameObjectWithTag("Player");
		
	}

	/// <summary>
	/// The argument is discarded and replaced by the PlayerHeatlhScript on the Player-tagged
	/// object.
	/// </summary>
	public PlayerHeatlhScript PlayerHealthFiller( PlayerHeatlhScript Lifer ){

		Lifer = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHeatlhScript>();

		return Lifer;
	}

	public void ObjectCheckEnabler( GameObject Objecto ){
		// SetActive is skipped when the object already counts as active in the hierarchy.
		if ( Objecto.activeInHierarchy == false ){
			Objecto.SetActive(true);
		}
	}

	public void ObjectCheckDisabler( GameObject Objecto ){
		if ( Objecto.activeInHierarchy == true ){
			Objecto.SetActive(false);
		}
	}

	public void ObjectCheckEnabler( GameObject[] Objectos ){

		// An empty array does nothing and null entries are skipped.
		if ( Objectos.Length > 0 ){

			for ( int k = 0; k < Objectos.Length; k++ ){
				if ( Objectos[ k ] != null ){
					if ( Objectos[ k ].activeInHierarchy == false ){
						Objectos[ k ].SetActive(true);
					}
				}
			}
		}
	}

	public void ObjectCheckDisabler( GameObject[] Objectos ){

		if ( Objectos.Length > 0 ){
			
			for ( int k = 0; k < Objectos.Length; k++ ){
				// Same rules as the enabling overload: empty arrays do nothing and null slots are
				// passed over.
				if ( Objectos[ k ] != null ){
					if ( Objectos[ k ].activeInHierarchy == true ){
						Objectos[ k ].SetActive(false);
					}
				}
			}
		}
	}

	public Matrix4x4 ScreenMatrixAdjuster( Matrix4x4 Matrixt ){	//Use this method to get the screen width and height to calc the matrix of the camera.
		
		// 1024 by 768 is the reference size; the matrix scales coordinates laid out at that size
		// to the real screen, e.g. a 1920 by 1080 screen gives scale (1.875, 1.40625, 1). The
		// incoming matrix is ignored.
		float Height = ( float ) 768;
		float Width = ( float ) 1024;
		
		Matrixt = Matrix4x4.TRS ( Vector3.zero , Quaternion.identity , new Vector3( (float) Screen.width / Width, (float) Screen.height / Height , 1.0f ) );
		
		return Matrixt;
	}

	public void ScreenMatrixAdjuster( ref Matrix4x4 Matrixt ){	//Use this method to get the screen width and height to calc the matrix of the camera.
		
		float Height = ( float ) 768;
		float Width = ( float ) 1024;
		
		// Same scale as the returning overload, written back through ref.
		Matrixt = Matrix4x4.TRS ( Vector3.zero , Quaternion.identity , new Vector3( (float) Screen.width / Width, (float) Screen.height / Height , 1.0f ) );

	}

	public Texture2D GuiTextureSetterOnInput(	//Pass in the textures for KeyboardText and ControllerText.
	                                Texture2D Returner,
	                                Texture2D KeyboardText,
	                                Texture2D ControllerText,
	                                Explore_Movement Inputter ){
		// When a mover is passed, its input type picks the texture, and any other input value
		// returns Returner unchanged.
		if ( Inputter != null ){
			switch ( Inputter.CurrentInput ){
			case Explore_Movement.InputType.MouseAndKey:
			
				Returner = KeyboardText;
				break;
			case Explore_Movement.InputType.PcController:
			
				Returner = ControllerText;
				break;
			}
			
		}else{
			// Without a mover, the player is looked up by tag, and anything other than controller
			// input falls back to the keyboard texture.
			if ( GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>().CurrentInput == Explore_Movement.InputType.PcController ){
				
				Returner = ControllerText;
			}else{
				Returner = KeyboardText;
			}
		}
		
		return Returner;
	}

	public bool SpriteHorizontalFlip( float OwnX, float CompareToX, bool H_Flip ){
		// True when OwnX is at or right of CompareToX and false when left of it; the two tests
		// cover every ordered pair, so only a NaN coordinate lets the passed H_Flip through
		// unchanged.
		if ( OwnX >= CompareToX ){
			H_Flip = true;
		}
		
		if ( OwnX < CompareToX ){
			H_Flip = false;
		}
		
		return H_Flip;
	}

	public void GameObjectDisablerOnPref( GameObject TargetObject, string PrefToCheck, bool EnablesOnZero ){
		if ( EnablesOnZero == false ){		//If you want it enabled on 1 then this does the check.
			// GetInt returns 0 for a missing key, so an unset pref counts as 0; pref values other
			// than 0 or 1 leave the object as it is.
			if ( PlayerPrefs.GetInt ( PrefToCheck ) == 0 ){
				if ( TargetObject.activeInHierarchy == true ){
					TargetObject.SetActive(false);
				}
			}else if ( PlayerPrefs.GetInt ( PrefToCheck ) == 1 ){
				if ( TargetObject.activeInHierarchy == false ){
					TargetObject.SetActive(true);
				}
			}
			
		}else if ( EnablesOnZero == true ){		//If you want it enabled on 0 then this does the check.
			if ( PlayerPrefs.GetInt ( PrefToCheck ) == 0 ){
				if ( TargetObject.activeInHierarchy == false ){
					TargetObject.SetActive(true);
				}
			}else if ( PlayerPrefs.GetInt ( PrefToCheck ) == 1 ){
				if ( TargetObject.activeInHierarchy == true ){
					TargetObject.SetActive(false);
				}
			}
			
		}
	}

	public void MakeCharacterPlayForLeftOrRight( string AnimForRight, string AnimForLeft ){
		Explore_Movement Explorer = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
		tk2dSpriteAnimator Anim = GameObject.FindGameObjectWithTag("Player").GetComponent<tk2dSpriteAnimator>();
		
		// Calls Play on every call, unlike MakeAnimPlay, which first checks whether the clip is
		// already running.
		if ( Explorer.right == true ){
			Anim.Play( AnimForRight );
		}else{
			Anim.Play( AnimForLeft );
		}
		
	}

	public bool IfObjectInBounds( bool Returner, GameObject Player, float MinX, float MaxX, float MinY, float MaxY ){

		// The bounds are inclusive on all four edges, so x equal to MaxX counts as inside; z is
		// not checked, and any miss sets false, so the incoming Returner never survives.
		if ( Player.transform.position.x >= MinX ){
			if ( Player.transform.position.x <= MaxX ){
				if ( Player.transform.position.y >= MinY ){
					if ( Player.transform.position.y <= MaxY ){
						Returner = true;
						
					}else{
						Returner = false;
					}
				}else{
					Returner = false;
				}
			}else{
				Returner = false;
			}
		}else{
			Returner = false;
		}

		return Returner;
	}




	public void PlayOneShotOnSecondary( AudioClip Clip ){
		
		// Looked up by name on every call; a missing object makes the method do nothing.
		GameObject Secondo = GameObject.Find("Secondary Au Source");
		
		if ( Secondo != null ){
			AudioSource[] Sources = Secondo.GetComponents<AudioSource>();
			// Plays on the first idle source in component order, then stops; if every source is
			// busy, the clip is dropped.
			foreach ( AudioSource Source in Sources ){
				if ( Source.isPlaying == false && Source != null && Clip != null ){
					Source.PlayOneShot( Clip );
					break;
				}
			}
		}
	}

	public void PlayOneShotOnSecondary( AudioClip Clip, float Delaye ){

		GameObject Secondo = GameObject.Find("Secondary Au Source");

		if ( Secondo != null ){
			// This overload scans from the last source backwards, unlike the one-argument version,
			// so the two tend to use different sources.
			AudioSource[] Sources = Secondo.GetComponents<AudioSource>();

			//Play on the end.
			for ( int k = Sources.Length - 1; k >= 0; k-- ){
				AudioSource Source = Sources[ k ];
				if ( Source.isPlaying == false && Source != null && Clip != null ){
					Source.loop = false;
					// The clip is assigned to the source itself, because PlayDelayed plays the
					// source's clip; that is also why StopDelayedSecondary clears it afterwards.
					Source.clip = Clip;
					Source.PlayDelayed( Delaye );
					break;
				}
			}
		}
	}
	
	public void PlayOneShotOnSecondaryVol( AudioClip Clip, float Voler ){	//Has volume now.
		
		GameObject Secondo = GameObject.Find("Secondary Au Source");
		
		if ( Secondo != null ){
			AudioSource[] Sources = Secondo.GetComponents<AudioSource>();
			
			//Play on the end.
			for ( int k = Sources.Length - 1; k >= 0; k-- ){
				AudioSource Source = Sources[ k ];
				if ( Source.isPlaying == false && Source != null && Clip != null ){
					// Also scans from the end; the volume scale applies only to this one-shot and
					// leaves the source's own volume untouched.
					Source.PlayOneShot( Clip, Voler );
					break;
				}
			}
		}
	}

	public void StopDelayedSecondary(){

		GameObject Secondo = GameObject.Find("Secondary Au Source");

		if ( Secondo != null ){
			AudioSource[] Sources = Secondo.GetComponents<AudioSource>();
			
			// Stops only the first playing source found from the back, the same end the delayed
			// overload fills, and clears its clip and loop flag.
			for ( int k = Sources.Length - 1; k >= 0; k-- ){
				AudioSource Source = Sources[ k ];
				if ( Source.isPlaying == true && Source != null ){
					Source.loop = false;
					Source.Stop();
					Source.clip = null;
					break;
				}
			}
		}
	}

	public void PlayOneShotOnSpecific( AudioSource Source, AudioClip Clipper ){

		if ( Source != null && Clipper != null ){
			Source.loop = false;
			
			// Stops the source first so the new one-shot does not layer over whatever it was
			// playing.
			if ( Source.isPlaying == true ){
				Source.Stop();
			}

			Source.PlayOneShot( Clipper );
		}
	}

	public void PlayLoopedOnSpecific( AudioSource Source, AudioClip Clipper ){
		
		if ( Source != null && Clipper != null ){

			// If the same clip is already playing it keeps running, so calling this every frame
			// does not restart the track; a different clip or an idle source gets the new clip,
			// looped from the start.
			if ( Source.isPlaying == true ){
				if ( Source.clip != Clipper ){
					Source.Stop();
					Source.loop = true;
					Source.clip = Clipper;
					Source.Play();
				}
			}else{
				Source.loop = true;
				Source.clip = Clipper;
				Source.Play();
			}
			
		}
	}

	public void TrySinglePlayOnObjtOrSecond( GameObject ToTry, AudioClip Clipper ){
		
		// Uses the object's own AudioSource when it has one and falls back to the shared secondary
		// sources otherwise.
		if ( ToTry.GetComponent<AudioSource>() ){
			AudioSource Source = ToTry.GetComponent<AudioSource>();
			if ( Source != null && Clipper != null ){
				Source.loop = false;
				Source.PlayOneShot( Clipper );
			}
		}else{
			PlayOneShotOnSecondary( Clipper );
		}
		
	}

	public void AuSourceStopper( AudioSource Source ){
		// Stops first and then clears loop, so a later Play on this source does not loop unless
		// set again.
		Source.Stop();
		if ( Source.loop == true ){
			Source.loop = false;
		}
	}

	public void GivePlayerStatus( PlayerHeatlhScript.Statuses ToGive ){
		
		GameObject Char = GameObject.FindGameObjectWithTag("Player");
		PlayerHeatlhScript Healther = Char.GetComponent<PlayerHeatlhScript>();
		
		// The status is written only when it differs from the current one.
		if ( Healther.CurrStatus != ToGive ){
			Healther.CurrStatus = ToGive;
		}
				
	}

	//System for Getting the Music Box. The Primary method.

	public void MakeMusicBoxPlay( AudioClip Track, bool BypasEffects, bool BypassReverb, bool Looped ){
		
		// Only a missing AudioSource is tolerated; the MusicBox-tagged object itself has to exist.
		// One flag drives both effect bypasses.
		AudioSource Play = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<AudioSource>();
		
		if ( Play != null ){
			Play.bypassEffects = BypasEffects;
			Play.bypassListenerEffects = BypasEffects;
			Play.bypassReverbZones = BypassReverb;
			Play.loop = Looped;
			Play.clip = Track;
			Play.Play();
		}

	}

	public void MakeTotalMusicBoxPlay( AudioClip Track, bool BypasEffects, bool BypassReverb, bool Looped ){	//Secondary Music Add.
		
		MusicBoxScript Play = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>();
		
		if ( Play != null ){
			// The music box source and the BattleSoul source are stopped, given identical settings
			// and the same clip, then started one after the other, so both begin the track
			// together.
			Play.audio.Stop();
			Play.BattleSoul.audio.Stop();

			Play.audio.bypassEffects = BypasEffects;
			Play.BattleSoul.audio.bypassEffects = BypasEffects;

			Play.audio.bypassListenerEffects = BypasEffects;
			Play.BattleSoul.audio.bypassListenerEffects = BypasEffects;

			Play.audio.bypassReverbZones = BypassReverb;
			Play.BattleSoul.audio.bypassReverbZones = BypassReverb;

			Play.audio.loop = Looped;
			Play.BattleSoul.audio.loop = Looped;

			Play.audio.clip = Track;
			Play.BattleSoul.audio.clip = Track;

			Play.audio.Play();
			Play.BattleSoul.audio.Play();

		}

	}

	public int RandomizerMethod( int Possibilities, int Min, int Max, int Returner = 0 ){

		// Random.Range with ints never returns Max, so rolls fall in Min to Max minus 1.
		int SelectNum = Random.Range( Min, Max );
		// Splits 0 to Max into Possibilities bands of equal width; Possibilities must be above
		// zero because it divides Max.
		int Spaces = Max / Possibilities;

		// Returns the band the roll lands in; e.g. 4 possibilities with Max 100 give bands of 25,
		// and a roll of 63 returns 2. With Max 10 and 3 possibilities the bands are 0 to 2, 3 to 5
		// and 6 to 8, so a roll of 9 returns the default Returner.
		for ( int h = 0; h < Possibilities; h++){
			if ( SelectNum >= ( Spaces * h ) && SelectNum < ( Spaces * ( h + 1 ) ) ){
				Returner = h;
				break;
			}
		}

		return Returner;
	}

	public void ShakeTheCamM2(){	//Use this one to only allow it to shake once per activation
		if ( GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>() ){
			Character_Follow Cameras = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
			// A shake starts only once Time.time has passed the follower's MaxTime, so calls
			// before then do nothing.
			if ( Cameras.MaxTime < Time.time ){
				Cameras.MakeShakeM();
			}
		}

	}

	public void ShakeTheCamM(){	//Use this one to allow it to activate on its own.

		if ( GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>() ){
			// Starts a shake on every call, with no check on the follower's MaxTime.
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().MakeShakeM( );
		}

	}

	public void ShakeTheCamM( float ShakeOffset, float ShakeTime, AnimationCurve ShakeCurve ){	//Use this one to allow it to activate on its own.
		
		if ( GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>() ){
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().MakeShakeM( ShakeOffset, ShakeTime, ShakeCurve );
		}
		
	}

	public void ShakeTheCamM( float ShakeTime ){	//Use this one to allow it to activate on its own.
		
		if ( GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>() ){
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().MakeShakeM( ShakeTime );
		}
		
	}

	public void DialogShakeTheCam( bool Sounds ){	//Use this one to allow it to activate on its own.
		
		if ( GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>() ){
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().DialogShakeM();
			// The sound is played only when a camera follower was found, and it goes through the
			// shared secondary sources.
			if ( Sounds == true ){
				PlayOneShotOnSecondary( Resources.Load< AudioClip >("Sounds/Otros/Misc/Text Shake Sound Use") );
			}
		}
		
	}

	public void PlayEureka(){
		// Loads the clip from Resources on every call.
		PlayOneShotOnSecondary( Resources.Load<AudioClip> ("Sounds/Otros/Misc/UH Eureka") );		
	}

	public float CameraEvalX(){
		float ReturnerF = 0.0f;

		// Returns the follower's dialog shake offset, or 0 when the main camera has no
		// Character_Follow.
		if ( GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>() ){
			ReturnerF = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().ReturnDialogShakeX();
		}

		return ReturnerF;
	}

	public float CameraEvalY(){
		float ReturnerF = 0.0f;
		
		if ( GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>() ){
			ReturnerF = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().ReturnDialogShakeY();
		}
		
		return ReturnerF;
	}

	public void MusicBoxDowner( float Speeder ){
		AudioSource MusicBox = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<AudioSource>();
		// Subtracts Speeder once per call while volume is above zero; AudioSource clamps volume to
		// the 0 to 1 range, so an overshoot stops at zero.
		if ( MusicBox != null && MusicBox.volume > 0 ){
			MusicBox.volume -= Speeder;
		}		
	}

	public bool MusicBoxUpper( float Speeder, bool Booler ){	//Now it can automatically go and stop when hitting the playerpref mark.
		
		// The target is a tenth of the stored MusicVolume pref, e.g. a pref of 8 gives 0.8; the
		// volume rises by Speeder per call and true is returned once it reaches the target.
		float PlayerPrefMark = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
		AudioSource MusicBox = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<AudioSource>();
		
		// A MusicBox object with no AudioSource returns the passed Booler unchanged.
		if ( MusicBox != null ){
			if ( MusicBox.volume < PlayerPrefMark ){
				MusicBox.volume += Speeder;
				Booler = false;
			}else if ( MusicBox.volume >= PlayerPrefMark ){
				Booler = true;
			}
		}
		
		return Booler;
	}

	public void PlayPickUpSecondary(){	//General method. Plays the generic pickup noise. Loaded from resources to be smartly accessed.
		  
		GameObject Secondo = GameObject.Find("Secondary Au Source");
		
		if ( Secondo != null ){
			AudioSource[] Sources = Secondo.GetComponents<AudioSource>();
			
			foreach ( AudioSource Source in Sources ){
				// The pickup clip is loaded only after an idle source is found, and the loop ends
				// after the first play.
				if ( Source.isPlaying == false ){
					AudioClip Pickup = Resources.Load< AudioClip >("Sounds/Player Sounds/Pick up Item");
					if ( Source != null && Pickup != null ){
						Source.PlayOneShot( Pickup );
						break;
					}
				}
			}
		}
	}

	public void PlayerDamageAndToss( GameObject Player, int Damage, Vector3 PushVector, float PushForce ){
		// Assigning constraints replaces any earlier set, leaving only X and Z rotation frozen so
		// the push cannot tip the body over.
		Player.rigidbody.constraints = ( RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX );
		// Velocity is cleared before the impulse, so the push does not add to motion the player
		// already had.
		Player.rigidbody.velocity = Vector3.zero;
		
		Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
		
		Player.rigidbody.AddForce(  PushVector * PushForce, ForceMode.Impulse );
		// The state is set to Tossed before PlayerResetter is started, and the coroutine runs on
		// the mover component.
		Player.GetComponent<Explore_Movement>().StartCoroutine(  Player.GetComponent<Explore_Movement>().PlayerResetter()  );		
	}

	public void PlayerDamageAndToss( GameObject Player, int Damage, Vector3 PushVector, float PushForce, PlayerHeatlhScript.Statuses ToGiveStatus, int StatusChancer ){	//Gives player status.
		Player.rigidbody.constraints = ( RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX );
		Player.rigidbody.velocity = Vector3.zero;
		
		Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
		
		// Random.Range(0, 1000) gives 0 to 999, and StatusChancer is a percentage scaled to match;
		// e.g. 25 succeeds on rolls 0 to 250, 251 rolls in 1000. Zero still succeeds on a roll of
		// 0, and 100 or more always succeeds.
		int ChoicerInt = Random.Range( 0, 1000);
		if ( ChoicerInt <= StatusChancer * 10 ){
			Player.GetComponent<PlayerHeatlhScript>().CurrStatus = ToGiveStatus;
		}
		
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
		
		Player.rigidbody.AddForce(  PushVector * PushForce, ForceMode.Impulse );
		Player.GetComponent<Explore_Movement>().StartCoroutine(  Player.GetComponent<Explore_Movement>().PlayerResetter()  );		
	}

	public void PlayerDamageAndExplosionToss( Vector3 ExplPos, GameObject Player, int Damage, float PushForce, float ExplRadius){	//Take the position of the laser target Position(not the laser drone).

		bool InBounds = false;

		Collider[] Cols = Physics.OverlapSphere( ExplPos, ExplRadius );

		if ( Cols.Length > 0 ){

			for (int i = 0; i < Cols.Length; i++){

				// Only a collider on the Player object itself counts; a collider on one of its
				// children does not mark it as hit.
				if ( Cols[ i ].gameObject == Player ){
					InBounds = true;
					break;
				}
			}
		}

		if ( InBounds == true ){

			Player.rigidbody.constraints = ( RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX );
			Player.rigidbody.velocity = Vector3.zero;
			
			Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
			Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
			
			// The push weakens with distance from ExplPos inside ExplRadius and uses the default
			// force mode rather than an impulse.
			Player.rigidbody.AddExplosionForce( PushForce, ExplPos, ExplRadius );
			Player.GetComponent<Explore_Movement>().StartCoroutine(  Player.GetComponent<Explore_Movement>().PlayerResetter()  );
		}

	}

	public void PlayerDamageAndTossUp( GameObject Player, int Damage, Vector3 PushVector, float PushForce, float UpForce ){
		Player.rigidbody.constraints = ( RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX );
		Player.rigidbody.velocity = Vector3.zero;
		
		Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
		
		// Only the vertical part is multiplied by UpForce before the whole vector is scaled by
		// PushForce; e.g. push (1, 1, 0) with UpForce 3 and PushForce 5 gives an impulse of (5,
		// 15, 0).
		Player.rigidbody.AddForce( new Vector3( PushVector.x, PushVector.y * UpForce, PushVector.z ) * PushForce, ForceMode.Impulse );
		Player.GetComponent<Explore_Movement>().StartCoroutine(  Player.GetComponent<Explore_Movement>().PlayerResetter()  );		
	}

	public void KeepExplorerInState( Explore_Movement Explorer, Explore_Movement.Player_States Stater ){
		// The state is written only when it differs.
		if ( Explorer.Over_State != Stater ){
			Explorer.Over_State = Stater;
		}
	}

	public void MoveToM( GameObject ToMove, Vector3 ToPos, float Speedster ){
		// Each call covers a fraction Speedster of the remaining distance, so repeated calls ease
		// in and never land exactly on ToPos.
		ToMove.transform.position = Vector3.Lerp( ToMove.transform.position, ToPos, Speedster );
	}

	public bool MoveToBoolerM( GameObject ToMove, Vector3 ToPos, float Speedster, float Offset ){

		bool RetunerB = false;
		Vector3 BasePos = ToMove.transform.position;

		// True once x and y are both within Offset of the target, edges included; z is not checked
		// but is still lerped with the rest while moving.
		if ( BasePos.x >= ToPos.x - Offset && BasePos.x <= ToPos.x + Offset && BasePos.y >= ToPos.y - Offset && BasePos.y <= ToPos.y + Offset ){
			RetunerB = true;
		}else{
			BasePos = Vector3.Lerp( ToMove.transform.position, ToPos, Speedster);
			ToMove.transform.position = BasePos;
		}

		return RetunerB;
	}


	public bool CheckIfCanInteract( Explore_Movement Explorer ){
		
		bool CanInteract = false;
		
		tk2dSpriteAnimator Anim = Explorer.gameObject.GetComponent<tk2dSpriteAnimator>();
		
		// True only on the frame the joystick button or Return is pressed, and only if the player
		// is Exploring while one of four listed animations is playing, so Anims needs at least 98
		// entries.
		if ( Input.GetButtonDown("joystick button 2") == true || Input.GetKeyDown( KeyCode.Return ) ){
			if ( Explorer.Over_State == Explore_Movement.Player_States.Exploring ){	
				if ( Anim.IsPlaying( Explorer.Anims[0].Text ) == true || Anim.IsPlaying( Explorer.Anims[1].Text ) == true || Anim.IsPlaying( Explorer.Anims[96].Text ) == true || Anim.IsPlaying( Explorer.Anims[97].Text ) == true ){
					CanInteract = true;
				}
			}
		}
		
		return CanInteract;
	}


	public void MakeCombatSpasmM(){
		if ( GameObject.Find("Time Manager") ){
			TimeManagerObjtScr TimeMan = GameObject.Find("Time Manager").GetComponent<TimeManagerObjtScr>();
			// The spasm starts only while the time manager is idle, so one already running is not
			// restarted.
			if ( TimeMan.CurrState == TimeManagerObjtScr.Staters.Idle ){
				TimeMan.StartCombatSpasm();
			}
		}
	}

	public bool MakeCombatSpasmPlayerM(){
		bool CanGo = false;
		
		if ( GameObject.Find("Time Manager") ){
			TimeManagerObjtScr TimeMan = GameObject.Find("Time Manager").GetComponent<TimeManagerObjtScr>();
			// Makes the same idle test without starting anything.
			if ( TimeMan.CurrState == TimeManagerObjtScr.Staters.Idle ){
				CanGo = true;
			}
		}
		
		return CanGo;
	}

	//Methods for volume changing!

	public void LerpVolToZeroM( float Lerper ){	//Takes the volume from the music box and changes it over by lerp.

		MusicBoxScript MuscBox = new MusicBoxScript();

		if ( GameObject.FindWithTag("MusicBox") ){
			MuscBox = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
		}

		if ( MuscBox != null ){
			// The lerp always starts from TargetVolum, not the current volume; e.g. target 0.8 and
			// Lerper 0.25 set MuscVol to 0.6.
			MuscBox.MuscVol = Mathf.Lerp( MuscBox.TargetVolum, 0.0f, Lerper );
		}

	}

	public void LerpVolToNormalM( float Lerper ){	//Takes the volume from the music box and changes it from zero to what it normally is.
		
		MusicBoxScript MuscBox = new MusicBoxScript();
		
		if ( GameObject.FindWithTag("MusicBox") ){
			MuscBox = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
		}
		
		if ( MuscBox != null ){
			// Mirrors the fade-out, from 0 up to TargetVolum; Mathf.Lerp clamps Lerper to 0 to 1,
			// so 1 or more restores the full target.
			MuscBox.MuscVol = Mathf.Lerp( 0.0f, MuscBox.TargetVolum, Lerper );
		}
		
	}

	public void LerpSpecificVolToZeroM( float Lerper, AudioSource MuscBoxer ){	//Does above for any audio source.

		if ( MuscBoxer != null ){
			// Unlike the music box fades, this lerps from the current volume, so each call closes
			// a fixed fraction of the remaining gap.
			MuscBoxer.volume = Mathf.Lerp( MuscBoxer.volume, 0.0f, Lerper );
		}
	}

	public void MakeSceneTypeM( MusicBoxScript.SceneTypes ToType ){
		
		MusicBoxScript MuscBox = new MusicBoxScript();
		
		if ( GameObject.FindWithTag("MusicBox") ){
			MuscBox = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
		}
		
		if ( MuscBox != null ){
			// Nothing happens when the type already matches; leaving Muted first calls
			// StartAtZeroM, then the new type is set.
			if ( MuscBox.SceneType != ToType ){
				if ( MuscBox.SceneType == MusicBoxScript.SceneTypes.Muted ){
					MuscBox.StartAtZeroM();
				}
				
				MuscBox.SceneType = ToType;
			}
		}
		
	}

	public void MakeSceneType3M( MusicBoxScript.SceneTypes ToType ){
		
		MusicBoxScript MuscBox = new MusicBoxScript();
		
		if ( GameObject.FindWithTag("MusicBox") ){
			MuscBox = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
		}
		
		if ( MuscBox != null ){
			if ( MuscBox.SceneType != ToType ){
				if ( MuscBox.SceneType == MusicBoxScript.SceneTypes.Muted ){
					// This variant passes 0 to StartAtZeroM when leaving Muted.
					MuscBox.StartAtZeroM( 0.0f );
				}
				
				MuscBox.SceneType = ToType;
			}
		}
		
	}

	public void MakeSceneType3M( MusicBoxScript.SceneTypes ToType, float StartTime ){
		
		MusicBoxScript MuscBox = new MusicBoxScript();
		
		if ( GameObject.FindWithTag("MusicBox") ){
			MuscBox = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
		}
		
		if ( MuscBox != null ){
			if ( MuscBox.SceneType != ToType ){
				if ( MuscBox.SceneType == MusicBoxScript.SceneTypes.Muted ){
					// Leaving Muted here restarts playback at StartTime through StartAtPointM.
					MuscBox.StartAtPointM( 0.0f, StartTime );
				}
				
				MuscBox.SceneType = ToType;
			}
		}
		
	}

	public MusicBoxScript.SceneTypes MakeSceneType2M( MusicBoxScript.SceneTypes ToType ){
		
		// Normal is returned when no change was made, as well as when the replaced type really was
		// Normal.
		MusicBoxScript.SceneTypes ReturnType = MusicBoxScript.SceneTypes.Normal;

		MusicBoxScript MuscBox = new MusicBoxScript();
		
		if ( GameObject.FindWithTag("MusicBox") ){
			MuscBox = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
		}
		
		if ( MuscBox != null ){
			if ( MuscBox.SceneType != ToType ){
				if ( MuscBox.SceneType == MusicBoxScript.SceneTypes.Muted ){
					MuscBox.StartAtZeroM();
				}
				
				// The old type is captured before being overwritten, so callers can restore it
				// later.
				ReturnType = MuscBox.SceneType;
				
				MuscBox.SceneType = ToType;
			}
		}

		return ReturnType;
	}

	public void MakeMusicReduxM( bool ToMake ){
		if ( GameObject.FindWithTag("MusicBox") ){
			MusicBoxScript MuscBox = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
			
			if ( MuscBox != null ){
				// Writes the flag through to the music box; when the MusicBox object is missing,
				// the call is skipped.
				MuscBox.VictoryReduxed = ToMake;
				
			}
		}
	}


	//Methods for Number codes. (in NumberersSpawnerScr);

	public void MakeHealingNumbers( GameObject BaseObjt, string Stringer ){
		// Each number helper finds the spawner on the Item Database object and passes the matching
		// color from it; the spawner makes the object.
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		HandyNumber.SpawnNumberersM( BaseObjt, Stringer, HandyNumber.HealColor );
	}

	public void MakeDamageNumbers( GameObject BaseObjt, string Stringer ){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		HandyNumber.SpawnNumberersM( BaseObjt, Stringer, HandyNumber.DamageColor );
	}

	public void MakeOtherDamageNumbers( GameObject BaseObjt, string Stringer ){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		HandyNumber.SpawnNumberersM( BaseObjt, Stringer, HandyNumber.BeatDamageColor );
	}

	public void MakeShieldNumbers( GameObject BaseObjt, string Stringer ){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		HandyNumber.SpawnNumberersM( BaseObjt, Stringer, HandyNumber.ShieldColor );
	}

	public void MakeExpNumbers( GameObject BaseObjt, string Stringer ){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		// Experience and gold numbers also pass an extra action value to the spawner.
		HandyNumber.SpawnNumberersM( BaseObjt, Stringer, HandyNumber.ExperienceColor, NumberersSpawnerScr.AdditActs.Exp );
	}

	public void MakeGoldNumbers( GameObject BaseObjt, string Stringer ){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		HandyNumber.SpawnNumberersM( BaseObjt, Stringer, HandyNumber.GoldColor, NumberersSpawnerScr.AdditActs.Gold );
	}

	public void MakeNullNumbers( GameObject BaseObjt, string Stringer ){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		HandyNumber.SpawnNumberersM( BaseObjt, Stringer, HandyNumber.NullColor );
	}

	public void MakeLetters( GameObject BaseObjt, NumberersSpawnerScr.AdditActs Additter ){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		// Letters take their kind from the AdditActs value instead of a color.
		HandyNumber.SpawnOtherLettersM( BaseObjt, Additter );
	}

	public void MakeBallons( GameObject BaseObjt ){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		HandyNumber.SpawnBallonsM( BaseObjt );
	}	

	public void MakeBribeBallons( GameObject BaseObjt ){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		HandyNumber.SpawnBribeBallonsM( BaseObjt );
	}	
	
	public void MakeWhiteFlash(){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		HandyNumber.SpawnWhiteFlashM();
	}

	public void MakeExclamation( GameObject Objt, Vector3 Offsit ){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		HandyNumber.SpawnExclamation( Objt, Offsit );
	}

	public void MakeInterrogation( GameObject Objt, Vector3 Offsit ){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		HandyNumber.SpawnInterrogation( Objt, Offsit );
	}

	public void SpawnThrowFab( Component Fabber ){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		HandyNumber.SpawnThrowItem( Fabber );
	}

	public void SpawnWaterSplashFab( Vector3 Pooser ){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		HandyNumber.SpawnWaterSplashM( Pooser );
	}

	public void SpawnSalsaSplashFab( Vector3 Pooser ){
		NumberersSpawnerScr HandyNumber = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		HandyNumber.SpawnSalsaSplashM( Pooser );
	}


	//Time Setting Methods

	public void TimeMakerM( ref float Starter, ref float Maxer, float Differ ){
		// Starter gets the current time and Maxer the time Differ seconds later; e.g. Time.time
		// 12.5 and Differ 3 give 12.5 and 15.5.
		Starter = Time.time;
		Maxer = Differ + Starter;
	}

	public void MakeActionIconStandByM( ref GameObject Icon ){
		// A hidden icon is only turned on in this call; its state is set to Inactive on a later
		// call, once it is active.
		if ( Icon.activeInHierarchy == false ){
			Icon.SetActive(true);
		}else if ( Icon.GetComponent<ActionIconChangerOnInput>() ){
			ActionIconChangerOnInput BaseSetter = Icon.GetComponent<ActionIconChangerOnInput>();
			if ( BaseSetter.CurrState != ActionIconChangerOnInput.Staters.Inactive ){
				BaseSetter.CurrState = ActionIconChangerOnInput.Staters.Inactive;
			}
		}
	}

	public void MakeActionIconActiveM( ref GameObject Icon ){
		
		// Same two-step rule as the standby helper, ending in the Active state.
		if ( Icon.activeInHierarchy == false ){
			Icon.SetActive(true);
		}else if ( Icon.GetComponent<ActionIconChangerOnInput>() ){
			ActionIconChangerOnInput BaseSetter = Icon.GetComponent<ActionIconChangerOnInput>();
			if ( BaseSetter.CurrState != ActionIconChangerOnInput.Staters.Active ){
				BaseSetter.CurrState = ActionIconChangerOnInput.Staters.Active;
			}
		}
	}

	//Methods to call to get the stuff to change/go wild.

	public void TutArrowPointAtM( GameObject ToPoing, Vector2 Offset ){
		// GameObject.Find looks the arrow up by name and only finds active objects, so the arrow
		// has to be active in the scene.
		TutArrowFabScr BaseScriptur = GameObject.Find("Tutorial Arrow Fab").GetComponent<TutArrowFabScr>();
		BaseScriptur.MakeShowM( ToPoing, Offset );
	}

	public void TutArrowStopperAtM(){
		TutArrowFabScr BaseScriptur = GameObject.Find("Tutorial Arrow Fab").GetComponent<TutArrowFabScr>();
		BaseScriptur.StopMeM();
	}

	//Methods for Cameras

	public void MakeInteractFollow( bool ToMaker ){
		// Writes the flag straight onto the main camera's follower.
		GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>().FollowInteracting = ToMaker;
	}

	public void MakeFollowOther( GameObject OtherObjt ){
		Character_Follow CamBase = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		// The target is set before the state is switched, and each is written only on change.
		if ( CamBase.OtherToFollow != OtherObjt ){
			CamBase.OtherToFollow = OtherObjt;
		}
		
		if ( CamBase.CurrentStates != Character_Follow.CameraStates.FollowingOther ){
			CamBase.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		}
	}

	public void MakeFollowPlayer(){
		Character_Follow CamBase = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		// Only the state changes; any follow target set earlier stays on the follower.
		if ( CamBase.CurrentStates != Character_Follow.CameraStates.FollowingPlayer ){
			CamBase.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
		}		
	}

	public bool LerpOffsetToM ( ref float ToMod, float TargetVal, float ArrivalOffset, float Speed ){	//Creates boosts for lerping some variables toward a different value.
		bool Returner = false;
		
		// Returns true once ToMod is within ArrivalOffset of TargetVal, inclusive; otherwise it
		// moves one lerp step. E.g. ToMod 0, target 10, offset 1, speed 0.5 gives 5, 7.5, 8.75,
		// 9.375, and the next call returns true.
		if ( ToMod >= TargetVal - ArrivalOffset && ToMod <= TargetVal + ArrivalOffset ){
			Returner = true;
		}else{
			ToMod = Mathf.Lerp( ToMod, TargetVal, Speed );
		}
		
		return Returner;
	}


	//Controller check for the reset
	
	public void CheckIfControllerConnectedM( ref Explore_Movement.InputType Turner ){
		
		// Turner becomes controller input if any reported joystick name exactly matches one in the
		// list, case included, and mouse and keyboard otherwise, including when no joysticks are
		// reported.
		string[] Joysticker = Input.GetJoystickNames();
		
		if ( Joysticker.Length > 0 ){
			bool ValsetHit = false;
			
			for ( int Helper = 0; Helper < Joysticker.Length; Helper++ ){
				if ( Joysticker[ Helper ] == "Controller (XBOX 360 For Windows)" ||
					Joysticker[ Helper ] == "XBOX 360 For Windows" ||
					Joysticker[ Helper ] == "(XBOX 360 For Windows)" ||
					Joysticker[ Helper ] == "Controller (Xbox One For Windows)" ||
					Joysticker[ Helper ] == "Xbox One For Windows" ||
					Joysticker[ Helper ] == "(Xbox One For Windows)" ||
					Joysticker[ Helper ] == "Controller (Xbox 360 Wireless Receiver for Windows)" ||
					Joysticker[ Helper ] == "Xbox 360 Wireless Receiver for Windows" ||
					Joysticker[ Helper ] == "(Xbox 360 Wireless Receiver for Windows)" ||
					Joysticker[ Helper ] == "Wireless Controller"){
					
					//Got to XBox Controller
					ValsetHit = true;
					
					Turner = Explore_Movement.InputType.PcController;
					break;
				}
				
			}
			
			if ( ValsetHit == false ){
				//Didnt find the controller.
				Turner = Explore_Movement.InputType.MouseAndKey;
			}
		}else{
			//didn't find anything so set to starting.
			Turner = Explore_Movement.InputType.MouseAndKey;
		}

	}

	//Check for when a combat battle effect is over.

	public bool CheckIfVictoryEffectDoneM(){
		// True once the camera's CombatEnderEffectScr has been disabled.
		return !GameObject.FindWithTag("MainCamera").GetComponent<CombatEnderEffectScr>().enabled;
	}

	//Method for making Talk Icons

	//The call
	public void MakeTalkIcon(GameObject BaseObjt, DialogScript.TalkIconOffsets Offsit){
		// The talk icon manager sits on the Item Database object next to the number spawner.
		ConvTalkIconManagerScr IconInstr = GameObject.FindWithTag("Item Database").GetComponent<ConvTalkIconManagerScr>();
		IconInstr.ActivateIconAtM( BaseObjt, Offsit );
	}
	public void DisableConvTalIcon(){
		ConvTalkIconManagerScr IconInstr = GameObject.FindWithTag("Item Database").GetComponent<ConvTalkIconManagerScr>();
		IconInstr.TalkIconDisablerM();
	}



	public bool CheckIfBeated(){
		bool RetunListener = false;
		MusicBoxScript MuscBox = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
		
		// Returns false when the music box script, its BeatSoul or the detector is missing; the
		// MusicBox object itself has to exist.
		if ( MuscBox != null && MuscBox.BeatSoul != null && MuscBox.BeatSoul.GetComponent<SpectrumDetektor>() ){
			SpectrumDetektor Detektor = MuscBox.BeatSoul.GetComponent<SpectrumDetektor>();
			if ( Detektor.Beated == true ){
				RetunListener = true;
			}
		}
		
		return RetunListener;
	}




	//Methods for Mr. Handy to use the Exp candle drop...

	public GameObject FindHandyManager(){	//Because the mr handy manager could have been destroyed on the way.
		// Looked up by name on every call, so this returns null once the manager has been
		// destroyed.
		return GameObject.Find("Mr Handy Manager");
	}

	public void ActivateHandyM(){
		FindHandyManager().GetComponent<MrHandyManagerScript>().ActivateHandyM();
	}

	public void DeactivateHandyM(){
		FindHandyManager().GetComponent<MrHandyManagerScript>().DeactivateHandyM();
	}

	public void MakeHandyGoingLit( Vector3 LittingPos ){
		MrHandyManagerScript MrBase = GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>();
		// Only an active helper is sent, and only while it is Following with CandleLifeTime at or
		// below zero; the light position keeps the helper's own z.
		if ( MrBase.MrHandy.activeInHierarchy ){
			GameObject HandyObjt = MrBase.MrHandy;
			if ( HandyObjt.GetComponent<MrHandyCharacterScript>().CurrHandyState == MrHandyCharacterScript.MrHandyStates.Following 
			    && HandyObjt.GetComponent<MrHandyCharacterScript>().CandleLifeTime <= 0 ){
				
				HandyObjt.GetComponent<MrHandyCharacterScript>().LittinVector = new Vector3( LittingPos.x, LittingPos.y, HandyObjt.transform.position.z );
				
				HandyObjt.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.LittingCandles;
			}
		}
	}

	public void MakeHandyStopLit(){
		MrHandyManagerScript MrBase = GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>();
		if ( MrBase.MrHandy.activeInHierarchy ){
			GameObject HandyObjt = MrBase.MrHandy;

			// Returns the helper to Following only if it was lighting candles.
			if ( HandyObjt.GetComponent<MrHandyCharacterScript>().CurrHandyState == MrHandyCharacterScript.MrHandyStates.LittingCandles ){
				HandyObjt.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
			}
		}
	}

	public void KillHandyLife(){
		MrHandyManagerScript MrBase = GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>();
		if ( MrBase.MrHandy.activeInHierarchy ){
			GameObject HandyObjt = MrBase.MrHandy;
			
			// Zeroing CandleLifeTime lets the next MakeHandyGoingLit call pass its life check.
			HandyObjt.GetComponent<MrHandyCharacterScript>().CandleLifeTime = 0;
		}
	}

	//Method for setting a playerpref... 

	public void SetTestPrefM( PrefTestSetterBuilder Preff ){
		// Value is stored as text and parsed to the declared type; text that does not parse makes
		// int.Parse or float.Parse throw before anything is saved, and float.Parse follows the
		// current culture.
		switch ( Preff.Typer ){
		case PrefTestSetterBuilder.Typers.Int:
			
			PlayerPrefs.SetInt( Preff.Pref, int.Parse( Preff.Value ) );
			
			break;
		case PrefTestSetterBuilder.Typers.Float:
			
			PlayerPrefs.SetFloat( Preff.Pref, float.Parse( Preff.Value ) );
			
			break;
		case PrefTestSetterBuilder.Typers.String:
			
			PlayerPrefs.SetString( Preff.Pref, Preff.Value );
			
			break;
		}
	}

	
}
