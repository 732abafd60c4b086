using UnityEngine;
using System.Collections.Generic;
using System;

public class MrStitchesFightManagerScr : MonoBehaviour {
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public UnityEngine.Object LoadScene;
	[SerializeField, HideInInspector] private string LoadSceneName;
	public GameObject EntranceDoor;
	public GameObject SatStitches;
	public GameObject MrStitches;
	MrStitchesSackFigthScr MrFightScr;
	tk2dSprite MrSpritter;
	tk2dSpriteAnimator MrMinator;
	public GameObject MrShadow;
	private MrShadowManagerScr MrShadowManager;
	public GameObject DialogObjt;
	DialogScript Dialogger;
	public GameObject DialogAnchor;
	
	public GameObject Phase1DefeatCereza;
	FirstSackDefeatCerezaScr FirstCerezaScr;
	
	public Light SceneLight;
	public GameObject[] Torches;
	
	public GameObject Phase2Cereza;
	
	public GameObject TheSack;
	public GameObject PlayerGhost;
	StitchesGhostScr PlayerGhostScr;
	public GameObject CerezaGhost;
	StitchesGhostScr CerezaGhostScr;
	
	public Texture2D Filter = null;
	Color GuiColor = Color.black;
	
	GameObject PlayerS;
	Explore_Movement Explorer;
	Character_Follow CameraMan;
	
	public string[] MinionsPrefs;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public Staters CurrFightState = Staters.AwaitingPlayer;
	Vector3 PlayerPosAtLeave;
	
