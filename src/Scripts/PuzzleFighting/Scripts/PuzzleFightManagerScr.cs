using UnityEngine;

public class PuzzleFightManagerScr : MonoBehaviour
{
	public Object FinalTalkScene;
	[SerializeField, HideInInspector] private string FinalTalkSceneName;
	public TheEndsFightManagerScr SceneManager;

	public BossHealthPointsScript HeadHealthScr;

	public PrefsBuilderScript RealFightPref;

	public GameObject SceneSwitchingObjt;
	public GameObject PlatformsObjt;
	public DialogPlatsSpawnerScr PlatsSpawnerScr;
	public GameObject FinalBoomer;
	public GameObject DialogObjt;
	private DialogScript Dialogger;
	public PlayerTriPosHandler PosHandler;
	public float MaxMemory, CurrMemory, NormalRegenSpeed, GlitchRegenSpeed;
	private Vector3 BackPos0, BackPos90, BackPos180, BackPos270;
	private Vector3 HeadPosHolder, HeadPosTarget;
	public GameObject HeadObj;
	private PuzzleHeadFightScr HeadScr;
	public GameObject HatObjt;
	private PuzzleHatFightScr HatScr;
	public GameObject LeftHandObjt;
	private PuzzleHandFightScr LeftHandScr;
	public GameObject RightHandObjt;
	private PuzzleHandFightScr RightHandScr;
	private int CurrHeigh;
	public tk2dSpriteAnimator[] FrontLeftEyes;
	public tk2dSpriteAnimator[] FrontRightEyes;
	public tk2dSpriteAnimator[] SideLeftEyes;
	public tk2dSpriteAnimator[] SideRightEyes;
	public Component ScreenGlitchFab;
	public PuzzlePositions OverPos;
	private PuzzlePositions TargetPos;

	public Staters CurrState;
	private MovingStaters UberMover;
	public Texture2D WhiteFilter;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	public System.Collections.Generic.List<DialogPrefChooserScript> Dialogs = new System.Collections.Generic.List<DialogPrefChooserScript>();
	public System.Collections.Generic.List<FloatsBuilder> Values = new System.Collections.Generic.List<FloatsBuilder>();
	public System.Collections.Generic.List<FloatsBuilder> HeadHeights = new System.Collections.Generic.List<FloatsBuilder>();
	public System.Collections.Generic.List<BoolsBuilder> AttackBoolers = new System.Collections.Generic.List<BoolsBuilder>();
	public System.Collections.Generic.List<StringsBuilder> EyesAnims = new System.Collections.Generic.List<StringsBuilder>();
	private Color GuiColor = Color.white;
	private bool CanFinalMove, FirstTalk, RealFight, BuildedPoosers;

	public enum FacingDirections
	{
		FaceToCamera,
		RightSideToCamera,
		LeftSideToCamera,
		BackToCamera
	};

	public enum MovingStaters
	{
		AtPos,
		Moving
	};

	public enum PuzzlePositions
	{
		Back0,
		Back90,
		Back180,
		Back270
	};

	public enum Staters
	{
		Idle,
		Choosing,
		Attacking,
		Moving,
		Glitched,
		Vulnerable,
		AttackPrepping,
		Inactive,
		Starting,
		DeathScreaming,
		ExplodePrepping,
		Exploding,
		Fading,
		FinalTalk,
		FinalTalkPrep
	};

#if UNITY_EDITOR
	private void OnValidate ()
	{
		if (FinalTalkScene != null) FinalTalkSceneName = FinalTalkScene.name;
	}
#endif

	private void Start ()
	{
		ObjectPool.CreatePool<Component> (ScreenGlitchFab);

		Dialogger = DialogObjt.GetComponent<DialogScript> ();
		MaxMemory = SystemInfo.systemMemorySize;
		CurrMemory = MaxMemory;
		DialogObjt.transform.position = new Vector3 (0f, 0.5f, 0f);

		if (PlayerPrefs.GetInt (RealFightPref.PrefName) == RealFightPref.PrefValue)
		{
			RealFight = true;
			Values [0].ParamValue = Time.time + Values [6].ParamValue;
			CurrState = Staters.Starting;
		} else
		{
			RealFight = false;
			CurrState = Staters.Inactive;
		}

		CurrHeigh = 0;
		OverPos = PuzzlePositions.Back0;
		TargetPos = OverPos;
		HeadScr = HeadObj.GetComponent <PuzzleHeadFightScr> ();
		HatScr = HatObjt.GetComponent <PuzzleHatFightScr> ();
		LeftHandScr = LeftHandObjt.GetComponent <PuzzleHandFightScr> ();
		RightHandScr = RightHandObjt.GetComponent <PuzzleHandFightScr> ();
		GuiColor.a = 0f;
	}

	private void Update ()
	{
		UberM ();
	}

