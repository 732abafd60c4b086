/*
 * Runs a scripted, multi-stage boss fight as one long state machine. Each frame, Update calls
 * UberM, which runs the one handler for CurrState. A handler waits on a condition (a timer in
 * Values, a dialog closing, another character script reaching a state, or the player entering
 * combat), then sets up the scene and moves CurrState on. MakeDialogAndState opens a conversation
 * and switches state in a single call. OnGUI draws full-screen white fades and flashes from the
 * same state. OnTriggerEnter and the public MakeFinalBlowConv are the two ways in from outside.
 */
using UnityEngine;
using System.Collections.Generic;

public class StitchesFinalFightManager : MonoBehaviour {
	/// <summary>
	/// Acts only in AwaitingFinalPlayer, and only when the player's own object enters. It freezes
	/// the player facing left, centres the camera anchor halfway between Stitches and the player,
	/// and opens dialog 11. It then deactivates FinalTrigger, which SalseroTalkingM switched on, so
	/// the same entry cannot start the scene twice.
	/// </summary>
	private void OnTriggerEnter(Collider Detektor)
	{
		switch(CurrState)
		{
		case Staters.AwaitingFinalPlayer:
			if(Detektor.gameObject == PlayerS)
			{
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				CameraAnchorObjt.transform.position = Vector3.Lerp(MrStitches.transform.position, PlayerS.transform.position, 0.5f);
				CameraMan.OtherToFollow = CameraAnchorObjt;
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
				Explorer.left = true;
				Explorer.right = false;
				MakeDialogAndState(Staters.PreFinalRetreatConv, 11);
				FinalTrigger.SetActive(false);
			}
		break;
		case Staters.AwaitingFinalBlow:
		break;
		}
	}
	/// <summary>
	/// Declaration order is not play order; for example Done sits between the puzzle-man states and
	/// PreRisersTalking, which runs mid-fight. Each handler names its successor explicitly, and
	/// values are only compared in the switch statements, so members can be reordered freely.
	/// </summary>
	public enum Staters
	{
		Starting,
		StartWaiting,
		Unfadding1,
		DroppingPlayer,
		WaitingDrop, 
		FirstTalking,
		LookingAtSack1,
		SecondTalking,
		LookingAtSack2,
		LookingAtStitches1,
		LittlePrivacy,
		LookingAtStitches2,
		ThirdTalking,
		OutsideFighting1,
		FourthTalking,
		FifthTalking,
		SixthTalking,
		CloseFighting1,
		AlexandriaFightTalking,
		AlexandriaPushing,
		AlexandriaAfterPushTalk,
		OutsideFighting2,
		CloseFighting2,
		CerezaPushing,
		AwaitingCerezaTackleDialog,
		CerezaTackleDialogging,
		OutsideFighting3,
		CloseFighting3,
		GregAttacking,
		GregTalking,
		OutsideFighting4,
		CloseFighting4,
		SalseroAttacking,
		SalseroTransitioning,
		SalseroTalking,
		AwaitingFinalPlayer,
		PreFinalRetreatConv,
		FinalRetreat,
		FinalAttackPrepping,
		FinalAttackDialogging,
		AwaitingT_Bur,
		T_BurTalking,
		FinalAttackExploding,
		StitchesSadDialog,
		AwaitingFinalBlow,
		FinalBlowConversation,
		PuzzleManPreAppearing,
		PuzzleManTalking1,
		PuzzleManAppearing,
		PuzzleManTalking2,
		PuzzleManAttacking,
		Done,
		PreRisersTalking,
		BossesRising,
		PostRisersTalking,
		TraitorsTalking,
		MinionsArrivingTalking,
		MinionsArriving,
		MaskedKidsArriving,
		MaskedKidsTalking,
		FinalBlowHolding,
		ElizabethDropping,
	}
	/// <summary>
	/// Start always resets this to Starting, whatever the Inspector holds.
	/// </summary>
	public Staters CurrState;
	public GameObject MrStitches;
	private MrStitchesSackFigthScr MrStitchesScr;
	private tk2dSprite MrSpritter;
	private tk2dSpriteAnimator MrMinator;
	public GameObject TheSack;
	public GameObject PlayerS;	
	private Explore_Movement Explorer;
	private tk2dSprite PlayerSpritter;
	private tk2dSpriteAnimator PlayerMinator;
	public string FinalBlowHoldingAnim;
	public string ElizabethDroppingAnim;
	public GameObject FinalElizabethDrop;
	public Vector3 ElizabethDropOffset;
	public GameObject Cereza;
	private FinalFightCerezaScr CerezaScr;
	private tk2dSprite CerezaSpritter;
	private tk2dSpriteAnimator CerezaMinator;
	public GameObject RiserCereza;
	public GameObject TheTims;
	public GameObject AlexandriaII;
	private StitchesFinalFightAlexandriaScr AlexandriaScr;
	private tk2dSprite AlexandriaSpritter;
	private tk2dSpriteAnimator AlexandriaMinator;
	public GameObject VonGregory;
	public FinalFightGregScr GregHeadScr;
	private tk2dSprite GregSpritter;
	private tk2dSpriteAnimator GregMinator;	
	public GameObject RiserGreg;
	public FinalFightGregScr RiserGregScr;
	public GameObject ElSalserissimo;
	private FinalFightSalseroScr SalseroScr;
	private tk2dSprite SalsaSpritter;
	private tk2dSpriteAnimator SalsaMinator;
	public GameObject RiserSalsero;
	public GameObject TBur;
	private FinalTBurScr TBurScr;
	private tk2dSprite TBurSpritter;	
	private tk2dSpriteAnimator TBurMinator;
	public GameObject PuzzleMan;
	private FinalStitchPuzzleManScr PuzzleScr;
	private tk2dSprite PuzzleSpritter;	
	private tk2dSpriteAnimator PuzzleMinator;
	public GameObject PlayerGhost;
	private StitchesGhostScr PlayerGhostScr;
	public GameObject CerezaGhost;
	private StitchesGhostScr CerezaGhostScr;
	public GameObject DialogObjt;
	private DialogScript Dialogger;
	public CameraCrowdScr RegularCrowdScr;
	public CameraCrowdScr PuzzleCrowdScr;
	public FinalKidsManagerScr KidsManager;
	/// <summary>
	/// Reusable camera target; states move it to the midpoint of two characters and point the
	/// camera at it.
	/// </summary>
	public GameObject CameraAnchorObjt;
	public GameObject FinalTrigger;
	public GameObject FinalBlock;
	public GameObject FinalAttackBall;
	private FinalAttackSphereScr FinalBallScr;
	public Texture2D WhiterFilter;
	/// <summary>
	/// One-shot flash request: set by the puzzle-man states and cleared by UberGuiM after one
	/// Repaint pass.
	/// </summary>
	private bool DrawFilter;
	/// <summary>
	/// Player animation frame saved during the final-blow dialog, so the drop animation can resume
	/// where it stood.
	/// </summary>
	private int framert;
	public Character_Follow CameraMan;
	/// <summary>
	/// PlayerPrefs keys checked in TBurTalkingM; the masked-kids branch runs only if every key
	/// holds 1.
	/// </summary>
	public string[] MinionsPrefs;
	/// <summary>
	/// Conversation sets chosen by index in MakeDialogAndState (0 to 22 are used here); a missing
	/// index throws ArgumentOutOfRangeException from the list.
	/// </summary>
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	/// <summary>
	/// Mixes tuning values with scratch state. Values[0] and Values[1] are overwritten again and
	/// again as deadline and start time. Values[15] shrinks during the flash sequence.
	/// Values[20]/[21] are overwritten to hold the saved camera distance and height.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	private Color GuiColor = Color.white;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// Stitches' x position when the retreat starts, used as the lerp origin in FinalRetreatM.
	/// </summary>
	private float StitchesPosHolder;
	/// <summary>
	/// Set once the lance has been seen active, and never cleared, so GregAttackingM can tell "not
	/// yet thrown" from "thrown and gone".
	/// </summary>
	private bool DetectedLance;
	/// <summary>
	/// Latch so MakePushEndM runs only once during AlexandriaPushing.
	/// </summary>
	private bool InvertedStitches;
	/// <summary>
	/// Marks that the Alexandria threat dialog has played, so CloseFighting1M moves to the tackle
	/// phase instead of repeating it.
	/// </summary>
	private bool FirstCombatThreatened;
	/// <summary>
	/// Caches components from the Inspector-assigned actors and points the camera at the anchor.
	/// Explorer is not set here; StartingM sets it once the player object exists.
	/// </summary>
	void Start()
	{
		GuiColor.a = 1.0f;
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		PlayerGhostScr = PlayerGhost.GetComponent<StitchesGhostScr>();
		CerezaGhostScr = CerezaGhost.GetComponent<StitchesGhostScr>();
		FillSpritterAndMinatorM(MrStitches, ref MrSpritter, ref MrMinator);		
		MrStitchesScr = MrStitches.GetComponent<MrStitchesSackFigthScr>();
		FillSpritterAndMinatorM(Cereza, ref CerezaSpritter, ref CerezaMinator);
		CerezaScr = Cereza.GetComponent<FinalFightCerezaScr>();
		FillSpritterAndMinatorM(AlexandriaII, ref AlexandriaSpritter, ref AlexandriaMinator);
		AlexandriaScr = AlexandriaII.GetComponent<StitchesFinalFightAlexandriaScr>();
		// Greg's sprite and animator come from the head script's object, not from VonGregory.
		FillSpritterAndMinatorM(GregHeadScr.gameObject, ref GregSpritter, ref GregMinator);
		SalseroScr = ElSalserissimo.GetComponent<FinalFightSalseroScr>();
		FillSpritterAndMinatorM(TBur, ref TBurSpritter, ref TBurMinator);
		TBurScr = TBur.GetComponent<FinalTBurScr>();
		FillSpritterAndMinatorM(PuzzleMan, ref PuzzleSpritter, ref PuzzleMinator);
		PuzzleScr = PuzzleMan.GetComponent<FinalStitchPuzzleManScr>();
		CameraMan.OtherToFollow = CameraAnchorObjt;
		CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		FinalBallScr = FinalAttackBall.GetComponent<FinalAttackSphereScr>();
		CurrState = Staters.Starting;
	}
	void Update()
	{
		UberM();
	}
	void OnGUI () 
	{
		UberGuiM();
	}
	/// <summary>
	/// The full-screen filter uses GuiColor. It is drawn every GUI pass during the intro fade and
	/// in Done, where FinalBlowConvM has reset alpha to 1. During the puzzle-man states it is drawn
	/// only when DrawFilter asks for a flash.
	/// </summary>
	void UberGuiM()
	{
		if(CurrState == Staters.Starting 
		|| CurrState == Staters.StartWaiting
		|| CurrState == Staters.Unfadding1
		|| CurrState == Staters.Done)
		{
			GUI.depth = 0;
			GUI.color = GuiColor;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiterFilter);
		}
		else if(CurrState == Staters.PuzzleManPreAppearing || CurrState == Staters.PuzzleManTalking1)
		{
			if(DrawFilter)
			{
				GUI.depth = 0;
				GUI.color = GuiColor;
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiterFilter);
				// OnGUI runs several times per frame (Layout, then Repaint). Clearing the flag
				// only after the Repaint event makes the flash actually reach the screen for
				// exactly one frame.
				if(Event.current.type == EventType.Repaint)
					DrawFilter = false;
			}						
		}
	}
	/// <summary>
	/// AwaitingFinalPlayer and AwaitingFinalBlow deliberately do nothing here. They are left
	/// through OnTriggerEnter and MakeFinalBlowConv. States without a case are ignored.
	/// </summary>
	void UberM()
	{
		switch(CurrState)
		{
		case Staters.Starting:
			StartingM();
		break;
		case Staters.StartWaiting:
			StartWaitingM();
		break;
		case Staters.Unfadding1:
			Unfading1M();
		break;
		case Staters.DroppingPlayer:
			PlayerDropOffM();
		break;
		case Staters.WaitingDrop:
			DropAwaiterM();
		break;
		case Staters.FirstTalking:
			FirstTalkingM();
		break;
		case Staters.LookingAtSack1:
			LookingAtSack1M();
		break;
		case Staters.SecondTalking:
			SecondTalkM();
		break;
		case Staters.LookingAtSack2:
			LookingAtSack2M();
		break;
		case Staters.ThirdTalking:
			ThirdTalkingM();
		break;
		case Staters.LookingAtStitches1:
			LookingAtStitches1M();
		break;
		case Staters.FourthTalking:
			FourthTalkM();
		break;
		case Staters.LittlePrivacy:
			LittlePrivacyM();
		break;
		case Staters.FifthTalking:
			FifthTalkM();
		break;
		case Staters.LookingAtStitches2:
			LookingAtCerezaM();
		break;
		case Staters.SixthTalking:
			SixthTalkM();
		break;
		case Staters.OutsideFighting1:			
			OutsideFighting1M();
		break;
		case Staters.CloseFighting1:
			CloseFighting1M();
		break;
		case Staters.AlexandriaFightTalking:
			AlexandriaThreateningM();
		break;
		case Staters.AlexandriaPushing:
			AlexandriaPushingM();
		break;
		case Staters.AlexandriaAfterPushTalk:
			AfterPushAlexandriaDialoggingM();
		break;
		case Staters.PreRisersTalking:
			PreRisersTalkingM();
		break;
		case Staters.BossesRising:
			BossesRisingM();
		break;
		case Staters.PostRisersTalking:
			PostRisersTalkingM();
		break;
		case Staters.MinionsArriving:
			MinionsArrivingM();
		break;
		case Staters.MinionsArrivingTalking:
			MinionsTalkingM();
		break;
		case Staters.TraitorsTalking:
			TraitorsTalkingM();
		break;
		case Staters.OutsideFighting2:
			// Both run every frame of this state. The risers are hidden as they finish their own
			// animations, and combat entry is checked as well.
			Outsiders2ControlM();
			OutsideFigthingM2();
		break;
		case Staters.CloseFighting2:
			CloseFightingM2();
		break;
		case Staters.CerezaPushing:
			CerezaPushingM();
		break;
		case Staters.AwaitingCerezaTackleDialog:
			AwaitingCerezaTackleEndM();
		break;
		case Staters.CerezaTackleDialogging:
			CerezaAfterTackleTalkingM();
		break;
		case Staters.OutsideFighting3:
			OutsideFightingM3();
		break;
		case Staters.CloseFighting3:
			CloseFightingM3();
		break;
		case Staters.GregAttacking:
			GregAttackingM();
		break;
		case Staters.GregTalking:
			GregTalkingM();
		break;
		case Staters.OutsideFighting4:
			OutsideFighting4M();
		break;
		case Staters.CloseFighting4:			
			CloseFightingM4();
		break;
		case Staters.SalseroAttacking:
			SalseroAttackingM();
		break;
		case Staters.SalseroTalking:
			SalseroTalkingM();
		break;
		case Staters.AwaitingFinalPlayer:
		break;
		case Staters.PreFinalRetreatConv:
			PreRetreatConvM();
		break;
		case Staters.FinalRetreat:
			FinalRetreatM();
		break;
		case Staters.FinalAttackPrepping:
			FinalAttackPreppingM();
		break;
		case Staters.FinalAttackDialogging:
			FinalAttackDialoggingM();
		break;
		case 	Staters.AwaitingT_Bur:
			AwaitingT_BurM();
		break;
		case Staters.T_BurTalking:
			TBurTalkingM();
		break;
		case Staters.MaskedKidsArriving:
			ChildrenArrivingM();
		break;
		case Staters.MaskedKidsTalking:
			MaskedKidsTalkingM();
		break;
		case Staters.FinalAttackExploding:
			FinalAttackExplodingM();
		break;
		case Staters.StitchesSadDialog:
			SadStitchesDialoggingM();
		break;
		case Staters.AwaitingFinalBlow:
		break;
		case Staters.FinalBlowHolding:
			FinalBlowHoldingM();
		break;
		case Staters.ElizabethDropping:
			ElizabethDroppingM();
		break;
		case Staters.FinalBlowConversation:
			FinalBlowConvM();
		break;
		case Staters.PuzzleManPreAppearing:
			PuzzleManPreAppearingM();
		break;
		case Staters.PuzzleManTalking1:
			PuzzleManTalking1M();
		break;
		case Staters.PuzzleManAppearing:
			PuzzleManAppearingM();
		break;
		case Staters.PuzzleManTalking2:
			PuzzleManTalking2M();
		break;
		case Staters.PuzzleManAttacking:
			PuzzleManAttackingM();
		break;
		case Staters.Done:
		break;
		}
	}
	/// <summary>
	/// Relies on PlayerMinator, which only MakeFinalBlowConv assigns. The dropped object is placed
	/// and shown once the animation passes frame round(Values[26]); with 4.4 that is frame 5. On
	/// the clip's last frame, dialog 15 opens.
	/// </summary>
	void ElizabethDroppingM()
	{
		if(!FinalElizabethDrop.activeInHierarchy)
		{
			if(PlayerMinator.CurrentFrame > Mathf.RoundToInt(Values[26].ParamValue))
			{
				FinalElizabethDrop.transform.position = PlayerS.transform.position + ElizabethDropOffset;
				FinalElizabethDrop.SetActive(true);
			}
		}
		else if(PlayerMinator.CurrentFrame >= PlayerMinator.CurrentClip.frames.Length-1)
		{
			MakeDialogAndState(Staters.FinalBlowConversation, 15);
		}
	}
	void ElizabethDroppingDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
	{
		MakeDialogAndState(Staters.FinalBlowConversation, 15);
	}
	void FinalBlowHoldingM()
	{
		if(Time.time > Values[0].ParamValue)
		{			
			PlayerMinator.Play(ElizabethDroppingAnim);
			CurrState = Staters.ElizabethDropping;
		}
	}
	/// <summary>
	/// Public entry to the ending; nothing in this class calls it. It is the only assignment of
	/// PlayerMinator, so the FinalBlowHolding, ElizabethDropping and FinalBlowConversation handlers
	/// depend on it running first.
	/// </summary>
	public void MakeFinalBlowConv()
	{			
		Explorer.Over_State = Explore_Movement.Player_States.Other;
		PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
		PlayerMinator.Play(FinalBlowHoldingAnim);
		CameraAnchorObjt.transform.position = Vector3.Lerp(MrStitches.transform.position, PlayerS.transform.position, 0.5f);
		CameraMan.OtherToFollow = CameraAnchorObjt;
		Explorer.left = true;
		Explorer.right = false; 
		Values[1].ParamValue = Time.time;
		// Deadline for the hold pose: now plus Values[25]; for example 3.0 at time 50 ends the
		// hold at 53.
		Values[0].ParamValue = Values[1].ParamValue + Values[25].ParamValue;
		CurrState = Staters.FinalBlowHolding;
	}
	void MaskedKidsTalkingM()
	{
		if(!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CameraAnchorObjt.transform.position = Vector3.Lerp(MrStitches.transform.position, FinalAttackBall.transform.position, 0.5f);
			CameraMan.OtherToFollow = CameraAnchorObjt;
			FinalBallScr.MakeRecedeM();
			CurrState = Staters.FinalAttackExploding;
		}
	}	
	/// <summary>
	/// Waits for the kids manager to finish its own sequence before the kids' dialog.
	/// </summary>
	void ChildrenArrivingM()
	{
		if(KidsManager.CurrState == FinalKidsManagerScr.Staters.Done)
		{
			MakeDialogAndState(Staters.MaskedKidsTalking, 22);
		}
	}
	/// <summary>
	/// When the dialog closes, it checks every key in MinionsPrefs. An unset key reads as
	/// PlayerPrefs' default 0 and fails the check. An empty array passes, so the kids arrive. On
	/// failure it goes straight to the final-attack explosion, as MaskedKidsTalkingM does after the
	/// kids.
	/// </summary>
	void TBurTalkingM()
	{
		if(!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			bool Toggler = true;
			for(int i = 0; i < MinionsPrefs.Length; i++)
			{
				if(PlayerPrefs.GetInt(MinionsPrefs[i]) != 1)
				{
					Toggler = false;
					break;
				}				
			}
			if(Toggler)
			{
				KidsManager.ActivateTheChildren();
				CurrState = Staters.MaskedKidsArriving;
			}
			else
			{
				CameraAnchorObjt.transform.position = Vector3.Lerp(MrStitches.transform.position, FinalAttackBall.transform.position, 0.5f);
				CameraMan.OtherToFollow = CameraAnchorObjt;
				FinalBallScr.MakeRecedeM();
				CurrState = Staters.FinalAttackExploding;
			}
		}
	}
	/// <summary>
	/// Hides riser Greg once it leaves StartRising and riser Cereza once it leaves FirstRise, so
	/// neither lingers after its rise.
	/// </summary>
	void Outsiders2ControlM()
	{
		if(RiserGregScr.CurrState != FinalFightGregScr.Staters.StartRising)
		{
			RiserGreg.SetActive(false);
		}
		if(RiserCereza.GetComponent<FinalFightCerezaScr>().CurrState != FinalFightCerezaScr.Staters.FirstRise)
		{
			RiserCereza.SetActive(false);
		}
	}
	/// <summary>
	/// Sends the risers into their next moves. Riser Greg's start point is shifted left by
	/// Values[24] (right times minus the value) before its script is re-enabled. Stitches then goes
	/// back to his fight stance.
	/// </summary>
	void TraitorsTalkingM()
	{
		if(!Dialogger.enabled)
		{			
			RiserCereza.GetComponent<FinalFightCerezaScr>().enabled = true;
			RiserSalsero.GetComponent<FinalBackSalseroScr>().CurrState = FinalBackSalseroScr.Staters.Descending;
			RiserGregScr.StartRisePos += Vector3.right * -Values[24].ParamValue;
			RiserGregScr.enabled = true;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.Stancing;
			CurrState = Staters.OutsideFighting2;					
		}
	}
	/// <summary>
	/// Restores the camera distance and height saved into Values[20]/[21] by
	/// AfterPushAlexandriaDialoggingM. OtherToFollow ends on Stitches because the second assignment
	/// wins.
	/// </summary>
	void MinionsTalkingM()
	{
		if(!Dialogger.enabled)
		{
			CameraMan.OtherDistance = Values[20].ParamValue;
			CameraMan.MakeHeighHolder2(Values[21].ParamValue);
			CameraMan.OtherToFollow = CameraAnchorObjt;			
			CameraMan.OtherToFollow = MrStitches;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.right = true;
			Explorer.left = false;
			MakeDialogAndState(Staters.TraitorsTalking, 20);
		}
	}
	/// <summary>
	/// Moves on only when both crowd scripts, enabled in PostRisersTalkingM, have settled to Idle.
	/// </summary>
	void MinionsArrivingM()
	{
		if(RegularCrowdScr.CurrState == CameraCrowdScr.Staters.Idle 
		&& PuzzleCrowdScr.CurrState == CameraCrowdScr.Staters.Idle)
		{
			MakeDialogAndState(Staters.MinionsArrivingTalking, 21);
		}
	}
	void PostRisersTalkingM()
	{
		if(!Dialogger.enabled)
		{
			TheTims.SetActive(true);
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.right = true;
			Explorer.left = false;
			PuzzleCrowdScr.enabled = true;
			RegularCrowdScr.enabled = true;
			CurrState = Staters.MinionsArriving;
		}
	}
	void BossesRisingM()
	{
		if(GregAndSalseroRiseControlM())
		{			
			MakeDialogAndState(Staters.PostRisersTalking, 19);		
		}
	}
	/// <summary>
	/// While the dialog is open, it keeps running the rise check so riser Greg's script can be
	/// switched off at StartAwaiting; the return value is ignored here.
	/// </summary>
	void PreRisersTalkingM()
	{
		if(Dialogger.enabled)
		{
			GregAndSalseroRiseControlM();
		}
		else
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.right = true;
			Explorer.left = false;
			TheTims.SetActive(true);
			CurrState = Staters.BossesRising;
		}
	}
	/// <summary>
	/// Disables riser Greg's script when it reaches StartAwaiting. Returns true only after that has
	/// happened and riser Salsero reports AtTop.
	/// </summary>
	bool GregAndSalseroRiseControlM()
	{		
		bool Toggler = true;
		if(RiserGregScr.CurrState == FinalFightGregScr.Staters.StartAwaiting)
		{
			RiserGregScr.enabled = false;
		}
		if(RiserGregScr.enabled || RiserSalsero.GetComponent<FinalBackSalseroScr>().CurrState != FinalBackSalseroScr.Staters.AtTop)
		{
			Toggler = false;
		}
		return Toggler;
	}
	/// <summary>
	/// Saves the camera's current distance and height into Values[20]/[21] before applying the
	/// wider Values[22]/[23]; MinionsTalkingM puts them back later.
	/// </summary>
	void AfterPushAlexandriaDialoggingM()
	{
		if(!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.right = true;
			Explorer.left = false;
			Values[20].ParamValue = CameraMan.OtherDistance;
			Values[21].ParamValue = CameraMan.HeighForOther;
			CameraMan.OtherDistance = Values[22].ParamValue;
			CameraMan.MakeHeighHolder2(Values[23].ParamValue);
			RiserCereza.SetActive(true);
			RiserGreg.SetActive(true);
			RiserSalsero.SetActive(true);
			CameraAnchorObjt.transform.position = Vector3.Lerp(RiserCereza.transform.position, PlayerS.transform.position, 0.5f);
			CameraMan.OtherToFollow = CameraAnchorObjt;
			MakeDialogAndState(Staters.PreRisersTalking, 18);
		}
	}
	/// <summary>
	/// Keeps the anchor at the player-to-puzzle-man midpoint every frame until the attack reaches
	/// the player, then ends in Done and its opaque white overlay.
	/// </summary>
	void PuzzleManAttackingM()
	{
		if(PuzzleScr.CurrState == FinalStitchPuzzleManScr.Staters.AtPlayer)
		{
			CurrState = Staters.Done;
		}
		else
		{
			CameraAnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, PuzzleMan.transform.position, 0.5f);
		}
	}
	void PuzzleManTalking2M()
	{
		if(!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			PuzzleScr.MakeAttackM();
			CurrState = Staters.PuzzleManAttacking;
		}
	}
	void PuzzleManAppearingM()
	{
		if(PuzzleScr.CurrState == FinalStitchPuzzleManScr.Staters.AngryIdling)
		{
			MakeDialogAndState(Staters.PuzzleManTalking2, 17);
		}
	}
	/// <summary>
	/// Flashes once, places the puzzle man Values[17] to the right of the player at his own y and
	/// z, and removes the dropped object before he appears.
	/// </summary>
	void PuzzleManTalking1M()
	{
		if(!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			DrawFilter = true;
			Vector3 Piven = PuzzleMan.transform.position;
			PuzzleMan.transform.position = new Vector3(PlayerS.transform.position.x + Values[17].ParamValue, Piven.y, Piven.z);
			FinalElizabethDrop.SetActive(false);
			Explorer.right = true;
			Explorer.left = false;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			PuzzleMan.SetActive(true);
			CameraAnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, PuzzleMan.transform.position, 0.5f);
			CameraMan.OtherToFollow = CameraAnchorObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			CurrState = Staters.PuzzleManAppearing;
		}
	}
	/// <summary>
	/// Values[1] is the next flash time and Values[0] the end. Each flash shortens the interval
	/// Values[15] by Values[16]. With 1.0 and 0.2, flashes fall 1.0 s after the dialog, then 0.8 s,
	/// 0.6 s, and so on. Once the interval drops to zero or below, a flash is requested every frame
	/// until the Values[0] deadline opens dialog 16. Values[15] stays reduced afterwards.
	/// </summary>
	void PuzzleManPreAppearingM()
	{
		float Ticker = Time.time;
		if(Ticker > Values[0].ParamValue)
		{
			MakeDialogAndState(Staters.PuzzleManTalking1, 16);
		}
		else if(Ticker > Values[1].ParamValue)
		{
			Values[15].ParamValue -= Values[16].ParamValue;
			DrawFilter = true;		
			Values[1].ParamValue = Ticker + Values[15].ParamValue;
		}
	}
	/// <summary>
	/// While the dialog is open, it records the player's frame each Update. Afterwards the drop
	/// animation resumes from that frame. It then starts the Values[14] deadline and the first
	/// flash after Values[15] seconds.
	/// </summary>
	void FinalBlowConvM()
	{		
		if(!Dialogger.enabled)
		{	
			Explorer.Over_State = Explore_Movement.Player_States.Other;
			PlayerMinator.PlayFromFrame(ElizabethDroppingAnim, framert);
			CameraMan.OtherToFollow = PlayerS;
			float Ticker = Time.time;
			Values[0].ParamValue = Ticker + Values[14].ParamValue;
			Values[1].ParamValue = Ticker + Values[15].ParamValue;
			GuiColor.a = 1;
			CurrState = Staters.PuzzleManPreAppearing;
		}
		else
		{
			framert = PlayerMinator.CurrentFrame;
		}
	}
	/// <summary>
	/// Puts FinalBlock at Stitches' position and waits in AwaitingFinalBlow, which has no per-frame
	/// work; MakeFinalBlowConv moves things on.
	/// </summary>
	void SadStitchesDialoggingM()
	{
		if(!Dialogger.enabled)
		{
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;	
			FinalBlock.transform.position = MrStitches.transform.position;
			FinalBlock.SetActive(true);
			CurrState = Staters.AwaitingFinalBlow;
		}
	}
	/// <summary>
	/// Once the ball is Done, a pending MadeFinalDefeat flag on Stitches is consumed and he is set
	/// to FinalDefeated. The sad dialog waits until the ball's particle object has also gone
	/// inactive.
	/// </summary>
	void FinalAttackExplodingM()
	{
		if(FinalBallScr.CurrState == FinalAttackSphereScr.Staters.Done)
		{
			if(MrStitchesScr.MadeFinalDefeat)
			{
				MrStitchesScr.MadeFinalDefeat = false;
				MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.FinalDefeated;
				MrStitchesScr.MadeFinalDefeat = false;					
			}
			if(!FinalBallScr.ParticlerObjt.activeInHierarchy)
			{
				CameraMan.OtherToFollow = MrStitches;
				MakeDialogAndState(Staters.StitchesSadDialog, 14);
			}			
		}
	}
	/// <summary>
	/// The player is held ducking left until T_Bur's x passes to the player's left. From then on,
	/// the camera follows T_Bur while it moves. When it reaches its position, the camera frames
	/// Stitches and T_Bur and dialog 13 opens.
	/// </summary>
	void AwaitingT_BurM()
	{
		if(TBur.transform.position.x < PlayerS.transform.position.x)
		{
			if(CameraMan.OtherToFollow != TBur && TBurScr.CurrState == FinalTBurScr.Staters.MovingToPos)
			{
				CameraMan.OtherToFollow = TBur;
			}
			if(TBurScr.CurrState == FinalTBurScr.Staters.AtPos)
			{
				CameraAnchorObjt.transform.position = Vector3.Lerp(MrStitches.transform.position, TBur.transform.position, 0.5f);
				CameraMan.OtherToFollow = CameraAnchorObjt;
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;			
				MakeDialogAndState(Staters.T_BurTalking, 13);
			}
		}
		else
		{
			Explorer.Over_State = Explore_Movement.Player_States.Other;
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Duck");
		}
	}
	void FinalAttackDialoggingM()
	{
		if(!Dialogger.enabled)
		{			
			Explorer.Over_State = Explore_Movement.Player_States.Other;
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Duck");
			CameraMan.OtherToFollow = PlayerS;
			TBur.SetActive(true);
			CurrState = Staters.AwaitingT_Bur;
		}
	}
	/// <summary>
	/// Re-registers the completion callback every frame so that when Anims[2] ends, Anims[3]
	/// starts. Dust, ball activation and the dialog check run only while Anims[3] plays. The camera
	/// follows the ball until it reaches MaxedOut.
	/// </summary>
	void FinalAttackPreppingM()
	{
		MrMinator.AnimationCompleted = FinalStancingDelgator;
		if(MrMinator.IsPlaying(MrStitchesScr.Anims[3].Text))
		{
			FinalAttackDustingM();
			if(!FinalAttackBall.activeInHierarchy)
			{
				FinalAttackBall.SetActive(true);
				CameraMan.OtherToFollow = FinalAttackBall;
			}
			else if(FinalBallScr.CurrState == FinalAttackSphereScr.Staters.MaxedOut)
			{
				CameraMan.OtherToFollow = MrStitches;
				MakeDialogAndState(Staters.FinalAttackDialogging, 12);
			}
		}
	}
	/// <summary>
	/// Spawns dust at most every Values[12] seconds. Values[0] still holds the retreat deadline, so
	/// the first burst comes on the first eligible frame.
	/// </summary>
	void FinalAttackDustingM()
	{
		float Ticker = Time.time;
		if(Ticker > Values[0].ParamValue)
		{
			MrStitchesScr.DustSpawningM(Explore_Movement.Dusters.Both);
			Values[0].ParamValue = Ticker + Values[12].ParamValue;
		}
	}
	void FinalStancingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		MrMinator.Play(MrStitchesScr.Anims[3].Text);
	}
	/// <summary>
	/// During animation frames 2 to 7, x moves from StitchesPosHolder toward Values[11]. Progress
	/// comes from InverseLerp of the Values[1]..Values[0] time window, clamped to 0..1. For
	/// example, start 10 and duration Values[13] of 2 put time 11 at 0.5, halfway. Dust spawns on
	/// every Update spent on frame 8.
	/// </summary>
	void FinalRetreatM()
	{
		if(MrMinator.CurrentFrame > 1 && MrMinator.CurrentFrame <= 7)
		{
			float time = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Time.time);
			MrStitches.transform.position = new Vector3(Mathf.Lerp(StitchesPosHolder, Values[11].ParamValue, time), MrStitches.transform.position.y, MrStitches.transform.position.z);
		}
		if(MrMinator.CurrentFrame == 8)
		{
			MrStitchesScr.DustSpawningM(Explore_Movement.Dusters.Both);
		}
		MrMinator.AnimationCompleted = RetreatAnimDelgator;
	}
	/// <summary>
	/// Runs when the retreat clip finishes: it starts Anims[2] and hands over to
	/// FinalAttackPrepping.
	/// </summary>
	void RetreatAnimDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		MrMinator.Play(MrStitchesScr.Anims[2].Text);
		CurrState = Staters.FinalAttackPrepping;		
	}
	/// <summary>
	/// Records the start x and start time used by FinalRetreatM, then plays Anims[11] with a
	/// Values[13]-second movement window.
	/// </summary>
	void PreRetreatConvM()
	{
		if(!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CameraMan.OtherToFollow = MrStitches;
			StitchesPosHolder = MrStitches.transform.position.x;
			Values[1].ParamValue = Time.time;
			MrStitchesScr.DustSpawningM(Explore_Movement.Dusters.Both);
			MrMinator.Play(MrStitchesScr.Anims[11].Text);
			Values[0].ParamValue = Values[1].ParamValue + Values[13].ParamValue;			
			CurrState = Staters.FinalRetreat;
		}	
	}
	/// <summary>
	/// Sets Stitches to FinalDefeated and arms FinalTrigger; OnTriggerEnter continues once the
	/// player walks in.
	/// </summary>
	void SalseroTalkingM()
	{
		if(!Dialogger.enabled)
		{
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.FinalDefeated;
			FinalTrigger.SetActive(true);
			CurrState = Staters.AwaitingFinalPlayer;
		}
	}
	/// <summary>
	/// While Stitches is being pushed, the player ducks facing right and the camera watches
	/// Stitches. After that, the player faces left. The camera follows the side Salsero while it is
	/// active, otherwise the back Salsero, and dialog 10 opens when the back one reaches AtTop.
	/// </summary>
	void SalseroAttackingM()
	{
		if(MrStitchesScr.CurrState != MrStitchesSackFigthScr.Staters.BeingPushed)
		{
			if(Explorer.Over_State != Explore_Movement.Player_States.Interacting)
			{
				Explorer.left = true;
				Explorer.right = false;
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			}
			if(SalseroScr.SideSalsero.activeInHierarchy)
			{
				CameraMan.OtherToFollow = SalseroScr.SideSalsero;
			}
			else
			{
				CameraMan.OtherToFollow = SalseroScr.BackSalsero;
				if(SalseroScr.BackSalseroScr.CurrState == FinalBackSalseroScr.Staters.AtTop)
				{
					MakeDialogAndState(Staters.SalseroTalking, 10);
				}
			}
		}
		else
		{
			Explorer.Over_State = Explore_Movement.Player_States.Other;
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Duck");
			Explorer.left = false;
			Explorer.right = true;
			CameraMan.OtherToFollow = MrStitches;			
		}
	}
	/// <summary>
	/// The first qualifying frame only switches the camera to FollowingOther; target choice starts
	/// on the next frame. MrStitchesHitM fires once per blow, guarded by the side script's Hitted
	/// flag. When Stitches becomes BeingPushed, the battle HUD is hidden and the player ducks. If
	/// the player leaves these states while Stitches is neither pushed nor attacking, control
	/// returns to OutsideFighting4.
	/// </summary>
	void CloseFightingM4()
	{		
		if(Explorer.Over_State == Explore_Movement.Player_States.Fighting 
		|| Explorer.Over_State == Explore_Movement.Player_States.Other
		|| Explorer.Over_State == Explore_Movement.Player_States.Interacting)
		{
			if(CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
			{
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;				
			}
			else
			{
				if(SalseroScr.SideSalseroScr.CurrState == FinalSideSalseroScr.Staters.BlowPrepping 
				|| SalseroScr.SideSalseroScr.CurrState == FinalSideSalseroScr.Staters.Blowing)
				{
					CameraMan.OtherToFollow = SalseroScr.SideSalsero;
				}
				else
				{
					CameraMan.OtherToFollow = MrStitches;
				}
			}
			if(SalseroScr.SideSalseroScr.CurrState == FinalSideSalseroScr.Staters.Blowing && !SalseroScr.SideSalseroScr.Hitted)
			{
				SalseroScr.SideSalseroScr.MrStitchesHitM();
			}
			if(MrStitchesScr.CurrState == MrStitchesSackFigthScr.Staters.BeingPushed)
			{
				Explorer.Over_State = Explore_Movement.Player_States.Other;
				Explorer.Battle_HUD.SetActive(false);
				PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Duck");
				Explorer.left = false;
				Explorer.right = true;
				CameraMan.OtherToFollow = MrStitches;
				CurrState = Staters.SalseroAttacking;
			}
		}		
		else if(Explorer.Over_State != Explore_Movement.Player_States.Fighting 
		&& MrStitchesScr.CurrState != MrStitchesSackFigthScr.Staters.BeingPushed
		&& MrStitchesScr.CurrState != MrStitchesSackFigthScr.Staters.Attacking
		&& MrStitchesScr.CurrState != MrStitchesSackFigthScr.Staters.Attacking)
		{
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			CurrState = Staters.OutsideFighting4;
		}
	}
	/// <summary>
	/// Activates Salsero on the first combat entry only. Later entries after leaving close fighting
	/// reuse the active object.
	/// </summary>
	void OutsideFighting4M()
	{		
		if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
		{
			if(!ElSalserissimo.activeInHierarchy)
			{
				ElSalserissimo.SetActive(true);
			}
			CurrState = Staters.CloseFighting4;			
		}
	}
	void GregTalkingM()
	{
		if(!Dialogger.enabled)
		{
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.Stancing;
			CurrState = Staters.OutsideFighting4;
		}
	}
	/// <summary>
	/// Phase one, until the lance is seen active, keeps the camera on Stitches. Phase two turns the
	/// player right if Stitches is to the right. When the lance deactivates again, the camera
	/// switches to Greg's head and dialog 9 opens.
	/// </summary>
	void GregAttackingM()
	{		
		if(!DetectedLance)
		{
			if(GregHeadScr.TheLance.activeInHierarchy)
			{
				DetectedLance = true;
			}
			if(CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
			{
				CameraMan.OtherToFollow = MrStitches;
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			}
		}
		else
		{	
			if(!Explorer.right)
			{
				if(MrStitches.transform.position.x > PlayerS.transform.position.x)
				{
					Explorer.left = false;
					Explorer.right = true;
				}

			}
			if(!GregHeadScr.TheLance.activeInHierarchy)
			{
				CameraMan.OtherToFollow = GregHeadScr.gameObject;
				MakeDialogAndState(Staters.GregTalking, 9); 					
			}
		}
	}
	/// <summary>
	/// Leaving the Fighting state at any point sends control back to OutsideFighting3, so the
	/// player can re-engage. A push on Stitches freezes the player facing left and starts Greg's
	/// attack.
	/// </summary>
	void CloseFightingM3()
	{
		if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
		{
			if(CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
			{
				CameraMan.OtherToFollow = MrStitches;
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;				
			}
			if(MrStitchesScr.CurrState == MrStitchesSackFigthScr.Staters.BeingPushed)
			{
				Explorer.Over_State = Explore_Movement.Player_States.Interacting; 
				Explorer.left = true;
				Explorer.right = false;
				CurrState = Staters.GregAttacking;
			}			
		}
		else
		{			
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			CurrState = Staters.OutsideFighting3;
		}
	}
	void OutsideFightingM3()
	{		
		if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
		{
			if(!VonGregory.activeInHierarchy)
			{
				VonGregory.SetActive(true);
			}
			CurrState = Staters.CloseFighting3;			
		}
	}
	void CerezaAfterTackleTalkingM()
	{
		if(!Dialogger.enabled)
		{
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.Stancing;
			CurrState = Staters.OutsideFighting3;
		}
	}
	void AwaitingCerezaTackleEndM()
	{
		if(CerezaScr.CurrState == FinalFightCerezaScr.Staters.BackIdling)
		{
			CameraMan.OtherToFollow = Cereza;
			MakeDialogAndState(Staters.CerezaTackleDialogging, 8);
		}
	}	
	/// <summary>
	/// Ends Stitches' push once Cereza's tackle reaches TackleRising, then waits for her to settle.
	/// </summary>
	void CerezaPushingM()
	{
		if(CerezaScr.CurrState == FinalFightCerezaScr.Staters.TackleRising)
		{
			MrStitchesScr.MakePushEndM();
			CurrState = Staters.AwaitingCerezaTackleDialog;
		}
	}
	/// <summary>
	/// While Cereza is AwaitingTurn and the player stays in combat, her rise attack is requested
	/// every frame past the Values[0] delay from OutsideFigthingM2. Leaving combat returns to
	/// OutsideFighting2, which restarts that delay. Her hit starts the push on Stitches.
	/// </summary>
	void CloseFightingM2()
	{
		if(CerezaScr.CurrState == FinalFightCerezaScr.Staters.AwaitingTurn )
		{
			if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
			{
				if(Time.time > Values[0].ParamValue)
				{
					CerezaScr.MakeAttackRiseM();
				}
			}
			else
			{
				CurrState = Staters.OutsideFighting2; 
			}
		}		
		else if(CerezaScr.Hitted)
		{
			MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.BeingPushed;
			CameraMan.OtherToFollow = MrStitches;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			CurrState = Staters.CerezaPushing;
		}
	}
	/// <summary>
	/// On combat entry, it hides the three risers and sets Values[0] to now plus Values[10]. For
	/// example, 1.5 at time 40 lets Cereza attack after 41.5.
	/// </summary>
	void OutsideFigthingM2()
	{
		if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
		{
			RiserCereza.SetActive(false);
			RiserGreg.SetActive(false);
			RiserSalsero.SetActive(false);			
			Values[1].ParamValue = Time.time;
			Values[0].ParamValue = Values[1].ParamValue + Values[10].ParamValue;
			CurrState = Staters.CloseFighting2;	
		}
	}	
	/// <summary>
	/// Both checks run on each frame. The push on Stitches ends once Alexandria's Hitted clears,
	/// and the dialog waits until she is left of Stitches and moving back.
	/// </summary>
	void AlexandriaPushingM()
	{
		if(AlexandriaII.transform.position.x < MrStitches.transform.position.x 
		&& AlexandriaScr.CurrState == StitchesFinalFightAlexandriaScr.Staters.MovingToBack)
		{
			CameraMan.OtherToFollow = AlexandriaII;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			MakeDialogAndState(Staters.AlexandriaAfterPushTalk, 7);
		}
		if(!AlexandriaScr.Hitted && !InvertedStitches)
		{
			MrStitchesScr.MakePushEndM();
			InvertedStitches = true;					
		}
	}
	/// <summary>
	/// Returns to CloseFighting1, where FirstCombatThreatened now routes to the tackle phase.
	/// </summary>
	void AlexandriaThreateningM()
	{		
		if(!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrState = Staters.CloseFighting1;
		}
	}
	/// <summary>
	/// Before the threat, it waits for Stitches' attack to reach Holding and opens dialog 6 once.
	/// After the threat, it releases Alexandria's held tackle. Once she has hit and Stitches is
	/// right of the player, the player is raised by Values[9] and made visible again, and the push
	/// begins.
	/// </summary>
	void CloseFighting1M()
	{
		if(FirstCombatThreatened)
		{
			if(AlexandriaScr.CurrState == StitchesFinalFightAlexandriaScr.Staters.Tackle1Holding)
			{
				AlexandriaScr.CurrState = StitchesFinalFightAlexandriaScr.Staters.Tackle1;
			}
			else if(AlexandriaScr.CurrState == StitchesFinalFightAlexandriaScr.Staters.Tackle1)
			{
				if(AlexandriaScr.Hitted)
				{
					if(MrStitches.transform.position.x > PlayerS.transform.position.x)
					{
						Vector3 PlayerPiven = PlayerS.transform.position;
						PlayerS.transform.position = new Vector3(
							PlayerPiven.x, 
							PlayerPiven.y + Values[9].ParamValue, 
							PlayerPiven.z);
						PlayerS.renderer.enabled = true;
						Explorer.left = false;
						Explorer.right = true;
						MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.BeingPushed;
						CurrState = Staters.AlexandriaPushing;
					}					
				}
			}
		}		
		else if(MrStitchesScr.CurrAttackState == MrStitchesSackFigthScr.AttackStaters.Holding)
		{
			FirstCombatThreatened = true;
			MakeDialogAndState(Staters.AlexandriaFightTalking, 6);
		}
	}
	/// <summary>
	/// Turns on the player's bribe option and brings in Alexandria on the first combat entry.
	/// </summary>
	void OutsideFighting1M()
	{
		if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
		{
			Explorer.CanBribe = true;
			AlexandriaII.SetActive(true);
			CurrState = Staters.CloseFighting1;
		}
	}	
	void SixthTalkM()
	{
		if(!Dialogger.enabled)
		{
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			CerezaScr.CurrState = FinalFightCerezaScr.Staters.FirstRise;
			MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.Stancing;          
			CurrState = Staters.OutsideFighting1;
		}
	}
	/// <summary>
	/// Despite the name, this handles LookingAtStitches2: a timed pause on the camera anchor before
	/// dialog 5.
	/// </summary>
	void LookingAtCerezaM()
	{
		if(Time.time >= Values[0].ParamValue)
		{
			MakeDialogAndState(Staters.SixthTalking, 5);         
		}		
	}
	void FifthTalkM()
	{
		if(!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = false;
			Explorer.right = true;
			CameraMan.OtherToFollow = CameraAnchorObjt;           
			Values[0].ParamValue = Time.time + Values[8].ParamValue;
			CurrState = Staters.LookingAtStitches2;
		}
	}
	void LittlePrivacyM()
	{
		if(Time.time >= Values[0].ParamValue)
		{
			CameraMan.OtherToFollow = MrStitches;
			MakeDialogAndState(Staters.FifthTalking, 4);         
		}
	}
	void FourthTalkM()
	{
		if(!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = true;
			Explorer.right = false;
			CameraMan.OtherToFollow = TheSack;           
			Values[0].ParamValue = Time.time + Values[7].ParamValue;
			CurrState = Staters.LittlePrivacy;
		}
	}
	void LookingAtStitches1M()
	{
		if(Time.time >= Values[0].ParamValue)
		{
			MakeDialogAndState(Staters.FourthTalking, 3);         
		}	
	}
	void ThirdTalkingM()
	{
		if(!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = true;
			Explorer.right = false;
			CameraMan.OtherToFollow = MrStitches;           
			Values[0].ParamValue = Time.time + Values[6].ParamValue;
			CurrState = Staters.LookingAtStitches1;
		}		
	}
	void LookingAtSack2M()
	{
		if(Time.time >= Values[0].ParamValue)
		{			
			MakeDialogAndState(Staters.ThirdTalking, 2);         
		}
	}
	/// <summary>
	/// Hides the sack but still aims the camera at it, holding the view there for Values[5]
	/// seconds.
	/// </summary>
	void SecondTalkM()
	{
		if(!Dialogger.enabled)
		{	
			TheSack.SetActive(false);
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = true;
			Explorer.right = false;
			CameraMan.OtherToFollow = TheSack;           
			Values[0].ParamValue = Time.time + Values[5].ParamValue;
			CurrState = Staters.LookingAtSack2;
		}
	}
	void LookingAtSack1M()
	{
		if(Time.time >= Values[0].ParamValue)
		{	
			PlayerGhost.SetActive(false);
			CerezaGhost.SetActive(false);
			CameraMan.OtherToFollow = CameraAnchorObjt;
			MakeDialogAndState(Staters.SecondTalking, 1);			
		}
	}
	/// <summary>
	/// The opening talks alternate with timed camera looks. Each handler sets Values[0] to now plus
	/// its own delay (Values[4] to Values[8]), and the next look state waits for that time.
	/// </summary>
	void FirstTalkingM()
	{
		if(!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = true;
			Explorer.right = false;
			CameraMan.OtherToFollow = TheSack;           
			Values[0].ParamValue = Time.time + Values[4].ParamValue; 
			CurrState = Staters.LookingAtSack1;
		}
	}
	/// <summary>
	/// Continues only once the player has landed and Cereza is idling; Stitches is activated here
	/// for the first dialog.
	/// </summary>
	void DropAwaiterM()
	{
		if(Explorer.GroundBelow && CerezaScr.CurrState == FinalFightCerezaScr.Staters.PreCombatIdling)
		{
			Explorer.left = false;
			Explorer.right = true;
			MrStitches.SetActive(true);
			MakeDialogAndState(Staters.FirstTalking, 0);	
		}
	}
	/// <summary>
	/// Places the dialog object at the player, loads conversation set Dialog and enables the dialog
	/// script. Every talking handler then treats Dialogger.enabled turning false as the end of that
	/// conversation.
	/// </summary>
	void MakeDialogAndState(Staters ToState, int Dialog)
	{
		DialogObjt.transform.position = PlayerS.transform.position;
		Dialogger.Dialogs = Dialogs[Dialog].Dialogs;         
		Dialogger.enabled = true;
		CurrState = ToState;
	}
	/// <summary>
	/// The ghosts carry player and Cereza left until the player ghost is within Values[19] of the
	/// anchor's x. Until then, Cereza's velocity is zeroed each frame so physics cannot pull her
	/// off the ghost. Release drops both with offset 2.
	/// </summary>
	void PlayerDropOffM()
	{
		if(PlayerGhost.transform.position.x <= CameraAnchorObjt.transform.position.x + Values[19].ParamValue)
		{
			PlayerGhostScr.PickedUp = false;
			CerezaGhostScr.PickedUp = false;
			CerezaScr.CurrState = FinalFightCerezaScr.Staters.Dropping;
			PlayerGhostScr.MakeOffset(2);
			CerezaGhostScr.MakeOffset(2);
			CurrState = Staters.WaitingDrop;
		}
		else
		{
			Cereza.rigidbody.velocity = Vector3.zero;
		}
	}
	/// <summary>
	/// Alpha drops by Values[3] per frame, so the fade depends on frame rate; 0.02 takes 50 frames.
	/// Alpha may go slightly negative before the else branch runs.
	/// </summary>
	void Unfading1M()
	{
		if(GuiColor.a > 0)
		{
			GuiColor.a -= Values[3].ParamValue;
		}
		else
		{
			Cereza.SetActive(true);
			PlayerGhost.SetActive(true);
			CerezaGhost.SetActive(true);
			CurrState = Staters.DroppingPlayer;
		}
	}
	/// <summary>
	/// Hands the player and Cereza to their ghosts once the Values[2] delay set in StartingM has
	/// passed.
	/// </summary>
	void StartWaitingM()
	{
		if(Time.time > Values[0].ParamValue)
		{
			PlayerGhostScr.TargetObjt = PlayerS;
			CerezaGhostScr.TargetObjt = Cereza;
			PlayerGhostScr.PickedUp = true;
			CerezaGhostScr.PickedUp = true;
			CurrState = Staters.Unfadding1;
		}
	}
	/// <summary>
	/// Retries the player lookup every frame until PlayerS is set. Only then does it fetch
	/// Explorer, which every later state uses.
	/// </summary>
	void StartingM()
	{
		if(PlayerS == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
		}
		else
		{
			Explorer = PlayerS.GetComponent<Explore_Movement>();
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = true;
			Explorer.right = false;
			Values[0].ParamValue = Time.time + Values[2].ParamValue;	
			CurrState = Staters.StartWaiting;
		}
	}
	/// <summary>
	/// A null object leaves both references unchanged.
	/// </summary>
	void FillSpritterAndMinatorM(GameObject Objt, ref tk2dSprite Spritt, ref tk2dSpriteAnimator Amminator)
	{
		if(Objt != null)
		{
			Spritt = Objt.GetComponent<tk2dSprite>();
			Amminator = Objt.GetComponent<tk2dSpriteAnimator>();
		}
	}
}
