/*
 * Runs a beat-driven skating minigame as a state machine polled from Update, which does nothing
 * until the player object is found. After a delay it fades in overlay sprites and counts in with
 * beeps. It then plays the track on two sources: a muted one whose beats spawn button prompts, and
 * an audible one whose beats pulse a beat sprite. A public hit counter becomes queued tricks that
 * play as random animations. When the song ends it waits for the player to land, computes jury
 * scores, mutes, fades out, turns the camera to the jury and reveals the scores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ButtonsSequenceManager : MonoBehaviour {
	

	/// <summary>
	/// Noner and Done have no case in OverManagerMethod, so in them the manager idles each frame.
	/// </summary>
	public enum States{
		Starting,
		Playing,
		Finished,
		StartCount,
		Counting,
		Noner,
		Done,
		Muting
	}
	public enum PlayerStates{
		Skating,
		Tricking,
		PreKating
	}
	public enum Directions{
		GoingRight,GoingLeft,
		Idle	
	}
	public enum TypeOfHits{
		Miss,
		Baw,
		Normal,
		Good,
		Perfect
	}
	//====================================================================================
	public Transform CameraBaseTrans;
	/// <summary>
	/// Interpolation factor per frame in MutingM; it is also the volume at or below which the song
	/// is cut to zero.
	/// </summary>
	public float MuteLerpSpeed;
	/// <summary>
	/// Song volume recorded the first time StartingMethod completes, so later runs can undo
	/// MutingM's fade to zero.
	/// </summary>
	private float BaseSongVoler;
	public List<ScoresBuilder> Scorers = new List<ScoresBuilder>();
	public States CurrState = States.Noner;
	public PlayerStates CurrPlayerState;
	public PlayerStates PrePlayerState = PlayerStates.Tricking;
	public Directions Going;
	public AudioClip Track;
	
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
	
	public float StartTimeWaiter;
	public int HitAmount;
	public int RequiredHits;
	public int AccumulatedTricks;
	public int SongBeats;
	public int AccumulatedBeats;
	/// <summary>
	/// Added to SongBeats on every detected beat, which sets the denominator of PercentageMethod.
	/// </summary>
	private int AddPerBeat = 2;
	
	
	/// <summary>
	/// Set by WaitToset once the music has been started; PlayingMethod runs gameplay only after
	/// this.
	/// </summary>
	private bool Setted;
	public Component[] Promps;
	public GameObject[] Anchors;
	public tk2dSprite[] Spritters;
	public tk2dSprite[] Cards;
	public float[] NoteTimes;
	
	public tk2dSpriteAnimator Beater;
	
	public float SpawnOffX;
	public float PreNoteTime;
	
	public string[] PlayerAnims;
	public float SkatingSpeed;
	
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private tk2dSprite PlayerSpritter;
	private tk2dSpriteAnimator PlayerAmminator;
	
	private CapsuleCollider CapCaps;
	public float OriginalHeight;
	private float CapsHeigh;
	public float CapsDiff;
	public float JumpSpeed;
	
	public float[] TrickTimes;
	public AudioClip[] Beeps;
	
	private Vector3[] ScorersIniPos;
	public float OffsetsX;
	private Character_Follow CameraMan;
	
	public GameObject JuryObjt;
	/// <summary>
	/// Flipped 1.5 seconds after the counting phase begins; until then CounterMethod shows random
	/// rolling scores.
	/// </summary>
	private bool ValuesSet;
	/// <summary>
	/// Ensures WaitToset is started only once per run, because PlayingMethod runs every frame.
	/// </summary>
	private bool StartedRutine;
	
	/// <summary>
	/// True while the current or last trick is a jump; it blocks turning and delays the end until
	/// the player is grounded.
	/// </summary>
	private bool JumpTrick;
	
	/// <summary>
	/// Alpha added or removed per frame by every fade; at 0.01 a full fade takes about 100 frames.
	/// </summary>
	private float Fader = .01f;
	
	public GameObject[] MusicBoxes;
	private float SongStartTime;
	private float SongEndTime;
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	public Component Textert;
	public float[] TextertXs;
	public float[] TextertYs;
	public Color[] TextertColors;
	
	private SpectrumDetektor Beatter;
	private SpectrumDetektor AuxBeatter;
	/// <summary>
	/// Edge flags for the two beat detectors, so each detected beat triggers its action once
	/// instead of every frame it stays high.
	/// </summary>
	private bool BeatAction;
	private bool BeatAction2;
	
	public List<SongAllegadores> AllegroTracks = new List<SongAllegadores>();
	
	private bool Allegro;
	private float Allegador;
	
	private bool Volermer;
	
	//====================================================================================
	//====================================================================================
	void OnEnable (){
		if(CameraMan == null){
			CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		}
		
		MusicBoxes[0].GetComponent<SpectrumDetektor>().enabled = true;
		Beatter = MusicBoxes[0].GetComponent<SpectrumDetektor>();
		
		MusicBoxes[1].GetComponent<SpectrumDetektor>().enabled = true;
		
		AuxBeatter = MusicBoxes[1].GetComponent<SpectrumDetektor>();
		
		Beatter.ComplexCompuation = true;
		AuxBeatter.ComplexCompuation = true;
		
		BeatAction = false;
		BeatAction2 = false;
		HitAmount = 0;
		AccumulatedTricks = 0;
		SongBeats = 0;
		AccumulatedBeats = 0;
		CurrPlayerState = PlayerStates.Skating;
		PrePlayerState = PlayerStates.Tricking;
		JumpTrick = false;
		Setted = false;
		ValuesSet = false;
		StartedRutine = false;
		
		BlankerMethod(0);
		
		CheckForAllegro();
		
		//=====================
		CurrState = States.Noner;
		
		
		for(int a = 0;a < Promps.Length;a ++){
			ObjectPool.CreatePool(Promps[a]);
		}
		
		// Initial score text positions are kept so CounterMethod can put the texts back after
		// showing values.
		ScorersIniPos = new Vector3[Scorers.Count];
		
		for(int a = 0;a < ScorersIniPos.Length;a ++){
			ScorersIniPos[a] = Scorers[a].TextObject.transform.position;
		}
		
		ObjectPool.CreatePool(Textert);
		
		StartCoroutine(StartWait());
	}
	
	/// <summary>
	/// Holds CurrState at Noner for StartTimeWaiter seconds, which leaves Update idle before the
	/// intro fade begins.
	/// </summary>
	IEnumerator StartWait(){
		yield return new WaitForSeconds(StartTimeWaiter);
		
		CurrState = States.Starting;
	}
	
	
	void Update () {
		OverManagerMethod();	
	}
	
	/// <summary>
	/// Finds the player and caches its components lazily. The capsule is grown by 0.03 once, and
	/// that grown height becomes the baseline CapsHeigh used by the movement methods.
	/// </summary>
	void OverManagerMethod(){
		if(PlayerS == null){
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}
		else{
			
			if(Explorer == null){
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			
			if(PlayerSpritter == null){
				PlayerSpritter = PlayerS.GetComponent<tk2dSprite>();
			}
			
			if(PlayerAmminator == null){
				PlayerAmminator = PlayerS.GetComponent<tk2dSpriteAnimator>();
			}
			
			if(CapCaps == null){
				
				OriginalHeight = PlayerS.GetComponent<CapsuleCollider>().height;
				
				PlayerS.GetComponent<CapsuleCollider>().height += .03f;
				CapsHeigh = PlayerS.GetComponent<CapsuleCollider>().height;
					
				CapCaps = PlayerS.GetComponent<CapsuleCollider>();
			}
			
			switch(CurrState){
				case States.Starting:
					StartingMethod();
				break;
				
				case States.Playing:
					PlayingMethod();
				break;
				
				case States.Muting:
					MutingM();
				break;
				
				case States.Finished:
					FinisherMethod();
				break;
				
				case States.StartCount:
					PapersStarter();
				break;
				
				case States.Counting:
					CounterMethod();
				break;
				
			}
		}
	}
	
	/// <summary>
	/// Before ValuesSet it rerolls every score text each frame to a random 1.0 to 10.0 with one
	/// decimal while a looped clip plays. Afterwards it writes the real ValueHolder values once and
	/// moves to Done.
	/// </summary>
	void CounterMethod(){
		if(!ValuesSet){
			for(int a = 0;a < Scorers.Count;a ++){
				Trackingtong.PlayLoopedOnSpecific(PlayerS.audio,AuClips[4].Clip);
				
				float Temper = Random.Range(1.0f,10.0f);
				
				Temper = (float)System.Math.Round(Temper, 1);
				
				Scorers[a].TextFill = Temper.ToString();
				
				Scorers[a].Texters.text = Scorers[a].TextFill;
			}
		}
		else{
			Trackingtong.AuSourceStopper(PlayerS.audio);
			
			for(int a = 0;a < Scorers.Count;a ++){
				Trackingtong.PlayOneShotOnSpecific(PlayerS.audio,AuClips[5].Clip);
				
				Scorers[a].TextFill = Scorers[a].ValueHolder.ToString();
				
				Scorers[a].Texters.text = Scorers[a].TextFill;
				
				
				// Taken together, these branches put every text back at its initial position
				// unless its value is exactly 10.
				if(
					Scorers[a].ValueHolder == 1
					||Scorers[a].ValueHolder == 2
					||Scorers[a].ValueHolder == 3
					||Scorers[a].ValueHolder == 4
					||Scorers[a].ValueHolder == 5
					||Scorers[a].ValueHolder == 6
					||Scorers[a].ValueHolder == 7
					||Scorers[a].ValueHolder == 8
					||Scorers[a].ValueHolder == 9
				){
					Scorers[a].TextObject.transform.position = new Vector3(ScorersIniPos[a].x, ScorersIniPos[a].y, ScorersIniPos[a].z);
				}
				else{
					if(Scorers[a].ValueHolder == 10){
					}
					else{
						Scorers[a].TextObject.transform.position = new Vector3(ScorersIniPos[a].x,ScorersIniPos[a].y,ScorersIniPos[a].z);
					}
				}
				
				// Averages the first three scorers, so at least three entries are needed; below 5
				// plays AuClips[6], otherwise AuClips[7].
				if((Scorers[0].ValueHolder + Scorers[1].ValueHolder + Scorers[2].ValueHolder)/3 < 5){
					Trackingtong.PlayOneShotOnSpecific(PlayerS.audio,AuClips[6].Clip);
				}
				else{
					Trackingtong.PlayOneShotOnSpecific(PlayerS.audio,AuClips[7].Clip);
				}
			}
			CurrState = States.Done;
		}
		
	}
	
	/// <summary>
	/// Fades in the jury cards, then the score texts, each judged finished by the last element's
	/// alpha. It then schedules ValuesSet and enters Counting, so this branch runs only once.
	/// </summary>
	void PapersStarter(){
		if(Cards[Cards.Length - 1].color.a < 1){
			for(int a = 0;a < Cards.Length;a ++){
				Cards[a].color = new Color(255,255,255,Cards[a].color.a + Fader);
			}
		}
		else{
			if(Scorers[Scorers.Count - 1].Texters.color.a < 1){
				for(int a = 0;a < Scorers.Count;a ++){
					Scorers[a].Texters.color = new Color(0,0,0,Scorers[a].Texters.color.a + Fader);
				}
			}
			else{
				StartCoroutine(WaitToSetVals());
				CurrState = States.Counting;
			}
		}
	}
	
	IEnumerator WaitToSetVals(){
		yield return new WaitForSeconds(1.5f);
		ValuesSet = true;
	}
	
	/// <summary>
	/// Each score is the song percentage scaled by a random 0.9 to 1.1, clamped to 1 to 10 and
	/// rounded to one decimal. For example, 7.5 times 1.05 gives 7.875, which is stored as 7.9.
	/// </summary>
	void ScoresFillerMethod(){
		float Percentage = PercentageMethod();
		
		for(int a = 0;a < Scorers.Count;a ++){
			Scorers[a].ValueHolder = Percentage * Random.Range(.9f,1.1f);
			
			if(Scorers[a].ValueHolder < 1){
				Scorers[a].ValueHolder = 1;
			}
			else if(Scorers[a].ValueHolder > 10){
				Scorers[a].ValueHolder = 10;
			}
			
			double ConvertedValue = Scorers[a].ValueHolder;
			
			Scorers[a].ValueHolder = (float)System.Math.Round(ConvertedValue, 1);
		}
	}
	
	float PercentageMethod(){
		// The multiply and divide are integer operations, so the fraction is truncated before
		// conversion. For example, 29 and 40 give 2900/40 = 72, then 7.2. SongBeats must be
		// nonzero here.
		float Percenter = AccumulatedBeats * 100 / SongBeats;
		Percenter = Percenter / 10;
		
		double ConvertedPer = Percenter;
		Percenter = (float)System.Math.Round(ConvertedPer, 1);
		
		return Percenter;
	}
	
	
	
	
	/// <summary>
	/// Fades the overlay sprites out, with every alpha derived from the first sprite. At zero it
	/// blanks them, hands the camera to the jury object and starts the card reveal.
	/// </summary>
	void FinisherMethod(){
		if(Spritters[Spritters.Length - 1].color.a > 0){
			for(int a = 0;a < Spritters.Length;a ++){
				Spritters[a].color = new Color(255,255,255,Spritters[0].color.a - Fader);
			}
		}
		else{
			BlankerMethod(0);
			
			CameraMan.OtherToFollow = JuryObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			
			CurrState = States.StartCount;
		}
	}
	
	void MutingM(){
		// Lerping by a fixed factor gives an exponential fade. At speed 0.1 from volume 1 it goes
		// 0.9, 0.81 and so on, and is cut after about 22 frames.
		MusicBoxes[1].audio.volume = Mathf.Lerp(MusicBoxes[1].audio.volume,0,MuteLerpSpeed);
		
		if(MusicBoxes[1].audio.volume <= MuteLerpSpeed){
			MusicBoxes[1].audio.volume = 0;
			
			MusicBoxes[1].audio.Stop();
			// Loop was forced on during play so the song keeps sounding while the last trick
			// finishes; clearing it here ends that.
			MusicBoxes[1].audio.loop = false;
			
			CurrState = States.Finished;
		}
	}
	
	/// <summary>
	/// Plays a count-in of three beeps one second apart, which needs at least two Beeps. Without
	/// beeps it waits one second and plays AuClips[1] instead.
	/// </summary>
	IEnumerator WaitToset(){
		if(Beeps.Length > 0){
			Trackingtong.PlayOneShotOnSecondary(Beeps[0]);
			yield return new WaitForSeconds(1.0f);
			
			Trackingtong.PlayOneShotOnSecondary(Beeps[0]);
			yield return new WaitForSeconds(1.0f);
			
			Trackingtong.PlayOneShotOnSecondary(Beeps[1]);
			
			MusicBoxes[0].GetComponent<AudioSource>().clip = Track;
			MusicBoxes[1].GetComponent<AudioSource>().clip = Track;
			
			// The audible source starts PreNoteTime later than the muted source below. Beatter,
			// which reads the muted source, therefore detects each beat PreNoteTime seconds before
			// it is heard, matching the TimerDiffer given to prompts.
			MusicBoxes[1].GetComponent<AudioSource>().PlayDelayed(PreNoteTime);
			
			// The play window is measured from when the song becomes audible, not from now.
			SongStartTime = Time.time + PreNoteTime;
			SongEndTime = SongStartTime + Track.length;
			
			MusicBoxes[0].GetComponent<AudioSource>().mute = true;
			
			MusicBoxes[0].GetComponent<AudioSource>().Play();
			
			PlayerAmminator.Play(PlayerAnims[1]);
			
			Setted = true;
		}
		else{
			yield return new WaitForSeconds(1.0f);
			
			MusicBoxes[0].GetComponent<AudioSource>().clip = Track;
			MusicBoxes[1].GetComponent<AudioSource>().clip = Track;
			
			MusicBoxes[1].GetComponent<AudioSource>().PlayDelayed(PreNoteTime);
			
			SongStartTime = Time.time + PreNoteTime;
			SongEndTime = SongStartTime + Track.length;
			
			MusicBoxes[0].GetComponent<AudioSource>().mute = true;
			
			MusicBoxes[0].GetComponent<AudioSource>().Play();
			
			PlayerAmminator.Play(PlayerAnims[1]);
			
			Trackingtong.PlayOneShotOnSpecific(PlayerS.audio,AuClips[1].Clip);
			
			Setted = true;
		}
	}
	
	/// <summary>
	/// Starts the count-in once, then runs the per-frame gameplay steps until SongEndTime. Beat
	/// handling comes first so new hits can turn into tricks in the same frame.
	/// </summary>
	void PlayingMethod(){
		if(!StartedRutine){
			StartCoroutine(WaitToset());
			
			StartedRutine = true;
		}
		if(Setted){
			
			// After the end time, movement stops and the run waits for the idle animation to be
			// absent and the player to be skating. After a jump trick it also waits for ground
			// within 0.13 units below.
			if(Time.time < SongEndTime){
				ActionResetterMethod();
				
				TrickAccumulatingMethod();
				
				MovingMethod();
				
				SkatingControlsMethod();
				
				TrickPerformerMethod();
				
				if(!MusicBoxes[1].audio.loop){
					MusicBoxes[1].audio.loop = true;
				}
			}
			else{
				//We Basically Finish
				MovingMethod2();
				
				//Last Trick
				if(!PlayerAmminator.IsPlaying(PlayerAnims[0])){
					
					if(CurrPlayerState == PlayerStates.Skating){
						if(!JumpTrick){
							Trackingtong.AuSourceStopper(PlayerS.audio);
							Trackingtong.PlayOneShotOnSpecific(PlayerS.audio,AuClips[3].Clip);
						
							// Cancels any pending WaitToTrick so no trick can start after scoring.
							StopAllCoroutines();
							Beater.Stop();
							Beater.gameObject.GetComponent<tk2dSprite>().SetSprite("Beat 14");
							PlayerAmminator.Play(PlayerAnims[0]);
						
							ScoresFillerMethod();
						
							Going = Directions.Idle;
						
							CurrState = States.Muting;
						}
						else{
							
							
							Vector3 BottomSpot = PlayerS.transform.position;
							
							if(Physics.Linecast(BottomSpot,BottomSpot + (Vector3.down * .13f))){
							Trackingtong.AuSourceStopper(PlayerS.audio);
							Trackingtong.PlayOneShotOnSpecific(PlayerS.audio,AuClips[3].Clip);
						
							StopAllCoroutines();
							Beater.Stop();
							Beater.gameObject.GetComponent<tk2dSprite>().SetSprite("Beat 14");
							PlayerAmminator.Play(PlayerAnims[0]);
						
							ScoresFillerMethod();
						
							Going = Directions.Idle;
						
							CurrState = States.Muting;	
							}
						}
						
					}
				}
			}
		}
	}
	//==============================================================================
	void TrickPerformerMethod(){
		switch(CurrPlayerState){
			case PlayerStates.Skating:
				// The last 1.5 seconds are excluded so a new trick does not begin just before the
				// end.
				if(AccumulatedTricks > 0 && Time.time < SongEndTime - 1.5f){
					
					// Setting PrePlayerState to Skating means only one WaitToTrick is scheduled
					// per skating stretch; WaitToTrick sets it back to Tricking.
					if(PrePlayerState != PlayerStates.Skating){
						StartCoroutine(WaitToTrick(Random.Range(TrickTimes[0],TrickTimes[1])));
						PrePlayerState = PlayerStates.Skating;
					}
				}	
			break;
			
		}
	}
	//==============================================================================
	IEnumerator WaitToTrick(float TempTime){
		yield return new WaitForSeconds(TempTime);
		
		CurrPlayerState = PlayerStates.Tricking;
		
		// A width of 6000/6 = 1000 gives each trick 1000 of the 6000 possible draws.
		int Chooser = RandomizerMethod(6,0,6000);
		
		switch(Chooser){
			case 0:
				PlayerAmminator.Play(PlayerAnims[2]);
				Trackingtong.PlayOneShotOnSpecific(PlayerS.audio,AuClips[0].Clip);
				
				JumpTrick = true;
			break;
			
			case 1:
				PlayerAmminator.Play(PlayerAnims[5]);
				Trackingtong.PlayOneShotOnSpecific(PlayerS.audio,AuClips[1].Clip);
				
				JumpTrick = false;
			break;
		
			case 2:
				PlayerAmminator.Play(PlayerAnims[3]);
				Trackingtong.PlayOneShotOnSpecific(PlayerS.audio,AuClips[0].Clip);
				
				JumpTrick = true;
			break;
		
			case 3:
				PlayerAmminator.Play(PlayerAnims[6]);
				Trackingtong.PlayOneShotOnSpecific(PlayerS.audio,AuClips[1].Clip);
				
				JumpTrick = false;
			break;
		
			case 4:
				PlayerAmminator.Play(PlayerAnims[4]);
				Trackingtong.PlayOneShotOnSpecific(PlayerS.audio,AuClips[0].Clip);
				
				JumpTrick = true;
			break;
		
			case 5:
				PlayerAmminator.Play(PlayerAnims[7]);
				Trackingtong.PlayOneShotOnSpecific(PlayerS.audio,AuClips[1].Clip);
				
				JumpTrick = false;
			break;
		}
		
		AccumulatedTricks --;
		PrePlayerState = PlayerStates.Tricking;
	}
	
	//==============================================================================
	void SkatingControlsMethod(){
		switch(CurrPlayerState){
			case PlayerStates.Skating:
				Trackingtong.PlayLoopedOnSpecific(PlayerS.audio,AuClips[2].Clip);
				
				switch(Going){
					case Directions.GoingRight:
						if(Input.GetKeyDown(KeyCode.Q) || Input.GetButtonDown("joystick button 4")){
							Going = Directions.GoingLeft;
							
							InverseSpritteMethod();
						}
						
						if(Input.GetKeyDown(KeyCode.Space)){
							Going = Directions.GoingLeft;
							
							InverseSpritteMethod();
						}
					break;
					
					case Directions.GoingLeft:
						if(Input.GetKeyDown(KeyCode.E) || Input.GetButtonDown("joystick button 5")){
							Going = Directions.GoingRight;
							
							InverseSpritteMethod();
						}
						
						if(Input.GetKeyDown(KeyCode.Space)){
							Going = Directions.GoingRight;
							
							InverseSpritteMethod();
						}
					break;
				}
			break;
			
			case PlayerStates.Tricking:
				// Plain assignment replaces the callback, so setting it every frame never stacks
				// handlers.
				PlayerAmminator.AnimationCompleted = TrickAminCompleted;
				
				switch(Going){
					case Directions.GoingRight:
						if(Input.GetKeyDown(KeyCode.Q) || Input.GetButtonDown("joystick button 4")){
							// During a jump trick the direction cannot change.
							if(!JumpTrick){
								Going = Directions.GoingLeft;
							
								InverseSpritteMethod();
							}
						}
						
						if(Input.GetKeyDown(KeyCode.Space)){
							if(!JumpTrick){
								Going = Directions.GoingLeft;
							
								InverseSpritteMethod();
							}
						}
					break;
					
					case Directions.GoingLeft:
						if(Input.GetKeyDown(KeyCode.E) || Input.GetButtonDown("joystick button 5")){
							if(!JumpTrick){
								Going = Directions.GoingRight;
							
								InverseSpritteMethod();
							}
						}
						
						if(Input.GetKeyDown(KeyCode.Space)){
							if(!JumpTrick){
								Going = Directions.GoingRight;
							
								InverseSpritteMethod();
							}
						}
					break;
				}
			break;
		}
	}
	
	/// <summary>
	/// Returns to the skating animation and sets Skating, which lets TrickPerformerMethod schedule
	/// the next queued trick. After a jump, the sprite is mirrored half the time without changing
	/// Going.
	/// </summary>
	void TrickAminCompleted(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper){
		if(!JumpTrick){
			PlayerAmminator.Play(PlayerAnims[1]);
		}
		else if(JumpTrick == true){
			
			int Randomizer = RandomizerMethod(2,0,6000);
			
			switch(Randomizer){
				case 0:
					PlayerAmminator.Play(PlayerAnims[1]);
				break;
				
				case 1:
				
					PlayerSpritter.FlipX = !PlayerSpritter.FlipX;
					
					PlayerAmminator.Play(PlayerAnims[1]);
				
				break;
			}
		}
		
		CurrPlayerState = PlayerStates.Skating;
	}
	
	void InverseSpritteMethod(){
		PlayerSpritter.FlipX = !PlayerSpritter.FlipX;
	}
	
	//================================================
	void MovingMethod2(){
		switch(Going){
			case Directions.GoingRight:
				
				if(PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 1"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 2"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 3"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 4"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 5"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 6"
				){
					SpeedSetterMethod(0);
					CapsHandlerMethod(CapsHeigh + CapsDiff);
				}	
				else{
					SpeedSetterMethod(0);	
					CapsHandlerMethod(CapsHeigh);	
				}
				
			break;
			
			case Directions.GoingLeft:
				if(PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 1"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 2"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 3"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 4"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 5"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 6"
				){
					SpeedSetterMethod(0);
					CapsHandlerMethod(CapsHeigh + CapsDiff);
				}	
				else{
					SpeedSetterMethod(0);
					CapsHandlerMethod(CapsHeigh);		
				}
			break;
		}
	}
	
	//================================================
	void MovingMethod(){
		switch(Going){
			case Directions.GoingRight:
				
				if(PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 1"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 2"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 3"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 4"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 5"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 6"
				){
					SpeedSetterMethod(SkatingSpeed * .7f);
					CapsHandlerMethod(CapsHeigh + CapsDiff);
				}
				else{
					SpeedSetterMethod(SkatingSpeed);
					CapsHandlerMethod(CapsHeigh);	
				}
				
			break;
			
			case Directions.GoingLeft:
				if(PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 1"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 2"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 3"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 4"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 5"
				 || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 6"
				){
					SpeedSetterMethod(-SkatingSpeed * .7f);
					CapsHandlerMethod(CapsHeigh + CapsDiff);
				}
				else{
					SpeedSetterMethod(-SkatingSpeed);
					CapsHandlerMethod(CapsHeigh);	
				}
			break;
		}
	}
	//===========================================================
	void CapsHandlerMethod(float TargetHeight){
		if(CapCaps.height < TargetHeight){
			CapCaps.height += JumpSpeed;
		}
		else if(CapCaps.height > TargetHeight){
			CapCaps.height -= JumpSpeed;
		}
	}
	//===========================================================
	void SpeedSetterMethod(float TargetSpeed){
		// Keeps the current vertical velocity so gravity and jumps are untouched, and writes the
		// target through Explorer rather than the rigidbody.
		if(PlayerS.rigidbody.velocity.x != TargetSpeed){
			Explorer.MovementVector = new Vector3(TargetSpeed,PlayerS.rigidbody.velocity.y,0);
		}
	}
	//===========================================================
	void TrickAccumulatingMethod(){
		// Each RequiredHits hits queue one trick. The counter is reset to zero, so with a
		// requirement of 4, five hits give one trick and the fifth hit is dropped.
		if(HitAmount >= RequiredHits){
			AccumulatedTricks ++;	
			
			HitAmount = 0;
		}
	}
	
	void AllegranteManagerMethod(){
		// InverseLerp from end to start yields 1 at the song start and 0 at its end, so Allegrante
		// falls linearly from Allegador to zero.
		Beatter.Allegrante = Allegador * Mathf.InverseLerp(SongEndTime,SongStartTime,Time.time);
	}
	
	
	//===========================================================
	void ActionResetterMethod(){
		if(!Beatter.Beated){
			if(BeatAction == true){
				BeatAction = false;
			}
		}
		else if(Beatter.Beated == true){
			if(BeatAction == false){
				
				//===========================
				int RandomBeat = RandomizerMethod(4,0,1400);
				
				switch(RandomBeat){
					case 0:
						// The lane offsets -3, -1, 1 and 3 are multiplied by SpawnOffX, giving
						// four evenly spaced lanes centred on this object.
						SpawnPrompsMethod(RandomBeat,-3);
					break;
					
					case 1:
						SpawnPrompsMethod(RandomBeat,-1);
					break;
					
					case 2:
						SpawnPrompsMethod(RandomBeat,1);
					break;
					
					case 3:
						SpawnPrompsMethod(RandomBeat,3);
					break;
					
				}
				
				//================
				SongBeats += AddPerBeat;
				
				BeatAction = true;
			}
		}
		
		//=========
		
		if(!AuxBeatter.Beated){
			if(BeatAction2 == true){
				BeatAction2 = false;
			}
		}
		else if(AuxBeatter.Beated == true){
			if(BeatAction2 == false){
				
				MakeBeaterPlayMethod();
				
				BeatAction2 = true;
			}
		}
	}
	
	void MakeBeaterPlayMethod(){
		// The sprite is reset before Play so every beat restarts the pulse from the same frame.
		Beater.Stop();
	
		Beater.gameObject.GetComponent<tk2dSprite>().SetSprite("Beat 14");
		Beater.Play();
	}
	
	//===========================================================
	void StartingMethod(){
		if(Explorer.Over_State != Explore_Movement.Player_States.LooseLess){
			PlayerS.rigidbody.velocity = Vector3.zero;	
			
			Explorer.Over_State = Explore_Movement.Player_States.LooseLess;
			
			PlayerAmminator.Play(PlayerAnims[0]);
			
			PlayerSpritter.FlipX = true;
		}
		
		if(Spritters[Spritters.Length - 1].color.a < 1){
			for(int a = 0;a < Spritters.Length;a ++){
				Spritters[a].color = new Color(255,255,255,Spritters[0].color.a + Fader);
			}
		}
		else{
			BlankerMethod(1);
			
			// The first pass records the song volume; later passes restore it, since MutingM
			// leaves it at zero.
			if(!Volermer){
			BaseSongVoler = MusicBoxes[1].audio.volume;
			Volermer = true;
			}
			else{
			MusicBoxes[1].audio.volume = BaseSongVoler;
			}
			
			CurrState = States.Playing;
		}
	}
	
	/// <summary>
	/// Sets every overlay alpha to the given value, 0 to hide or 1 to show.
	/// </summary>
	void BlankerMethod(int Setter){
		for(int a = 0;a < Spritters.Length;a ++){
			Spritters[a].color = new Color(255,255,255,Setter);
		}
	}
	
	/// <summary>
	/// Spawns a random lane prompt every 2 to 3 seconds and restarts itself, so it runs until
	/// coroutines are stopped.
	/// </summary>
	IEnumerator TestSpawnerRutine(){
		yield return new WaitForSeconds(Random.Range(2.0f,3.0f));
		
		int Indexer = RandomizerMethod(4,0,1400);
		
		switch(Indexer){
			case 0:
				SpawnPrompsMethod(Indexer,-3);
			break;
			case 1:
				SpawnPrompsMethod(Indexer,-1);
			break;
			case 2:
				SpawnPrompsMethod(Indexer,1);
			break;
			case 3:
				SpawnPrompsMethod(Indexer,3);
			break;
		}
		
		StartCoroutine(TestSpawnerRutine());
		
	}

	void SpawnPrompsMethod(int ComponentIndex,float Xoffset){
		// Writes PreNoteTime onto the prompt held in Promps before spawning from it through the
		// pool.
		Promps[ComponentIndex].GetComponent<ButtomPrompScript>().TimerDiffer = PreNoteTime;
		
		ObjectPool.Spawn(Promps[ComponentIndex],new Vector3(transform.position.x + (SpawnOffX * Xoffset),transform.position.y,transform.position.z));
	
	}
	
	/// <summary>
	/// Random.Range with ints excludes Max, so draws are Min to Max-1, split into Possibilities
	/// buckets of Max/Possibilities each. With 4 and 1400, a draw of 700 lands in bucket 2. A draw
	/// at or above the last bucket's end falls through to 0.
	/// </summary>
	int RandomizerMethod(int Possibilities,int Min,int Max){
		int Number = Random.Range(Min,Max);
		
		int CurrPossibi = Max / Possibilities;
		
		int Returner = 0;
		
		for(int a = 0;a < Possibilities;a ++){
			if(Number >= CurrPossibi * a && Number < CurrPossibi * (a + 1)){
				Returner = a;
				break;
			}
		}
		
		return Returner;
	}
	
	
	/// <summary>
	/// The first entry whose Track matches sets the hit requirement and the detector settings. With
	/// no match, the inspector values stay.
	/// </summary>
	void CheckForAllegro(){
		for(int a = 0;a < AllegroTracks.Count;a ++){
			if(Track == AllegroTracks[a].Track){
				
				RequiredHits = AllegroTracks[a].BeatsPerTrick;
				Beatter.NumberOfBands = Mathf.RoundToInt(AllegroTracks[a].Bands);
				Beatter.BeatDuration = AllegroTracks[a].BeatDuration;
				
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Configures the shared Textert template's text, colour and sprite for the hit grade, then
	/// spawns it from the pool at a random offset around CameraBaseTrans. TextertColors needs five
	/// entries.
	/// </summary>
	public void TextSpawnerMethod(TypeOfHits Type){
		TextMesh ContainerText = Textert.GetComponent<TextMesh>();
		tk2dSprite ContainerSprite = Textert.GetComponent<tk2dSprite>();
		
		switch(Type){
			case TypeOfHits.Miss:
				ContainerText.color = TextertColors[0];
				ContainerText.text = "Miss";
				ContainerSprite.SetSprite("miss");
			break;
			
			case TypeOfHits.Baw:
				ContainerText.color = TextertColors[1];
				ContainerText.text = "Boo";
				ContainerSprite.SetSprite("boo");
			break;
			
			case TypeOfHits.Normal:
				ContainerText.color = TextertColors[2];
				ContainerText.text = "Normal";
				ContainerSprite.SetSprite("normal");
			break;
			
			case TypeOfHits.Good:
				ContainerText.color = TextertColors[3];
				ContainerText.text = "Good";
				ContainerSprite.SetSprite("good");
			break;
			
			case TypeOfHits.Perfect:
				ContainerText.color = TextertColors[4];
				ContainerText.text = "Perfect";
				ContainerSprite.SetSprite("perfect");
			break;
		}
		
		// The depth comes from this object, not the camera base, so the popup sits at the
		// manager's z.
		ObjectPool.Spawn(Textert,new Vector3(CameraBaseTrans.position.x + Random.Range(-TextertXs[0],TextertXs[0]),CameraBaseTrans.position.y + Random.Range(-TextertYs[0],TextertYs[0]),transform.position.z));
	}
}