	private void OnGUI ()
	{
		if (CurrState == Staters.DeathScreaming || CurrState == Staters.ExplodePrepping || CurrState == Staters.Exploding || CurrState == Staters.Fading
			|| CurrState == Staters.FinalTalkPrep || CurrState == Staters.FinalTalk)
		{
			GUI.depth = 0;
			
			GUI.color = GuiColor;
			GUI.DrawTexture (new Rect (0f, 0f, Screen.width, Screen.height), WhiteFilter);
		}
	}

	private void UberM ()
	{
		if (Explorer == null)
		{
			if (PlayerS == null)
			{
				Trackingtong.PlayerFindingMethod2 (ref PlayerS);
			} else
			{
				Explorer = PlayerS.GetComponent <Explore_Movement> ();
			}
		} else
		{	
			TestingM ();
			PosHandlerM ();
			EyesAnimsManager ();
			
			switch (CurrState)
			{
			case Staters.Inactive:
				InactiveM ();
				MemoryReplenishingM (NormalRegenSpeed, false);
				break;
			case Staters.Starting:
				StartingM ();
				MemoryReplenishingM (NormalRegenSpeed, false);
				break;
			case Staters.Idle:
				IdleM ();
				MemoryReplenishingM (NormalRegenSpeed, false);
				break;
			case Staters.Choosing:
				MemoryReplenishingM (NormalRegenSpeed, false);
				break;
			case Staters.Attacking:
				AttackingM ();
				MemoryReplenishingM (NormalRegenSpeed, false);
				break;
			case Staters.Moving:
				MemoryReplenishingM (NormalRegenSpeed, false);
				break;
			case Staters.Glitched:
				DeathDetectM ();
				MemoryReplenishingM (GlitchRegenSpeed, true);
				break;
			case Staters.Vulnerable:
				DeathDetectM ();
				MemoryReplenishingM (GlitchRegenSpeed, true);
				break;
			case Staters.DeathScreaming:
				DeathScreamingM ();
				break;
			case Staters.FinalTalkPrep:
				FinalTalkPrepM ();
				break;
			case Staters.FinalTalk:
				FinalTalkM ();
				break;
			case Staters.ExplodePrepping:
				ExplodePreppingM ();
				break;
			case Staters.Exploding:
				ExplodingM ();
				break;
			case Staters.Fading:
				FinalFadeM ();
				break;
			}
		}
	}

	private void FinalFadeM ()
	{
		if (GuiColorMakerM (true, Values [9].ParamValue * 0.75f))
		{
			FinalBoomer.GetComponent <FinalPuzzleSphereScr> ().SlowGrowSpeed = 0f;
			Application.LoadLevel (FinalTalkScene != null ? FinalTalkScene.name : FinalTalkSceneName);
		}
	}

	private void ExplodingM ()
	{
		if (FinalBoomer.activeInHierarchy == false)
		{
			FinalBoomer.SetActive (true);
		} else
		{
			if (FinalBoomer.transform.localScale.x > FinalBoomer.GetComponent<FinalPuzzleSphereScr> ().FastBoomSize)
			{
				CurrState = Staters.Fading;
			}
		}
	}

	private void ExplodePreppingM ()
	{
		if (HeadScr.Died == true)
		{
			CurrState = Staters.Exploding;
		} else
		{
			HatScr.CurrState = PuzzleHatFightScr.Staters.Ending;
			LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Ending;
			RightHandScr.CurrState = PuzzleHandFightScr.Staters.Ending;
			HeadScr.CurrState = PuzzleHeadFightScr.Staters.Ending;
		}
	}

	private void FinalTalkM ()
	{
		if (Dialogger.enabled == false)
		{
			CurrState = Staters.ExplodePrepping;
		}
	}

	private void FinalTalkPrepM ()
	{
		if (GuiColorMakerM (false, Values [10].ParamValue))
		{
			Dialogger.enabled = true;
			
			CurrState = Staters.FinalTalk;
		}
	}

	private void DeathScreamingM ()
	{
		if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}

		HatScr.CurrState = PuzzleHatFightScr.Staters.Glitched;
		HeadScr.CurrState = PuzzleHeadFightScr.Staters.Hurting;
		LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
		RightHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;

