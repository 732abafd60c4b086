/*
 * Runs a one-time cutscene as a state machine that advances from Update. It finds the player,
 * places them at PlayerStartPos and holds them in Interacting. Once the spawner's fade-in is done,
 * it moves the camera to an anchor, waits a delay, then plays a dialog. During the dialog it
 * reveals the stone and later starts its TransformLerperScr. When the stone is inactive or gone,
 * it writes PlayerPrefs, turns on two NPC conversations and hands the camera and movement back to
 * the player.
 */
using UnityEngine;
using System.Collections.Generic; //to use the list type.


public class IceStoneCutsceneManagerScr : MonoBehaviour 
{
	//Public.
	public ScenePlayerSpawner SpawnerScr;
	public GameObject CameraAnchorObjt;
	public GameObject TheStoneObjt;
	
	public List <DialogPrefChooserScript> Dialogs = new List <DialogPrefChooserScript>();
	public List <PrefsBuilderScript> PrefToSetList = new List <PrefsBuilderScript>();
	/// <summary>
	/// Index slots read below: 0 dialog start time, 1 fade end time, 2 current time, 3 delay, 4
	/// camera distance, 5 camera height value, 6 and 7 dialog indices. At least eight entries are
	/// required.
	/// </summary>
	public List <FloatsBuilder> Values = new List <FloatsBuilder>();
	public List <AudioClipsBuilder> Sounds = new List <AudioClipsBuilder>();
	
	//Private.
	bool ActivatedStone = false;
	bool GaveStone = false;
	GameObject PlayerS;
	Explore_Movement Explorer;
	
	public GameObject AfterStitches;
	public GameObject AfterTBur;
	public GameObject DialogObjt;
	DialogScript Dialogger;
	
	public Vector3 PlayerStartPos;
	public Texture2D Filter;
	public int GuiDepther;
	public Color GuiColorer;
	public Component FlashFab;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	//StateMachine.
	public Staters CurrState;
	public enum Staters
	{
		FindingPlayer,
		AwaitingFade,
		StoneTalking1,
		AwaitingStone,
		FinalFading,
		AwaitingDialog1,
	}
	
	Character_Follow CameraMan;

	void Start ()
	{
		// The pool has to exist before StoneTalking1M spawns FlashFab from it.
		ObjectPool.CreatePool <Component> (FlashFab);
	
		// Throws if no MainCamera-tagged object with a Character_Follow is present.
		CameraMan = GameObject.FindWithTag ("MainCamera").GetComponent <Character_Follow> ();
		Dialogger = DialogObjt.GetComponent <DialogScript> ();
		
		GuiColorer.a = 0.0f;
		
		CurrState = Staters.FindingPlayer;
	}
	
	void Update ()
	{
		UberM ();
	}
	
	void UberM ()
	{
		switch (CurrState)
		{
			case Staters.FindingPlayer:
			FindingPlayerM ();
			
			break;
			
			case Staters.AwaitingFade:
			AwaitingFadeM ();
			
			break;
			
			case Staters.AwaitingDialog1:
			AwaitingTalk1M ();
			
			break;
			
			case Staters.StoneTalking1:
			StoneTalking1M ();
			
			break;
			
			case Staters.AwaitingStone:
			AwaitingStoneM ();
			
			break;
			
			// FinalFading does no work, so once the cutscene reaches it the manager sits idle
			// every frame.
			case Staters.FinalFading:
			break;
		}
	}
	