	public enum Staters {
		AwaitingPlayer,//أنتظار اللاعب
		//البداية
		FirstTalking,//التحدث في بداية المباراه
		StandingUpFadeIn,//وقوف مستر ستيتشز
		StandingUpFadeOut,//خفوت وقوف ستيتشز
		StandingUpFadeHold,//تثبيت الصورة
		//المرحلة الاولى
		FightingPhase1,//محازبه أول مراحل الجونى
		//المرحلة الاولى
		FirstPhaseDefeatDialog1,
		FirstPhaseDefeatCereza,
		FirstPhaseDefeatDialog2,
		FirstPhaseDefeatFade,
		FirstPhaseTransitioning,
		//المرحلة الثانية
		SecondPhaseDialogging1,
		LookingForCerezaPhase2,
		SecondPhaseDialogging2,
		SecondPhase,
		SecondPhaseCerezaWait,
		SecondPhaseCerezaDialogging,
		SecondPhaseAwaitingBlowies,
		SecondPhaseBlowiesDialogging,
		SecondPhasePickingUp,
		SecondPhaseLeaving,
		//ماقبل النداء الاخير
		LastMrShadowAppear,
		FinalFading
	}
#if UNITY_EDITOR
	void OnValidate() {
		if(LoadScene != null) LoadSceneName = LoadScene.name;
	}
#endif
	void OnTriggerEnter(Collider Detektor) {
		switch(CurrFightState) {
			case(Staters.AwaitingPlayer):
			if(Detektor.gameObject == PlayerS) {
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				Explorer.right = false;
				Explorer.left = true;
				CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
				CameraMan.OtherToFollow = DialogAnchor;
				DialogAnchor.transform.position = Vector3.Lerp(SatStitches.transform.position, PlayerS.transform.position, 0.5f);
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
				Boolean Grammer = true;
				for (Int32 IntLooper = 0; IntLooper < MinionsPrefs.Length; IntLooper++) {
					if (PlayerPrefs.GetInt(MinionsPrefs[IntLooper]) != 1) {
						Grammer = false;
						break;
					}
				}
				if (Grammer) {
					Dialogger.Dialogs = Dialogs[0].Dialogs;
				}
				else {
					Dialogger.Dialogs = Dialogs[7].Dialogs;
				}
				Dialogger.enabled = true;
				CurrFightState = Staters.FirstTalking;
			}
			break;
		}
	}
	void Start () {
		FillSpritterAndMinatorM(MrStitches, ref MrSpritter, ref MrMinator);
		MrFightScr = MrStitches.GetComponent<MrStitchesSackFigthScr>();
		MrShadowManager = MrShadow.GetComponent<MrShadowManagerScr>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		FirstCerezaScr = Phase1DefeatCereza.GetComponent<FirstSackDefeatCerezaScr>();
		GuiColor.a = 0;
		PlayerGhostScr = PlayerGhost.GetComponent<StitchesGhostScr>();
		CerezaGhostScr = CerezaGhost.GetComponent<StitchesGhostScr>();
	}
	void Update () {
		UberM();
	}
	void OnGUI() {
		UberGuiM();
	}
	void UberGuiM() {
		switch(CurrFightState) {
			case(Staters.StandingUpFadeIn):
			case(Staters.StandingUpFadeHold):
			case(Staters.StandingUpFadeOut):
			case(Staters.FirstPhaseDefeatFade):
			case(Staters.FirstPhaseTransitioning):
			case(Staters.FinalFading):
			GUI.depth = 0;
			GUI.color = GuiColor;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), Filter);
			break;
		}
	}
	void UberM() {
		if (Explorer == null) {
			if (PlayerS == null) {
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			}
			else {
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}
		else {
			switch(CurrFightState) {
				case(Staters.AwaitingPlayer):
				break;
				case(Staters.FirstTalking):
				FirstTalkM();
				break;
				case(Staters.StandingUpFadeIn):
				FirstFadeInM();
				break;
				case(Staters.StandingUpFadeHold):
				FirstFadeHoldM();
				break;
				case(Staters.StandingUpFadeOut):
				FirstFadeOutM();
				break;
				case(Staters.FightingPhase1):
				break;
				case(Staters.FirstPhaseDefeatDialog1):
				Phase1DefeatedDialog1M();
				break;
				case(Staters.FirstPhaseDefeatCereza):
				FirstCerezaWaitingM();
				break;
				case(Staters.FirstPhaseDefeatDialog2):
				Phase1DefeatedDialog2M();
				break;
				case(Staters.FirstPhaseDefeatFade):
				Phase1DefeatFadeM();
				break;
				case(Staters.FirstPhaseTransitioning):
				Phase1TransitioningM();
				break;
				case(Staters.SecondPhaseDialogging1):
				SecondPhaseDialogging1M();
				break;
				case(Staters.LookingForCerezaPhase2):
				break;
				case(Staters.SecondPhaseDialogging2):
				SecondPhaseDialogging2M();
				break;
				case(Staters.SecondPhase):
				break;
				case(Staters.SecondPhaseCerezaWait):
				break;
				case(Staters.SecondPhaseCerezaDialogging):
				FellCerezaDialoggingM();
				break;
				case(Staters.SecondPhaseAwaitingBlowies):
				AwaitingGhostersM();
				break;
				case(Staters.SecondPhaseBlowiesDialogging):
				GhostersTalkingM();
				break;
				case(Staters.SecondPhasePickingUp):
				GhosterPickingUpM();
				break;
				case(Staters.SecondPhaseLeaving):
				GhostLeavingM();
				break;
				case(Staters.LastMrShadowAppear):
				LastMrShadowM();
				break;
				case(Staters.FinalFading):
				FinalFadeM();
				break;		
			}
		}
	}
	private void FinalFadeM() {
		Trackingtong.LerpVolToZeroM(GuiColor.a);
		if (GuiColor.a < 1.0f) {
			GuiColor.a += Values[2].ParamValue;
		}
		else {
			PlayerTempprefSaver.PrefSaver();
			Application.LoadLevel(LoadScene != null ? LoadScene.name : LoadSceneName);
		}
	}

	private void LastMrShadowM() {
		if (Time.time > Values[0].ParamValue) {
			CurrFightState = Staters.FinalFading;
		}
	}

	private void GhostLeavingM() {
		if (Time.time > Values[0].ParamValue) {
			GuiColor = Color.white;
			CameraMan.OtherToFollow = MrShadowManager.ActivateTheCloserOneOnCall(PlayerPosAtLeave);
			Phase2Cereza.GetComponent<StitchesSecondPhaseCerezaScr>().ExplodeThemFokas();
			Values[0].ParamValue = Time.time + Values[8].ParamValue;
			CurrFightState = Staters.LastMrShadowAppear;
		}
	}

	private void GhosterPickingUpM() {
		if (PlayerGhostScr.CurrState == StitchesGhostScr.Staters.Done && CerezaGhostScr.CurrState == StitchesGhostScr.Staters.Done) {
			CameraMan.OtherToFollow = DialogObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			PlayerGhostScr.PickedUp = true;
			CerezaGhostScr.PickedUp = true;
			PlayerGhostScr.MakeOffset(2);
			CerezaGhostScr.MakeOffset(2);
			
			Values[0].ParamValue = Time.time + Values[7].ParamValue;
			CurrFightState = Staters.SecondPhaseLeaving;
		}
	}

	private void GhostersTalkingM() {
		if (!Dialogger.enabled) {
			PlayerPosAtLeave = PlayerS.transform.position;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			PlayerGhostScr.MakeOffset(1);
			CerezaGhostScr.MakeOffset(1);
			CurrFightState = Staters.SecondPhasePickingUp;
		}
	}

	private void AwaitingGhostersM() {
		if (PlayerGhostScr.CurrState == StitchesGhostScr.Staters.Done && CerezaGhostScr.CurrState == StitchesGhostScr.Staters.Done) {
			Dialogger.Dialogs = Dialogs[6].Dialogs;
			DialogObjt.transform.position = PlayerS.transform.position;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.enabled = true;
			CurrFightState = Staters.SecondPhaseBlowiesDialogging;
		}
	}

	private void FellCerezaDialoggingM() {
		if (!Dialogger.enabled) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Vector3 Posit = PlayerS.transform.position;
			PlayerGhost.transform.position = new Vector3(Posit.x - Values[5].ParamValue, Posit.y + Values[6].ParamValue, Posit.z);
			Posit = Phase2Cereza.transform.position;
			CerezaGhost.transform.position = new Vector3(Posit.x + Values[5].ParamValue, Posit.y + Values[6].ParamValue, Posit.z);
			PlayerGhost.SetActive(true);
			CerezaGhost.SetActive(true);
			CurrFightState = Staters.SecondPhaseAwaitingBlowies;
		}
	}
	public void MakeCerezaFellDialog() {
		Dialogger.Dialogs = Dialogs[5].Dialogs;
		DialogObjt.transform.position = PlayerS.transform.position;
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		Dialogger.enabled = true;
		CurrFightState = Staters.SecondPhaseCerezaDialogging;
	}
	public void MakeSecondPhaseCerezaWait() {
		MrShadowManager.EndTheStalkM();
		CurrFightState = Staters.SecondPhaseCerezaWait;
	}
	private void SecondPhaseDialogging2M() {
		if (!Dialogger.enabled) {
			CurrFightState = Staters.SecondPhase;
		}
	}
	public void Phase2CerezaFinderMaker() {
		if (CurrFightState == Staters.LookingForCerezaPhase2) {
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[4].Dialogs;
			Dialogger.enabled = true;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrFightState = Staters.SecondPhaseDialogging2;
		}
	}
	private void SecondPhaseDialogging1M() {
		if (!Dialogger.enabled) {
			CurrFightState = Staters.LookingForCerezaPhase2;
		}
	}
	
	private void Phase1TransitioningM() {
		Single time = Time.time;
		if (time > Values[0].ParamValue) {
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[3].Dialogs;
			Dialogger.enabled = true;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrFightState = Staters.SecondPhaseDialogging1;
		}
	}

	private void Phase1DefeatFadeM() {
		if (GuiColor.a < 1.0f) {
			GuiColor.a += Values[2].ParamValue*0.5f;
			Trackingtong.ShakeTheCamM2();
		}
		else {
			SceneLight.intensity = Values[9].ParamValue;
			for (Int32 IntLooper = 0; IntLooper < Torches.Length; IntLooper++) {
				Torches[IntLooper].SetActive(false);
			}
			Color AColor = Color.black;
			AColor.a = 1.0f;
			RenderSettings.fogColor = AColor;
			RenderSettings.ambientLight = AColor;
			Values[0].ParamValue = Time.time + Values[4].ParamValue;
			SatStitches.SetActive(false);
			EntranceDoor.SetActive(false);
			MrStitches.SetActive(false);
			MakeTheSackAppearM();
			Phase1DefeatCereza.SetActive(false);
			Phase2Cereza.SetActive(true);
			MrShadow.SetActive(true);
			CurrFightState = Staters.FirstPhaseTransitioning;
		}
	}

	private void MakeTheSackAppearM() {
		tk2dSprite Spritter = TheSack.GetComponent<tk2dSprite>();
		TheSack.transform.localScale = MrStitches.transform.localScale;
		Spritter.scale = MrSpritter.scale;
		Spritter.FlipX = MrSpritter.FlipX;
		TheSack.transform.position = MrStitches.transform.position;
		TheSack.SetActive(true);
	}

	private void Phase1DefeatedDialog2M() {
		if (!Dialogger.enabled) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			MrFightScr.CurrState = MrStitchesSackFigthScr.Staters.ThrowingUp;
			Explorer.TurnLightsM(true);
			CurrFightState = Staters.FirstPhaseDefeatFade;
		}
	}
	private void FirstCerezaWaitingM() {
		if (FirstCerezaScr.CurrState == FirstSackDefeatCerezaScr.Staters.Arrived) {
			Dialogger.Dialogs = Dialogs[2].Dialogs;
			DialogObjt.transform.position = PlayerS.transform.position;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.enabled = true;
			CurrFightState = Staters.FirstPhaseDefeatDialog2;
		}
	}
	private void Phase1DefeatedDialog1M() {
		if (!Dialogger.enabled) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Phase1DefeatCereza.SetActive(true);
			CurrFightState = Staters.FirstPhaseDefeatCereza;
		}
	}
	public void MakeFirstDefeatDialogM() {
		Dialogger.Dialogs = Dialogs[1].Dialogs;
		DialogObjt.transform.position = PlayerS.transform.position;
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		Dialogger.enabled = true;
		CurrFightState = Staters.FirstPhaseDefeatDialog1;
	}
	private void FirstFadeOutM() {
		if (GuiColor.a > 0) {
			GuiColor.a -= Values[3].ParamValue;
		}
		else {
			MrFightScr.CurrState = MrStitchesSackFigthScr.Staters.Retreating;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			CurrFightState = Staters.FightingPhase1;
		}
	}
	private void FirstFadeHoldM() {
		float Sunna = Time.time;
		if (Sunna > Values[0].ParamValue) {
			CurrFightState = Staters.StandingUpFadeOut;
		}
	}
	private void FirstFadeInM() {
		if (GuiColor.a < 1.0f) {
			GuiColor.a += Values[2].ParamValue;
		}
		else {
			Values[0].ParamValue = Time.time + Values[4].ParamValue;
			SatStitches.SetActive(false);
			EntranceDoor.SetActive(false);
			MrStitches.SetActive(true);
			DialogAnchor.transform.position = Vector3.Lerp(MrStitches.transform.position, PlayerS.transform.position, 0.5f);
			CurrFightState = Staters.StandingUpFadeHold;
		}
	}
	private void FirstTalkM() {
		if (!Dialogger.enabled) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrFightState = Staters.StandingUpFadeIn;
		}
	}
	private void FillSpritterAndMinatorM(GameObject Objt, ref tk2dSprite Spritte, ref tk2dSpriteAnimator Aminator) {
		if (Objt != null) {
			Spritte = Objt.GetComponent<tk2dSprite>();
			Aminator = Objt.GetComponent<tk2dSpriteAnimator>();
		}
	}
}
