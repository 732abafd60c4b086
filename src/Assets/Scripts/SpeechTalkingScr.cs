/*
 * Plays one speech of the cutscene run by SpeechManagerScr. The manager sets CurrState to Booting,
 * and BootingM then gives the Speech lines to the manager's DialogScript, enables it and switches
 * to Talking. While talking, each frame picks an animation for MrStitches from the current line,
 * fires confetti at set lines and may fade MrStitches out behind a full-screen overlay. Once the
 * dialog closes, this object deactivates itself, which is what the manager waits for.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One animation cue: Anim applies from line DialogNumber on, When says whether it plays at once or
/// waits for NextDialog, and Walks sets the move state.
/// </summary>
[System.Serializable]
public class SpeechAnimsBuilder
{
	public enum DialogPoint{AtStart, Middle, AtEnd};

	public string Anim;
	public int DialogNumber;
	public DialogPoint When;
	public bool Walks;
}

public class SpeechTalkingScr : MonoBehaviour
{
	//--Armables--
	public enum StitchesOverStates{Normal, FadingIn, FadingOut, Disappeared};
	public enum StitchesMoveStates{Idle, Walking};
	public enum Staters{Awaiting, Booting, Talking, Done};
	public enum MusicStates{Starting, Holding, Fading};
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<SpeechAnimsBuilder> AnimsMaker = new List<SpeechAnimsBuilder>();
	public List<DialogBuilder> Speech = new List<DialogBuilder>();
	public SpeechManagerScr Manager;
	private DialogScript Dialogger;
	public List<IntAndBoolsBuilder> ConfettiDialogNumbers = new List<IntAndBoolsBuilder>();
	public float SongStartTime;
	public GameObject MrStitches;
	private tk2dSprite MrSpritter;
	private tk2dSpriteAnimator MrMinator;
	public Staters CurrState;
	public StitchesOverStates StitchesState;
	public StitchesMoveStates MoveStateM;
	public MusicStates MuscState;
	public AudioClip ConfettiSound;
	public ParticleSystem[] ConfettiParticlers;
	public bool Disappears;
	public float FadeSpeed;
	public int DisappearsDialog;
	public Texture2D Filtert;
	public Color GuiColorer;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	//-Engine Functions

	// Use this for initialization
	void Start ()
	{
		StitchesState = StitchesOverStates.Normal;
		MrSpritter = MrStitches.GetComponent("tk2dSprite") as tk2dSprite;
		MrMinator = MrStitches.GetComponent("tk2dSpriteAnimator") as tk2dSpriteAnimator;
		// Manager must be found here before Booting runs, because BootingM reads its Dialogger.
		Manager = GetComponentInParent<SpeechManagerScr>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		UberM();
	}

	void OnGUI()
	{
		if(StitchesState == StitchesOverStates.FadingIn || StitchesState == StitchesOverStates.FadingOut)
		{
			GUI.depth = 2;
			GUI.color = GuiColorer;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filtert);
		}
	}

	//-Created Functions

	void UberM ()
	{
		switch(CurrState)
		{
		case Staters.Booting :
			BootingM();
			break;
		case Staters.Talking :
			DisappearerM();
			ConfettiDetektorM();
			TalkingM();
			break;
		}
	}

	void DisappearerM ()
	{
		switch(StitchesState)
		{
		case StitchesOverStates.Normal :
			// Once the dialog reaches DisappearsDialog, the overlay alpha rises by FadeSpeed per
			// frame to 1 and MrStitches is hidden while the screen is covered. The alpha then
			// falls back to 0, the music is muted and the state rests at Disappeared.
			if(Disappears && Dialogger.CurrentDialog >= DisappearsDialog)
			{
				StitchesState = StitchesOverStates.FadingIn;
			}
			break;
		case StitchesOverStates.FadingIn :
			if(GuiColorer.a < 1)
			{
				GuiColorer.a += FadeSpeed;
			}
			else
			{
				MrStitches.SetActive(false);
				StitchesState = StitchesOverStates.FadingOut;
			}
			break;
		case StitchesOverStates.FadingOut :
			if(GuiColorer.a > 0)
			{
				GuiColorer.a += -FadeSpeed;
			}
			else
			{
				Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
				StitchesState = StitchesOverStates.Disappeared;
			}
			break;
		case StitchesOverStates.Disappeared :
			break;
		}
	}

	void ConfettiDetektorM ()
	{
		// The last entry's flag marks that every cue is done, so entries are read in ascending
		// line order. At most one entry fires per frame, and its flag is set even with no particle
		// systems, so each cue fires once.
		if(ConfettiDialogNumbers.Count > 0 && !ConfettiDialogNumbers[ConfettiDialogNumbers.Count - 1].Booler)
		{
			for(int i = 0; i < ConfettiDialogNumbers.Count; i ++)
			{
				if(!ConfettiDialogNumbers[i].Booler && Dialogger.CurrentDialog >= ConfettiDialogNumbers[i].NumberHolder)
				{
					if(ConfettiParticlers.Length > 0)
					{
						Trackingtong.PlayOneShotOnSecondary(ConfettiSound);

						foreach(ParticleSystem Partxl in ConfettiParticlers)
						{
							Partxl.Play();
						}
					}

					ConfettiDialogNumbers[i].Booler = true;
					break;
				}
			}
		}
	}

	void TalkingM ()
	{
		// The object is switched off only when the dialog has closed and no fade is running, so a
		// running fade finishes first. Going inactive is the signal the manager's SpeechingM waits
		// for.
		if(!Dialogger.enabled && (StitchesState == StitchesOverStates.Normal || StitchesState == StitchesOverStates.Disappeared))
		{
			MrSpritter.FlipX = false;
			gameObject.SetActive(false);
		}
		else
		{
			MakeAnimsM();
		}
	}

	void MakeAnimsM ()
	{
		for(int i = 0; i < AnimsMaker.Count; i ++)
		{
			if(i < AnimsMaker.Count - 1)
			{
				if(Dialogger.CurrentDialog >= AnimsMaker[i].DialogNumber && Dialogger.CurrentDialog < AnimsMaker[i + 1].DialogNumber)
				{
					if(!MrMinator.IsPlaying(AnimsMaker[i].Anim))
					{
						// AtStart and Middle both play at once, while AtEnd waits until NextDialog
						// is true; an animation already playing is not restarted.
						switch(AnimsMaker[i].When)
						{
						case SpeechAnimsBuilder.DialogPoint.AtStart :
							MrMinator.Play(AnimsMaker[i].Anim);
							break;
						case SpeechAnimsBuilder.DialogPoint.Middle :
							MrMinator.Play(AnimsMaker[i].Anim);
							break;
						case SpeechAnimsBuilder.DialogPoint.AtEnd :
							if(Dialogger.NextDialog)
							{
								MrMinator.Play(AnimsMaker[i].Anim);
							}
							break;
						}
					}

					CheckWalkM(AnimsMaker[i]);
					break;
				}
			}
			else
			{
				if(Dialogger.CurrentDialog >= AnimsMaker[i].DialogNumber)
				{
					if(!MrMinator.IsPlaying(AnimsMaker[i].Anim))
					{
						switch(AnimsMaker[i].When)
						{
						case SpeechAnimsBuilder.DialogPoint.AtStart :
							MrMinator.Play(AnimsMaker[i].Anim);
							break;
						case SpeechAnimsBuilder.DialogPoint.Middle :
							MrMinator.Play(AnimsMaker[i].Anim);
							break;
						case SpeechAnimsBuilder.DialogPoint.AtEnd :
							if(Dialogger.NextDialog)
							{
								MrMinator.Play(AnimsMaker[i].Anim);
							}
							break;
						}
					}
					
					CheckWalkM(AnimsMaker[i]);
					break;
				}
			}
		}
	}

	void CheckWalkM (SpeechAnimsBuilder ANimm)
	{
		if(ANimm.Walks)
		{
			if(MoveStateM != StitchesMoveStates.Walking)
			{
				MoveStateM = StitchesMoveStates.Walking;
			}
		}
		else
		{
			if(MoveStateM != StitchesMoveStates.Idle)
			{
				MoveStateM = StitchesMoveStates.Idle;
			}
		}
	}

	void BootingM ()
	{
		// Runs for a single frame: it starts the music at SongStartTime, points the manager's
		// DialogScript at this speech and enables it.
		Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.LowerNormal, SongStartTime);
		Dialogger = Manager.Dialogger;
		Dialogger.Dialogs = Speech;
		Dialogger.enabled = true;
		CurrState = Staters.Talking;
	}
}