	/// <summary>
	/// Waits until the stone is deactivated or its reference is null. Unity's == also reports a
	/// destroyed object as null here.
	/// </summary>
	void AwaitingStoneM ()
	{
		bool OKSignal = false;
		
		if (TheStoneObjt != null)
		{
			if (!TheStoneObjt.activeInHierarchy)
			{
				OKSignal = true;
			}
		}
		
		else
		{
			OKSignal = true;
		}
		
		
		if (OKSignal)
		{
			if (PrefToSetList.Count > 0)
			{
				for (int i = 0; i < PrefToSetList.Count; i ++)
				{
					PlayerPrefs.SetInt (PrefToSetList [i].PrefName, PrefToSetList [i].PrefValue);
				}
			}
			
			// Both AfterTBur and AfterStitches need an NpcConversationScript with a TalkIcon, or
			// this throws.
			NpcConversationScript Script = AfterTBur.GetComponent <NpcConversationScript> ();
			
			Script.CurrIconState = NpcConversationScript.IconState.TransparentIdle;
			Script.OffMode = NpcConversationScript.OffDialogBoxMode.Normal;
			Script.TalkIcon.SetActive (true);
			Script.enabled = true;
			
			Script = AfterStitches.GetComponent <NpcConversationScript> ();
			
			Script.CurrIconState = NpcConversationScript.IconState.TransparentIdle;
			Script.OffMode = NpcConversationScript.OffDialogBoxMode.Normal;
			Script.TalkIcon.SetActive (true);
			Script.enabled = true;
			
			// Camera and movement are restored only at this point, so the player stays frozen
			// through the whole stone sequence.
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			
			CurrState = Staters.FinalFading;
		}
	}
	
	void StoneTalking1M ()
	{
		// The DialogScript disabling itself marks the end of the dialog. If it closes before
		// reaching Values[6], the stone was never activated, so AwaitingStoneM proceeds on its
		// first check.
		if (!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
			CurrState = Staters.AwaitingStone;
		}
		
		else
		{
			if (!ActivatedStone)
			{
				if (Dialogger.CurrentDialog >= Mathf.RoundToInt (Values [6].ParamValue))
				{
					ObjectPool.Spawn <Component>(FlashFab);
					
					Trackingtong.PlayOneShotOnSecondary (Sounds [0].Clip);
					
					TheStoneObjt.SetActive (true);
				
					ActivatedStone = true;
				}
			}
			
			else
			{
				if (!GaveStone && Dialogger.CurrentDialog >= Mathf.RoundToInt (Values [7].ParamValue))
				{
					TheStoneObjt.GetComponent <TransformLerperScr> ().enabled = true;
						
					GaveStone = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Refreshes Values[2] with the clock each frame. For example, if the fade ends at t=10 and
	/// Values[3]=1.5, then Values[0]=11.5 and the dialog opens on the first frame after 11.5.
	/// </summary>
	void AwaitingTalk1M ()
	{
		Values [2].ParamValue = Time.time;
	
		if (Values [2].ParamValue > Values [0].ParamValue)
		{
			// Requires at least one entry in Dialogs.
			Dialogger.Dialogs = Dialogs [0].Dialogs;
			
			Dialogger.enabled = true;
			
			CurrState = Staters.StoneTalking1;
		}
	}
	
	void AwaitingFadeM ()
	{
		// A spawner GUI alpha of zero or less means the fade-in has finished.
		if (SpawnerScr.GuiColor.a <= 0.0f)
		{
			Values [2].ParamValue = Time.time;
			
			Values [1].ParamValue = Values [2].ParamValue;
			
			Values [0].ParamValue = Values [1].ParamValue + Values [3].ParamValue;
			
			// CurrentStates stays FollowingOther from FindingPlayerM; only the followed target
			// changes from the player to the anchor.
			CameraMan.OtherToFollow = CameraAnchorObjt;
			CameraMan.OtherDistance = Values [4].ParamValue;
			CameraMan.MakeHeighHolder2 (Values [5].ParamValue);
			
			CurrState = Staters.AwaitingDialog1;
		}
	}
	
	void FindingPlayerM ()
	{
		if (PlayerS == null)
		{
			// Polls every frame until PlayerFindingMethod2 fills PlayerS through the ref
			// parameter.
			Trackingtong.PlayerFindingMethod2 (ref PlayerS);
		}
		
		else
		{
			CameraMan.OtherToFollow = PlayerS;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			
			Explorer = PlayerS.GetComponent <Explore_Movement> ();
			
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = true;
			Explorer.right = false;
			
			// Only x and y come from PlayerStartPos; the player's own z is kept.
			PlayerS.transform.position = new Vector3 (PlayerStartPos.x, PlayerStartPos.y, PlayerS.transform.position.z);
			
			// Runs after the teleport, so the dialog object lands on the player's new position.
			DialogObjt.transform.position = PlayerS.transform.position;
			
			Explorer.InteractState = Explore_Movement.InteractingStates.Normal;
			
			CurrState = Staters.AwaitingFade;
		}
	}
}