		if (GuiColorMakerM (true, Values [9].ParamValue))
		{
			Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
			PlayerS.transform.position = new Vector3 (PosHandler.MiddleX, PlayerS.transform.position.y, PosHandler.MiddleZ);
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs [2].Dialogs;
			CurrState = Staters.FinalTalkPrep;
		}
	}

	private bool GuiColorMakerM (bool Rise, float Speed)
	{
		bool result = false;
		
		if (Rise == true)
		{
			if (GuiColor.a >= 1f)
			{
				result = true;
			} else
			{
				GuiColor.a += Speed * Time.deltaTime;
			}
		} else
		{
			if (GuiColor.a <= 0f)
			{
				result = true;
			} else
			{
				GuiColor.a -= Speed * Time.deltaTime;
			}
		}

		return result;
	}

	private void DeathDetectM ()
	{
		if (HeadHealthScr.CurrentHp <= 0 && CurrState != Staters.DeathScreaming && CurrState != Staters.ExplodePrepping && CurrState != Staters.Exploding
			&& CurrState != Staters.Fading && CurrState != Staters.FinalTalkPrep && CurrState != Staters.FinalTalk)
		{
			GuiColor.a = 0f;
			CurrState = Staters.DeathScreaming;
		}
	}

	private void InactiveM ()
	{
		if (Dialogger.enabled == false)
		{
			if (PlayerPrefs.GetInt (RealFightPref.PrefName) == RealFightPref.PrefValue)
			{
				CurrState = Staters.Glitched;
			} else
			{
				Values [0].ParamValue = Time.time + Values [6].ParamValue;
				CurrState = Staters.Starting;
			}
		} else
		{
			if (PlayerPrefs.GetInt (RealFightPref.PrefName) == RealFightPref.PrefValue)
			{
				CurrMemory = 0f;
			} else
			{
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			}
		}
	}

	private void AttackingM ()
	{
		bool ReadyToReturn = true;
		
		if (HatScr.CurrState != PuzzleHatFightScr.Staters.Idle)
		{
			ReadyToReturn = false;
		}
		if (HeadScr.CurrState != PuzzleHeadFightScr.Staters.Idle)
		{
			ReadyToReturn = false;
		}
		if (LeftHandScr.CurrState != PuzzleHandFightScr.Staters.Idle)
		{
			ReadyToReturn = false;
		}
		if (RightHandScr.CurrState != PuzzleHandFightScr.Staters.Idle)
		{
			ReadyToReturn = false;
		}
		
		if (ReadyToReturn == true)
		{
			Values [0].ParamValue = Time.time + Values [7].ParamValue;
			CurrState = Staters.Starting;
		}
	}

	private void IdleM ()
	{
		if (CurrMemory <= 0f)
		{
			MakeGlitchedM ();
		} else
		{
			CheckIfHaveToMoveM ();
			AttackChoosingM ();
		}
	}

	private void MakeGlitchedM ()
	{
		if (PlayerPrefs.GetInt (RealFightPref.PrefName) == RealFightPref.PrefValue)
		{
			HatScr.CurrState = PuzzleHatFightScr.Staters.Glitched;
			HeadScr.CurrState = PuzzleHeadFightScr.Staters.Glitched;
			LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
			RightHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
			CurrState = Staters.Glitched;
		} else
		{
			HatScr.CurrState = PuzzleHatFightScr.Staters.Glitched;
			HeadScr.CurrState = PuzzleHeadFightScr.Staters.Glitched;
			LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
			RightHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
			CurrState = Staters.Glitched;
		}
	}

	private void CheckIfHaveToMoveM ()
	{
		if (Explorer.CurrRott == Explore_Movement.PlayerRotts.Normal0 && OverPos == PuzzlePositions.Back180)
		{
			int Randomer = Random.Range (0, 3000);
			
			if (Randomer <= 1000)
			{
				OverPos = PuzzlePositions.Back0;
				TargetPos = PuzzlePositions.Back0;
				UberMover = MovingStaters.Moving;
			}
		} else if (Explorer.CurrRott == Explore_Movement.PlayerRotts.Back180 && OverPos == PuzzlePositions.Back0)
		{
			int Randomer = Random.Range (0, 3000);

			if (Randomer <= 1000)
			{
				OverPos = PuzzlePositions.Back180;
				TargetPos = PuzzlePositions.Back180;
				UberMover = MovingStaters.Moving;
			}
		}
	}

	private void StartingM ()
	{
		if (Time.time > Values [0].ParamValue)
		{
			CurrState = Staters.Idle;
		}
	}

	private void MemoryReplenishingM (float MemoryRegenSpeed, bool FromZero)
	{
		if (FromZero == false)
		{
			if (CurrMemory > 0f && CurrMemory < MaxMemory)
			{
				CurrMemory += MemoryRegenSpeed;
			} else if (CurrMemory <= 0f)
			{
				CurrMemory = 0f;
			} else if (CurrMemory >= MaxMemory)
			{
				CurrMemory = MaxMemory;
			}
		} else
		{
			if (CurrMemory < MaxMemory && CurrMemory >= 0f)
			{
				CurrMemory += MemoryRegenSpeed;
			} else if (CurrMemory < 0f)
			{
				CurrMemory = 0f;
			} else if (CurrMemory >= MaxMemory)
			{
				ObjectPool.Spawn <Component> (ScreenGlitchFab);
				CurrMemory = MaxMemory;
				CurrState = Staters.Idle;
				
				if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
				Explorer.Over_State = Explore_Movement.Player_States.Exploring;
				
				PlatsSpawnerScr.ClearPlatsM ();
			}
		}
	}

	private void TestingM ()
	{
		if (Debug.isDebugBuild == false)
		{
			return;
		}

		if (Input.GetKeyDown (KeyCode.K))
		{
			CurrMemory = 0f;
		}
			
		if (Input.GetKeyDown (KeyCode.L))
		{
			CurrState = Staters.Starting;
		}
	}

	private void AttackChoosingM ()
	{
		if (RealFight == false)
		{
			if (AttackBoolers [AttackBoolers.Count - 1].Booler == false)
			{
				ShowAttacksM ();
			} else
			{
				HatScr.CurrState = PuzzleHatFightScr.Staters.Glitched;
				HeadScr.CurrState = PuzzleHeadFightScr.Staters.Glitched;
				LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
				RightHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
				CurrState = Staters.Glitched;
				CurrState = Staters.Inactive;
				SceneManager.EndTheMockFightM ();
			}
		} else
		{
			StandardAttackChoosingM ();
		}
	}

	private void StandardAttackChoosingM ()
	{
		int ToDo = 0, AttemptNumber = 0;
		
		AttemptNumber = Trackingtong.RandomizerMethod (6, 0, 14000, 0);
		
		switch (AttemptNumber)
		{
		case 0:
			SingleAttackChooser ();
			break;
		case 1:
			DoubleAttackChooser ();
			break;
		case 2:
			DoubleAttackChooser ();
			break;
		case 3:
			TripleAttackChooser ();
			break;
		case 4:
			TripleAttackChooser ();
			break;
		case 5:
			KillerAttacksChooser ();
			break;
		}

		CurrState = Staters.Attacking;
	}
	
	private void KillerAttacksChooser ()
	{
		int AttemptNumber = Trackingtong.RandomizerMethod (16, 0, 32000, 0);
		
		switch (AttemptNumber)
		{
		case 0:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeRocketM ();
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 1:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeRocketM ();
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 2:
			LeftHandScr.MakeSingleShooterM ();
			RightHandScr.MakeRocketM ();
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 3:
			LeftHandScr.MakeSingleShooterM ();
			RightHandScr.MakeRocketM ();
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 4:
			LeftHandScr.MakeSmashingM ();
			RightHandScr.MakeRocketM ();
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 5:
			LeftHandScr.MakeSmashingM ();
			RightHandScr.MakeRocketM ();
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 6:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeSingleShooterM ();
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 7:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeSingleShooterM ();
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 8:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeSmashingM ();
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 9:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeSmashingM ();
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 10:
			LeftHandScr.MakeShootersM ();
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 11:
			LeftHandScr.MakeSmashingM ();
			RightHandScr.MakeSmashingM ();
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 12:
			LeftHandScr.MakeBeamingM ();
			RightHandScr.MakeBeamingM ();
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 13:
			LeftHandScr.MakeShootersM ();
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 14:
			LeftHandScr.MakeSmashingM ();
			RightHandScr.MakeSmashingM ();
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 15:
			LeftHandScr.MakeBeamingM ();
			RightHandScr.MakeBeamingM ();
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		}
	}
	
	private void TripleAttackChooser ()
	{
		int AttemptNumber = Trackingtong.RandomizerMethod (36, 0, 72000, 0);
		
		switch (AttemptNumber)
		{
		case 0:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeRocketM ();
			HatScr.MakeBombingM ();
			break;
		case 1:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeRocketM ();
			HatScr.MakeDiceM ();
			break;
		case 2:
			LeftHandScr.MakeSingleShooterM ();
			RightHandScr.MakeRocketM ();
			HatScr.MakeBombingM ();
			break;
		case 3:
			LeftHandScr.MakeSingleShooterM ();
			RightHandScr.MakeRocketM ();
			HatScr.MakeDiceM ();
			break;
		case 4:
			LeftHandScr.MakeSmashingM ();
			RightHandScr.MakeRocketM ();
			HatScr.MakeBombingM ();
			break;
		case 5:
			LeftHandScr.MakeSmashingM ();
			RightHandScr.MakeRocketM ();
			HatScr.MakeDiceM ();
			break;
		case 6:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeSingleShooterM ();
			HatScr.MakeBombingM ();
			break;
		case 7:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeSingleShooterM ();
			HatScr.MakeDiceM ();
			break;
		case 8:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeSmashingM ();
			HatScr.MakeBombingM ();
			break;
		case 9:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeSmashingM ();
			HatScr.MakeDiceM ();
			break;
		case 10:
			LeftHandScr.MakeShootersM ();
			HatScr.MakeBombingM ();
			break;
		case 11:
			LeftHandScr.MakeShootersM ();
			HatScr.MakeDiceM ();
			break;
		case 12:
			LeftHandScr.MakeSmashingM ();
			RightHandScr.MakeSmashingM ();
			HatScr.MakeBombingM ();
			break;
		case 13:
			LeftHandScr.MakeSmashingM ();
			RightHandScr.MakeSmashingM ();
			HatScr.MakeDiceM ();
			break;
		case 14:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeRocketM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 15:
			LeftHandScr.MakeSingleShooterM ();
			RightHandScr.MakeRocketM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 16:
			LeftHandScr.MakeSmashingM ();
			RightHandScr.MakeRocketM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 17:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeSingleShooterM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 18:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeSmashingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 19:
			LeftHandScr.MakeSmashingM ();
			RightHandScr.MakeSmashingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 20:
			LeftHandScr.MakeShootersM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 21:
			LeftHandScr.MakeRocketM ();
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 22:
			LeftHandScr.MakeRocketM ();
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 23:
			LeftHandScr.MakeSingleShooterM ();
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 24:
			LeftHandScr.MakeSingleShooterM ();
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 25:
			LeftHandScr.MakeSmashingM ();
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 26:
			LeftHandScr.MakeSmashingM ();
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 27:
			RightHandScr.MakeRocketM ();
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 28:
			RightHandScr.MakeRocketM ();
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 29:
			RightHandScr.MakeSingleShooterM ();
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 30:
			RightHandScr.MakeSingleShooterM ();
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 31:
			RightHandScr.MakeSmashingM ();
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 32:
			RightHandScr.MakeSmashingM ();
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 33:
			LeftHandScr.MakeBeamingM ();
			RightHandScr.MakeBeamingM ();
			HatScr.MakeBombingM ();
			break;
		case 34:
			LeftHandScr.MakeBeamingM ();
			RightHandScr.MakeBeamingM ();
			HatScr.MakeDiceM ();
			break;
		case 35:
			LeftHandScr.MakeBeamingM ();
			RightHandScr.MakeBeamingM ();
			HeadScr.MakeShockwavingM ();
			break;
		}
	}

	private void DoubleAttackChooser ()
	{
		int AttemptNumber = Trackingtong.RandomizerMethod (24, 0, 48000, 0);

		switch (AttemptNumber)
		{
		case 0:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeSingleShooterM ();
			break;
		case 1:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeSmashingM ();
			break;
		case 2:
			LeftHandScr.MakeSingleShooterM ();
			RightHandScr.MakeRocketM ();
			break;
		case 3:
			LeftHandScr.MakeSmashingM ();
			RightHandScr.MakeRocketM ();
			break;
		case 4:
			LeftHandScr.MakeRocketM ();
			HatScr.MakeDiceM ();
			break;
		case 5:
			LeftHandScr.MakeSingleShooterM ();
			HatScr.MakeDiceM ();
			break;
		case 6:
			LeftHandScr.MakeSmashingM ();
			HatScr.MakeDiceM ();
			break;
		case 7:
			RightHandScr.MakeRocketM ();
			HatScr.MakeDiceM ();
			break;
		case 8:
			RightHandScr.MakeSingleShooterM ();
			HatScr.MakeDiceM ();
			break;
		case 9:
			RightHandScr.MakeSmashingM ();
			HatScr.MakeDiceM ();
			break;
		case 10:
			LeftHandScr.MakeRocketM ();
			HatScr.MakeBombingM ();
			break;
		case 11:
			LeftHandScr.MakeSingleShooterM ();
			HatScr.MakeBombingM ();
			break;
		case 12:
			LeftHandScr.MakeSmashingM ();
			HatScr.MakeBombingM ();
			break;
		case 13:
			RightHandScr.MakeRocketM ();
			HatScr.MakeBombingM ();
			break;
		case 14:
			RightHandScr.MakeSingleShooterM ();
			HatScr.MakeBombingM ();
			break;
		case 15:
			RightHandScr.MakeSmashingM ();
			HatScr.MakeBombingM ();
			break;
		case 16:
			LeftHandScr.MakeRocketM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 17:
			LeftHandScr.MakeSingleShooterM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 18:
			LeftHandScr.MakeSmashingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 19:
			RightHandScr.MakeRocketM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 20:
			RightHandScr.MakeSingleShooterM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 21:
			RightHandScr.MakeSmashingM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 22:
			HatScr.MakeDiceM ();
			HeadScr.MakeShockwavingM ();
			break;
		case 23:
			HatScr.MakeBombingM ();
			HeadScr.MakeShockwavingM ();
			break;
		}
	}

	private void SingleAttackChooser ()
	{
		int AttemptNumber = Trackingtong.RandomizerMethod (7, 0, 14000, 0);

		switch (AttemptNumber)
		{
		case 0:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeRocketM ();
			break;
		case 1:
			LeftHandScr.MakeSmashingM ();
			RightHandScr.MakeSmashingM ();
			break;
		case 2:
			LeftHandScr.MakeShootersM ();
			break;
		case 3:
			HatScr.MakeDiceM ();
			break;
		case 4:
			HatScr.MakeBombingM ();
			break;
		case 5:
			LeftHandScr.MakeBeamingM ();
			RightHandScr.MakeBeamingM ();
			break;
		case 6:
			HeadScr.MakeShockwavingM ();
			break;
		}
	}

	private void ShowAttacksM ()
	{
		int AttemptNumber = 0;
		
		for (int i = 0; i < AttackBoolers.Count; i++)
		{
			if (AttackBoolers [i].Booler == false)
			{
				AttemptNumber = i;
				AttackBoolers [i].Booler = true;
				break;
			}
		}
		
		switch (AttemptNumber)
		{
		case 0:
			LeftHandScr.MakeRocketM ();
			RightHandScr.MakeRocketM ();
			break;
		case 1:
			LeftHandScr.MakeSmashingM ();
			RightHandScr.MakeSmashingM ();
			break;
		case 2:
			LeftHandScr.MakeShootersM ();
			break;
		case 3:
			HatScr.MakeDiceM ();
			break;
		case 4:
			HatScr.MakeBombingM ();
			break;
		case 5:
			LeftHandScr.MakeBeamingM ();
			RightHandScr.MakeBeamingM ();
			break;
		case 6:
			HeadScr.MakeShockwavingM ();
			break;
		}
		
		CurrState = Staters.Attacking;
	}
	
	private void EyesAnimsManager ()
	{
		if (CurrState != Staters.Attacking)
		{
			MakeEyesAnim (FrontLeftEyes, EyesAnims [0].Text);
			MakeEyesAnim (FrontRightEyes, EyesAnims [0].Text);
			MakeEyesAnim (SideLeftEyes, EyesAnims [0].Text);
			MakeEyesAnim (SideRightEyes, EyesAnims [0].Text);
		} else
		{
			HandEyesStateCheckerM (LeftHandScr, FrontLeftEyes);
			HandEyesStateCheckerM (RightHandScr, FrontRightEyes);
			HatEyesStateChecker (SideLeftEyes);
			HatEyesStateChecker (SideRightEyes);
		}
	}

	private void HandEyesStateCheckerM (PuzzleHandFightScr Hand, tk2dSpriteAnimator[] Minatores)
	{
		if (Hand.CurrState == PuzzleHandFightScr.Staters.RocketPrepping || Hand.CurrState == PuzzleHandFightScr.Staters.Rocketting)
		{
			MakeEyesAnim (Minatores, EyesAnims [1].Text);
		} else if (Hand.CurrState == PuzzleHandFightScr.Staters.SmashPrepping || Hand.CurrState == PuzzleHandFightScr.Staters.Smashing || Hand.CurrState == PuzzleHandFightScr.Staters.SmashRising)
		{
			MakeEyesAnim (Minatores, EyesAnims [2].Text);
		} else if (Hand.CurrState == PuzzleHandFightScr.Staters.ShootPrepping || Hand.CurrState == PuzzleHandFightScr.Staters.Shooting || Hand.CurrState == PuzzleHandFightScr.Staters.AfterShoot)
		{
			MakeEyesAnim (Minatores, EyesAnims [3].Text);
		} else if (Hand.CurrState == PuzzleHandFightScr.Staters.BeamPrepping || Hand.CurrState == PuzzleHandFightScr.Staters.Beaming)
		{
			MakeEyesAnim (Minatores, EyesAnims [6].Text);
		} else
		{
			HatEyesStateChecker (Minatores);
		}
	}

	private void HatEyesStateChecker (tk2dSpriteAnimator[] Aminatores)
	{
		if (HatScr.CurrState == PuzzleHatFightScr.Staters.BombTracking)
		{
			MakeEyesAnim (Aminatores, EyesAnims [5].Text);
		} else if (HatScr.CurrState == PuzzleHatFightScr.Staters.DieTracking)
		{
			MakeEyesAnim (Aminatores, EyesAnims [4].Text);
		} else
		{
			MakeEyesAnim (Aminatores, EyesAnims [0].Text);
		}
	}

	private void MakeEyesAnim (tk2dSpriteAnimator[] Amminators, string Anim)
	{
		foreach (tk2dSpriteAnimator Minatorator in Amminators)
		{
			if (Minatorator.IsPlaying (Anim) == false)
			{
				Minatorator.Play (Anim);
			}
		}
	}
	
	public void MakeFacingM (ref FacingDirections Dir, PuzzlePositions Pooser)
	{
		if (Explorer == null)
		{
			if (PlayerS == null)
			{
				Trackingtong.PlayerFindingMethod2 (ref PlayerS);
			} else
			{
				Explorer = PlayerS.GetComponent <Explore_Movement> ();
			}
		} else
		{
			switch (Pooser)
			{
			case PuzzlePositions.Back0:
				Dir = MakeIfDirM (FacingDirections.FaceToCamera, FacingDirections.LeftSideToCamera, FacingDirections.BackToCamera, FacingDirections.RightSideToCamera);
				break;
			case PuzzlePositions.Back90:
				Dir = MakeIfDirM (FacingDirections.RightSideToCamera, FacingDirections.FaceToCamera, FacingDirections.LeftSideToCamera, FacingDirections.BackToCamera);
				break;
			case PuzzlePositions.Back180:
				Dir = MakeIfDirM (FacingDirections.BackToCamera, FacingDirections.RightSideToCamera, FacingDirections.FaceToCamera, FacingDirections.LeftSideToCamera);
				break;
			case PuzzlePositions.Back270:
				Dir = MakeIfDirM (FacingDirections.LeftSideToCamera, FacingDirections.BackToCamera, FacingDirections.RightSideToCamera, FacingDirections.FaceToCamera);
				break;
			}
		}
	}

	private FacingDirections MakeIfDirM (FacingDirections If0, FacingDirections If90, FacingDirections If180, FacingDirections If270)
	{
		FacingDirections indier = FacingDirections.FaceToCamera;
		
		switch (Explorer.CurrRott)
		{
		case Explore_Movement.PlayerRotts.Normal0:
			indier = If0;
			break;
		case Explore_Movement.PlayerRotts.Left90:
			indier = If90;
			break;
		case Explore_Movement.PlayerRotts.Back180:
			indier = If180;
			break;
		case Explore_Movement.PlayerRotts.Right270:
			indier = If270;
			break;
		}

		return indier;
	}

	private void PosHandlerM ()
	{
		if (BuildedPoosers == false)
		{
			PosBuilderM ();
		} else
		{
			PosMoverDetectM ();
		}
	}

	public void MoveManM ()
	{
		if (UberMover == MovingStaters.AtPos)
		{
			int Randomiso = Trackingtong.RandomizerMethod (4, 0, 4000, 0);
			
			switch (Randomiso)
			{
			case 0:
				TargetPos = PuzzlePositions.Back0;
				HeadScr.MovingPos = new Vector3 (PosHandler.MiddleX, HeadHeights [CurrHeigh].ParamValue, PosHandler.MaxZ + 1.4f);
				break;
			case 1:
				TargetPos = PuzzlePositions.Back90;
				HeadScr.MovingPos = new Vector3 (PosHandler.MaxX + 1.4f, HeadHeights [CurrHeigh].ParamValue, PosHandler.MiddleZ);
				break;
			case 2:
				TargetPos = PuzzlePositions.Back180;
				HeadScr.MovingPos = new Vector3 (PosHandler.MiddleX, HeadHeights [CurrHeigh].ParamValue, PosHandler.MinZ - 1.4f);
				break;
			case 3:
				TargetPos = PuzzlePositions.Back270;
				HeadScr.MovingPos = new Vector3 (PosHandler.MinX - 1.4f, HeadHeights [CurrHeigh].ParamValue, PosHandler.MiddleZ);
				break;
			}
			
			if (TargetPos != OverPos)
			{
				Values [1].ParamValue = Time.time;
				Values [0].ParamValue = Values [1].ParamValue + Values [4].ParamValue;
				HeadPosTarget = HeadScr.MovingPos;
				HeadScr.MoveState = MovingStaters.Moving;
				UberMover = MovingStaters.Moving;
			}
		}
	}
	
	private void PosMoverDetectM ()
	{
		if (HeadScr.FacingDirection == FacingDirections.FaceToCamera || HeadScr.FacingDirection == FacingDirections.BackToCamera)
		{
			CurrHeigh = 0;
		} else
		{
			CurrHeigh = 1;
		}

		switch (UberMover)
		{
		case MovingStaters.AtPos:
			MakeHeadPosM ();
			break;
		case MovingStaters.Moving:
			CheckIfAllArrivedM ();
			HeadMoverM ();
			break;
		}
	}
	
	private void HeadMoverM ()
	{
		float InverseLerpResult = Mathf.InverseLerp (Values [1].ParamValue, Values [0].ParamValue, Time.time);
		
		if (InverseLerpResult >= 0.5f)
		{
			HeadScr.PooserState = TargetPos;
		}
		
		HeadScr.CurrPos = Vector3.Lerp (HeadPosHolder, HeadPosTarget, InverseLerpResult);
	}
	
	private void MakeHeadPosM ()
	{
		switch (HeadScr.FacingDirection)
		{
		case FacingDirections.FaceToCamera:
			HeadPosHolder = PosMakerM (HeadScr.PooserState, Values [2].ParamValue);
			break;
		case FacingDirections.LeftSideToCamera:
			if (LeftHandScr.CurrState == PuzzleHandFightScr.Staters.MovingToBeam || LeftHandScr.CurrState == PuzzleHandFightScr.Staters.BeamPrepping || LeftHandScr.CurrState == PuzzleHandFightScr.Staters.Beaming)
			{
				HeadPosHolder = PosMakerM (HeadScr.PooserState, Values [3].ParamValue + Values [5].ParamValue);
			} else if (LeftHandScr.CurrState == PuzzleHandFightScr.Staters.Glitched)
			{
				HeadPosHolder = PosMakerM (HeadScr.PooserState, Values [3].ParamValue - Values [8].ParamValue);
			} else
			{
				HeadPosHolder = PosMakerM (HeadScr.PooserState, Values [3].ParamValue);
			}
			break;
		case FacingDirections.RightSideToCamera:
			if (LeftHandScr.CurrState == PuzzleHandFightScr.Staters.MovingToBeam || LeftHandScr.CurrState == PuzzleHandFightScr.Staters.BeamPrepping || LeftHandScr.CurrState == PuzzleHandFightScr.Staters.Beaming)
			{
				HeadPosHolder = PosMakerM (HeadScr.PooserState, Values [3].ParamValue + Values [5].ParamValue);
			} else if (LeftHandScr.CurrState == PuzzleHandFightScr.Staters.Glitched)
			{
				HeadPosHolder = PosMakerM (HeadScr.PooserState, Values [3].ParamValue - Values [8].ParamValue);
			} else
			{
				HeadPosHolder = PosMakerM (HeadScr.PooserState, Values [3].ParamValue);
			}
			break;
		case FacingDirections.BackToCamera:
			HeadPosHolder = PosMakerM (HeadScr.PooserState, Values [2].ParamValue);
			break;
		}
		
		switch (HeadScr.CurrState)
		{
		case PuzzleHeadFightScr.Staters.Idle:
			HeadScr.CurrPos = HeadPosHolder;
			break;
		case PuzzleHeadFightScr.Staters.Glitched:
			HeadScr.CurrPos = HeadPosHolder;
			break;
		case PuzzleHeadFightScr.Staters.Hurting:
			HeadScr.CurrPos = HeadPosHolder;
			break;
		case PuzzleHeadFightScr.Staters.InCombatIdle:
			HeadScr.CurrPos = HeadPosHolder;
			break;
		case PuzzleHeadFightScr.Staters.Shockwaving:
			HeadScr.CurrPos = new Vector3 (HeadPosHolder.x, HeadScr.CurrPos.y, HeadPosHolder.z);
			break;
		case PuzzleHeadFightScr.Staters.Ending:
			HeadScr.CurrPos = HeadPosHolder;
			break;
		}
	}
	
	private Vector3 PosMakerM (PuzzlePositions Poster, float Offset)
	{
		Vector3 IndiVar;
		
		IndiVar = new Vector3 ();
		
		switch (Poster)
		{
		case PuzzlePositions.Back0:
			IndiVar = new Vector3 (BackPos0.x, HeadHeights [CurrHeigh].ParamValue, BackPos0.z + Offset);
			break;
		case PuzzlePositions.Back90:
			IndiVar = new Vector3 (BackPos90.x + Offset, HeadHeights [CurrHeigh].ParamValue, BackPos90.z);
			break;
		case PuzzlePositions.Back180:
			IndiVar = new Vector3 (BackPos180.x, HeadHeights [CurrHeigh].ParamValue, BackPos180.z - Offset);
			break;
		case PuzzlePositions.Back270:
			IndiVar = new Vector3 (BackPos270.x - Offset, HeadHeights [CurrHeigh].ParamValue, BackPos270.z);
			break;
		}

		return IndiVar;
	}
	
	private void CheckIfAllArrivedM ()
	{
		if (HeadScr.MoveState == MovingStaters.AtPos)
		{
			HeadScr.CurrPos = HeadPosTarget;
			OverPos = TargetPos;
			UberMover = MovingStaters.AtPos;
		}
	}
	
	private void PosBuilderM ()
	{
		if (PosHandler.MaxZ != 0f && BuildedPoosers == false)
		{
			BackPos0 = new Vector3 (PosHandler.MiddleX, 0f, PosHandler.MaxZ);
			BackPos90 = new Vector3 (PosHandler.MaxX, 0f, PosHandler.MiddleZ);
			BackPos180 = new Vector3 (PosHandler.MiddleX, 0f, PosHandler.MinZ);
			BackPos270 = new Vector3 (PosHandler.MinX, 0f, PosHandler.MiddleZ);
			BuildedPoosers = true;
		}
	}
	
	public void ReduceMomory (float Consumer)
	{
		CurrMemory -= Consumer;
	}
	
	public void MakeFloatVals (PuzzleFloatScr Floatsy, float MinToMake, float MaxToMake)
	{
	}
}
