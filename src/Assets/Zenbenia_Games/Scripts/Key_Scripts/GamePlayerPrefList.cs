/*
 * Keeps the game's saved flags as integers in PlayerPrefs under three key families: a working key
 * with the bare name, read during play; one copy per save slot, named name + "File" + slot number;
 * and one checkpoint copy, named "Checkpoint" + name. Start fills four lists of name and
 * default-value pairs. Every other method walks those same lists to copy values from one family to
 * another, so a flag left out of the lists is never reset, saved or loaded. New game writes
 * defaults into the working keys, save copies working to slot, load copies slot to working and
 * changes scene, and the checkpoint pair copies working to checkpoint and back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Start must run before any save or load call, because the lists stay empty until then and every
/// copy loop would move nothing. Character can be assigned in the inspector, or Update fills it
/// while InGame is true. LoadGameStart needs Character set, since it reads the sprite animator and
/// MainMenuCharacterScript from it.
/// </summary>
public class GamePlayerPrefList : MonoBehaviour {
	
	/// <summary>
	/// Named flags with their new-game values. Each name is the working key and also the stem of
	/// the slot key and the checkpoint key. SettingPrefForNewGame and CheckpointLoadFunction write
	/// some of these keys again by name after their loops, so for those keys the later write is the
	/// one that lasts.
	/// </summary>
	public List<PrefsBuilderScript> PrefList = new List<PrefsBuilderScript>();
	/// <summary>
	/// One entry per enemy index, "WorldEnemy0" to "WorldEnemy499", each with a new-game value of
	/// 1; built in Start from NumberOfEnemies.
	/// </summary>
	public List<PrefsBuilderScript> EnemiesList = new List<PrefsBuilderScript>();
	/// <summary>
	/// Runs parallel to EnemiesList with the suffix "Bribed", so index 7 gives "WorldEnemy7Bribed";
	/// each starts at 0.
	/// </summary>
	public List<PrefsBuilderScript> EnemiesBribeList = new List<PrefsBuilderScript>();
	/// <summary>
	/// Coin flags "WorldPickUpCoin0" to "WorldPickUpCoin999", each with a new-game value of 1.
	/// </summary>
	public List<PrefsBuilderScript> CoinsList = new List<PrefsBuilderScript>();
	
	/// <summary>
	/// Raising this adds keys that older slot data lacks. PlayerPrefs.GetInt returns 0 for a
	/// missing key, so loading such a slot would set those new enemy flags to 0 instead of their
	/// default of 1.
	/// </summary>
	private int NumberOfEnemies = 500;
	/// <summary>
	/// Together with the 500 enemy and 500 bribe entries, each full copy pass touches 2000 keys
	/// besides the PrefList entries.
	/// </summary>
	private int NumberOfCoins = 1000;
	/// <summary>
	/// Slot number used to build slot keys. Update overwrites it from "CurrentFilePref" every
	/// frame, and most save and load methods do the same on entry, so a value set from outside only
	/// lasts until the next of those reads.
	/// </summary>
	public int CurrentFile;
	/// <summary>
	/// While true, Update looks up the player object by name each frame until Character is set.
	/// </summary>
	public bool InGame;
	public GameObject Character;
	/// <summary>
	/// Set to true by SettingPrefForNewGame and LoadGameFunction, and set back to false by
	/// LoadGameStart just before the scene loads.
	/// </summary>
	private bool Moving;
	
	/// <summary>
	/// Waits two seconds of scaled time after the new-game prefs are written, then sets
	/// DisplayVillainOnMainMenu to 1 and loads the prologue. The flag is set only after the wait,
	/// so anything that reads it during those two seconds still sees the old value.
	/// </summary>
	private IEnumerator NewGameStart() {
		yield return new WaitForSeconds(2f);
		PlayerPrefs.SetInt("DisplayVillainOnMainMenu",1);
		Application.LoadLevel("Prologue Scene");
	}
	
	/// <summary>
	/// Plays a run clip on Character chosen by DisplayVillainOnMainMenu: 0 plays the HeroRun clip
	/// of MainMenuCharacterScript, 1 plays PlayerRun, and any other value plays nothing. After two
	/// seconds it loads the scene name stored for the slot. CurrentFile is read when that line
	/// runs, not when the coroutine began.
	/// </summary>
	public IEnumerator LoadGameStart() {
		if (PlayerPrefs.GetInt("DisplayVillainOnMainMenu") == 0) {
			Character.GetComponent<tk2dSpriteAnimator>().Play(Character.GetComponent<MainMenuCharacterScript>().HeroRun);
		}
		if (PlayerPrefs.GetInt("DisplayVillainOnMainMenu") == 1) {
			Character.GetComponent<tk2dSpriteAnimator>().Play(Character.GetComponent<MainMenuCharacterScript>().PlayerRun);
		}
		yield return new WaitForSeconds(2f);
		
		Moving = false;
		// The slot key is built at this moment, so in slot 2 this reads "File2SaveScene".
		Application.LoadLevel(PlayerPrefs.GetString("File" + CurrentFile + "SaveScene"));
	}
	
	// Use this for initialization
	void Start () {
		//import list
		
		//ADD ATTACK ABILITIES
		PrefList.Add(new PrefsBuilderScript("CanUseSword",0)); //Sword Attack NONE
		// Start only appends, so each list holds exactly these entries. The second argument is the
		// value SettingPrefForNewGame writes to the working key and FileDeleteFunction writes to
		// the slot key.
		PrefList.Add(new PrefsBuilderScript("CanUseJump",0)); //Jump (also allows to jump)
		PrefList.Add(new PrefsBuilderScript("CanUseDuck",0)); //Duck (actually NONE)
 		PrefList.Add(new PrefsBuilderScript("CanUseTalk",0)); //Talk
		PrefList.Add(new PrefsBuilderScript("CanUsePotion",0)); //Throw Potion
		PrefList.Add(new PrefsBuilderScript("CanUseBribe",0)); //Throw Bribe NONE
		PrefList.Add(new PrefsBuilderScript("CanUseSling",0)); //Pull Sling NONE
		PrefList.Add(new PrefsBuilderScript("CanUseShield",0)); //Raise Shield NONE
		PrefList.Add(new PrefsBuilderScript("CanUseHammer",0)); //Forging Hammer
		PrefList.Add(new PrefsBuilderScript("CanUseBurst",0)); //Break The Ice

		//PLAYER ATTRIBUTES
		PrefList.Add(new PrefsBuilderScript("TempPlayerPower",3));
		// Temp* entries are the working player stats. CheckpointLoadFunction writes each of them
		// again from its Check* counterpart after its loop, so TempMaxStamina ends up with the
		// value of CheckMaxStamina.
		PrefList.Add(new PrefsBuilderScript("TempMaxStamina",7));
		PrefList.Add(new PrefsBuilderScript("TempTotalExp",0));
		PrefList.Add(new PrefsBuilderScript("TempLevelExp",0));
		PrefList.Add(new PrefsBuilderScript("TempRequiredExp",100));
		PrefList.Add(new PrefsBuilderScript("TempPlayerLevel",1));
		PrefList.Add(new PrefsBuilderScript("TempMaxHealth",40));
		// GameSaveFunction replaces the slot copy of this key with the live player health after
		// its list loop. The working value therefore reaches the slot only when no Player-tagged
		// object is found, or through the other save methods.
		PrefList.Add(new PrefsBuilderScript("TempCurrHealth",40));
		PrefList.Add(new PrefsBuilderScript("TempPlayerStatus",0))	;
		PrefList.Add(new PrefsBuilderScript("TempMaxPotions",3));
		PrefList.Add(new PrefsBuilderScript("TempMaxRunners",2));
		// The new-game loop writes 0 here and SettingPrefForNewGame then writes 5, so a new game
		// starts with 5. GameSaveFunction likewise overwrites the slot copy with the value from
		// the purse component.
		PrefList.Add(new PrefsBuilderScript("TempPlayerMoney",0));
		PrefList.Add(new PrefsBuilderScript("CanUseMrHandy",0))	;
		PrefList.Add(new PrefsBuilderScript("ActiveMrHandy",0));
		PrefList.Add(new PrefsBuilderScript("MrHandyLife",0));
		// The new-game loop writes 0 here, and the value is then replaced by 3 together with three
		// starting slot IDs. The load methods write this key again from the slot's stored
		// inventory count.
		PrefList.Add(new PrefsBuilderScript("TempInventorySlots",0));
		PrefList.Add(new PrefsBuilderScript("UnbrokenShield",1))	;
		PrefList.Add(new PrefsBuilderScript("TempShieldDurability",60))	;
		PrefList.Add(new PrefsBuilderScript("CanUseShield1",1))	;
		PrefList.Add(new PrefsBuilderScript("CanUseShield2",0))	;
		PrefList.Add(new PrefsBuilderScript("CanUseShield3",0));
		PrefList.Add(new PrefsBuilderScript("CanUseShield4",0));
		PrefList.Add(new PrefsBuilderScript("PlayerDrunkness",0));
		
		//CHECKPOINT MEMORY
		PrefList.Add(new PrefsBuilderScript("CheckPlayerPower",3));
		// Check* keys hold checkpoint-time stats, and their new-game values differ from the Temp*
		// ones, for example CheckMaxHealth 100 against TempMaxHealth 40. If CheckpointLoadFunction
		// runs while these still hold their new-game values, TempMaxHealth becomes 100.
		PrefList.Add(new PrefsBuilderScript("CheckMaxStamina",10));
		PrefList.Add(new PrefsBuilderScript("CheckTotalExp",0));
		PrefList.Add(new PrefsBuilderScript("CheckLevelExp",0));
		PrefList.Add(new PrefsBuilderScript("CheckRequiredExp",80));
		PrefList.Add(new PrefsBuilderScript("CheckPlayerLevel",1));
		PrefList.Add(new PrefsBuilderScript("CheckMaxHealth",100));
		PrefList.Add(new PrefsBuilderScript("CheckCurrHealth",100));
		PrefList.Add(new PrefsBuilderScript("CheckPlayerStatus",0));
		PrefList.Add(new PrefsBuilderScript("CheckMaxPotions",4));
		PrefList.Add(new PrefsBuilderScript("CheckMaxRunners",2));
		PrefList.Add(new PrefsBuilderScript("CheckPlayerMoney",0));
		PrefList.Add(new PrefsBuilderScript("CheckCanUseMrHandy",0));
		PrefList.Add(new PrefsBuilderScript("CheckActiveMrHandy",0));
		PrefList.Add(new PrefsBuilderScript("CheckMrHandyLife",0));
		// CheckpointLoadFunction uses this count to copy CheckInventorySlot0 through
		// CheckInventorySlot(n-1) into the working inventory slots. At 0, no slot is copied.
		PrefList.Add(new PrefsBuilderScript("CheckInventorySlots",0))	;
		PrefList.Add(new PrefsBuilderScript("CheckUnbrokenShield",1))	;
		PrefList.Add(new PrefsBuilderScript("CheckShieldDurability",32));
		PrefList.Add(new PrefsBuilderScript("CheckCanUseShield1",1));
		PrefList.Add(new PrefsBuilderScript("CheckCanUseShield2",0));
		PrefList.Add(new PrefsBuilderScript("CheckCanUseShield3",0));
		PrefList.Add(new PrefsBuilderScript("CheckCanUseShield4",0));
		PrefList.Add(new PrefsBuilderScript("CheckPlayerDrunkness",0));
		// GameSaveFunction and GameSaveFunctionNoPlayer copy this and ActiveCheckPhone into the
		// slot in their list loop, then set the working keys to 0. The slot therefore keeps the
		// values from before the save.
		PrefList.Add(new PrefsBuilderScript("ActiveCheckpoint",0));
		PrefList.Add(new PrefsBuilderScript("ActiveCheckPhone",0));
		PrefList.Add(new PrefsBuilderScript("TakenByGhost",0));
		
		
		//STORY MEMORY
		PrefList.Add(new PrefsBuilderScript("SpeechHolding",0));
		PrefList.Add(new PrefsBuilderScript("IceStoneStitches",0));
		PrefList.Add(new PrefsBuilderScript("LavaStoneStitches",0));
		PrefList.Add(new PrefsBuilderScript("CastleNightTimeOn",0));
		PrefList.Add(new PrefsBuilderScript("FinalPreparations",0));
		PrefList.Add(new PrefsBuilderScript("RecruitedAlexandriaII",0));
		PrefList.Add(new PrefsBuilderScript("RecruitedGregory",0));
		PrefList.Add(new PrefsBuilderScript("RetainedCastleElevator",0));
		PrefList.Add(new PrefsBuilderScript("BlockedHeroesRoad",1));
		PrefList.Add(new PrefsBuilderScript("ThronePortalInUse",0));
		PrefList.Add(new PrefsBuilderScript("ThroneFirstSpeechDialog",0));
		PrefList.Add(new PrefsBuilderScript("ThroneSecondSpeechDialog1",0));
		PrefList.Add(new PrefsBuilderScript("ThroneSecondSpeechDialog2",0));
		PrefList.Add(new PrefsBuilderScript("FinalStitchesPrivateDialog",1));
		PrefList.Add(new PrefsBuilderScript("ElizabethActive",1));
		PrefList.Add(new PrefsBuilderScript("PickupElizabeth",1));
		PrefList.Add(new PrefsBuilderScript("EmployeeCardActive",1));
		PrefList.Add(new PrefsBuilderScript("PickupEmployeeCard",1));
		PrefList.Add(new PrefsBuilderScript("PlayerLifeSavings",1));
		
		PrefList.Add(new PrefsBuilderScript("NightTimeCutSceneOn",0));	
		PrefList.Add(new PrefsBuilderScript("FactoryLeavingDialog",1));		
		PrefList.Add(new PrefsBuilderScript("HeroesRoadUnlockingDialog",1));		
		PrefList.Add(new PrefsBuilderScript("StoreTutDialog",1));		
		PrefList.Add(new PrefsBuilderScript("FirstSpeechPreDialog",0));		
		PrefList.Add(new PrefsBuilderScript("PostQueenSpeechActive",0));		
		PrefList.Add(new PrefsBuilderScript("SecondSpeechPreDialog",0));
		PrefList.Add(new PrefsBuilderScript("PostGregSpeechActive",0));
		PrefList.Add(new PrefsBuilderScript("GrayKidRound2",0));
		PrefList.Add(new PrefsBuilderScript("TheaterFallenDialog",1));
		PrefList.Add(new PrefsBuilderScript("FactoryEntranceOpened",0));
		PrefList.Add(new PrefsBuilderScript("FactoryEntranceCutscene",1));
		
		//LEVEL PROGRESSION
		PrefList.Add(new PrefsBuilderScript("OtherRoomsRoom1Chest",1)); //BE CAREFUL!! THIS IS STILL USED!!!!!!

		//World 1 Progression
		PrefList.Add(new PrefsBuilderScript("ForestSceneCaveDialog1",1));
		PrefList.Add(new PrefsBuilderScript("ForestSceneCaveDialog2",1));
		PrefList.Add(new PrefsBuilderScript("ForestSceneCaveDialog3",1));
		PrefList.Add(new PrefsBuilderScript("ForestSceneCaveDialog4",1));
		PrefList.Add(new PrefsBuilderScript("ForestCaveSceneCheckpoint",1));
		
		PrefList.Add(new PrefsBuilderScript("CombatTutorial1",1));
		PrefList.Add(new PrefsBuilderScript("CombatTutorial2",1));

		PrefList.Add(new PrefsBuilderScript("ForestScene1Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene1Chest1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene1Chest2",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene1Chest3",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene1Chest4",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene1GoldChest1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene1Gate",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene1Checkpoint",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene1SuperAminowana",1));

		PrefList.Add(new PrefsBuilderScript("ForestScene2Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene2Chest1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene2Chest2",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene2Chest3",1));

		PrefList.Add(new PrefsBuilderScript("ForestScene3Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene3Chest1",1));
		PrefList.Add(new PrefsBuilderScript("ForestTreeDungeonDoor",1));
		PrefList.Add(new PrefsBuilderScript("FloodedForestTree",0));
		PrefList.Add(new PrefsBuilderScript("TimInTheTree",0));
		
		PrefList.Add(new PrefsBuilderScript("ForestScene4SlingGate",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene4ShieldGate",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene4Gate1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene4Gate2",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene4Dialog0",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene4Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene4Dialog2",0));
		
		PrefList.Add(new PrefsBuilderScript("ForestScene4AntSpawner",0));
		PrefList.Add(new PrefsBuilderScript("ForestScene4AntRover",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene4DialogX",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene4BGate1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene4BGate2",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene4BDialog1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene4bChest1",1));
		
		PrefList.Add(new PrefsBuilderScript("SlingSceneChest1",1));
		PrefList.Add(new PrefsBuilderScript("SlingIntroCutScene",1));
		PrefList.Add(new PrefsBuilderScript("CombatTutorial3",1));
		
		PrefList.Add(new PrefsBuilderScript("ShieldSceneRaceGate",0));
		PrefList.Add(new PrefsBuilderScript("ShieldIntroCutScene",1));
		PrefList.Add(new PrefsBuilderScript("ShieldGangCutScene",1));
		PrefList.Add(new PrefsBuilderScript("CombatTutorial4",1));
		PrefList.Add(new PrefsBuilderScript("CombatTutorial5",1));
		PrefList.Add(new PrefsBuilderScript("SneakyStitches1",1));
		
		PrefList.Add(new PrefsBuilderScript("TreeScene5Switches1",0));
		PrefList.Add(new PrefsBuilderScript("TreeScene5Switches2",0));
		PrefList.Add(new PrefsBuilderScript("ForestScene5Chest1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene5Chest2",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene5GoldChest1",1));
		
		PrefList.Add(new PrefsBuilderScript("ForestScene6Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene6GoldChest1",1));
		PrefList.Add(new PrefsBuilderScript("SaltyBouncerDialog1",1));
		PrefList.Add(new PrefsBuilderScript("SaltyBouncerDialog2",1));
		
		PrefList.Add(new PrefsBuilderScript("ForestBonusSceneChest1",1));
		PrefList.Add(new PrefsBuilderScript("ForestBonusSceneChest2",1));
		PrefList.Add(new PrefsBuilderScript("CombatTutorial6",1));
		
		PrefList.Add(new PrefsBuilderScript("ForestScene8Chest1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene8Puzzle",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene8PuzzleUsed",0));
		PrefList.Add(new PrefsBuilderScript("ForestScene8Gate",1));
		
		PrefList.Add(new PrefsBuilderScript("ForestScene9Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene9GoldChest",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene9PuzzleMan",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene9TimsCutscene",1));

		PrefList.Add(new PrefsBuilderScript("QuizzScene1Dialog1",1));
		
		PrefList.Add(new PrefsBuilderScript("MothQueenFirstEncounter",1));
		PrefList.Add(new PrefsBuilderScript("DefeatedMothQueen",0));
		PrefList.Add(new PrefsBuilderScript("MothQueenAfterDialog",1));
		PrefList.Add(new PrefsBuilderScript("MothQueenPreTimTalked",0));
		PrefList.Add(new PrefsBuilderScript("MothQueenTimArrived",0));
		PrefList.Add(new PrefsBuilderScript("MothQueenFinalCutscene",1));
		PrefList.Add(new PrefsBuilderScript("TreePortalDialog",1));
		PrefList.Add(new PrefsBuilderScript("TreePortraitDialog1",1));
		
		//World 2 Progression
		PrefList.Add(new PrefsBuilderScript("MansionFrontScene2Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("MansionFrontScene2Dialog2",1));
		PrefList.Add(new PrefsBuilderScript("MansionFrontScene2Dialog3",1));
		PrefList.Add(new PrefsBuilderScript("FrontScene3GoldChest",1));
		PrefList.Add(new PrefsBuilderScript("FrontScene3SuperZompo",1));
		PrefList.Add(new PrefsBuilderScript("FirstTestLamp",1));
		PrefList.Add(new PrefsBuilderScript("StartedIceSkating",0));
		PrefList.Add(new PrefsBuilderScript("ClearedIceSkating",0));
		PrefList.Add(new PrefsBuilderScript("ClearedIceSong1",0));
		PrefList.Add(new PrefsBuilderScript("ClearedIceSong2",0));
		PrefList.Add(new PrefsBuilderScript("ClearedIceSong3",0));
		PrefList.Add(new PrefsBuilderScript("LostIceSkating",0));
		PrefList.Add(new PrefsBuilderScript("SuperPartyGhost",1));
		PrefList.Add(new PrefsBuilderScript("CombatTutorial7",1));
		
		PrefList.Add(new PrefsBuilderScript("EntranceHallwayCandle1",0));
		PrefList.Add(new PrefsBuilderScript("EntranceHallwayCandle2",0));
		PrefList.Add(new PrefsBuilderScript("EntranceHallwayCandle3",0));
		PrefList.Add(new PrefsBuilderScript("EntranceHallwayCandle4",0));
		PrefList.Add(new PrefsBuilderScript("EntranceHallwayCandle5",0));
		PrefList.Add(new PrefsBuilderScript("EntranceHallwayCandle6",0));
		PrefList.Add(new PrefsBuilderScript("EntranceHallwayCandle7",0));
		
		PrefList.Add(new PrefsBuilderScript("MansionMainHallDialog1",1));
		PrefList.Add(new PrefsBuilderScript("LockedMansionDoorsMaze",1));
		PrefList.Add(new PrefsBuilderScript("MansionPostTBurDialog",1));
		PrefList.Add(new PrefsBuilderScript("MrHandyDialog1",1));
		PrefList.Add(new PrefsBuilderScript("MrHandyDialog2",1));
		PrefList.Add(new PrefsBuilderScript("MrHandyChase",1));
		
		PrefList.Add(new PrefsBuilderScript("GhostLamp1",1));
		PrefList.Add(new PrefsBuilderScript("GhostLamp2",0));
		PrefList.Add(new PrefsBuilderScript("MansionBrokenWindow",0));
		PrefList.Add(new PrefsBuilderScript("ChaseHandyLightOut",0));
		PrefList.Add(new PrefsBuilderScript("HallwayDarknessDialog",1));
		PrefList.Add(new PrefsBuilderScript("NoHandyDarknessDialog",1));
		
		PrefList.Add(new PrefsBuilderScript("GhostLamp3",0));
		PrefList.Add(new PrefsBuilderScript("GhostLamp4",0));
		PrefList.Add(new PrefsBuilderScript("GhostLamp5",0));
		PrefList.Add(new PrefsBuilderScript("GhostLamp6",0));
		PrefList.Add(new PrefsBuilderScript("GhostLamp7",0));
		PrefList.Add(new PrefsBuilderScript("GhostLamp8",0));
		PrefList.Add(new PrefsBuilderScript("GhostLamp9",0));
		PrefList.Add(new PrefsBuilderScript("GhostLamp10",0));
		PrefList.Add(new PrefsBuilderScript("GhostLamp11",0));
		PrefList.Add(new PrefsBuilderScript("GhostLamp12",1));
		PrefList.Add(new PrefsBuilderScript("GhostLamp13",0));
		PrefList.Add(new PrefsBuilderScript("GhostLamp14",1));
		PrefList.Add(new PrefsBuilderScript("TheOneRingActive",1));
		PrefList.Add(new PrefsBuilderScript("PickupTheOneRing",1));
		PrefList.Add(new PrefsBuilderScript("MansionUpperBedroomsDialog1",1));
		PrefList.Add(new PrefsBuilderScript("OnceBlowieActivation",0));
		PrefList.Add(new PrefsBuilderScript("ActivatedQuestBlowie1",0));
		PrefList.Add(new PrefsBuilderScript("ActivatedQuestBlowie2",0));
		PrefList.Add(new PrefsBuilderScript("ActivatedQuestBlowie3",0));
		PrefList.Add(new PrefsBuilderScript("ActivatedQuestBlowie4",0));
		PrefList.Add(new PrefsBuilderScript("ActivatedQuestBlowie5",0));
		PrefList.Add(new PrefsBuilderScript("UpperBedroomsMainBlowieDialog1",1));
		PrefList.Add(new PrefsBuilderScript("UpperBedroomsMainBlowieDialog2",0));
		PrefList.Add(new PrefsBuilderScript("ActivatedTables",0));
		
		PrefList.Add(new PrefsBuilderScript("BallroomGoldenChest",1));
		PrefList.Add(new PrefsBuilderScript("RowOfPartyGhost",1));
		PrefList.Add(new PrefsBuilderScript("UpperHallwayGoldenChest",1));
		PrefList.Add(new PrefsBuilderScript("SideOutsideSpider1",1));
		PrefList.Add(new PrefsBuilderScript("SideOutsideSpider2",1));
		PrefList.Add(new PrefsBuilderScript("SideOutsideBatty",1));
		PrefList.Add(new PrefsBuilderScript("SideOutsideGhost",1));
		PrefList.Add(new PrefsBuilderScript("SideOutsideGoldenChest",1));
		PrefList.Add(new PrefsBuilderScript("StoryDrinksBlowie",1));
		PrefList.Add(new PrefsBuilderScript("StoryDrinksBlowieBooze",0));
		PrefList.Add(new PrefsBuilderScript("OpenBar",0));
		PrefList.Add(new PrefsBuilderScript("StoryDrinksBlowieWasted",0));
		PrefList.Add(new PrefsBuilderScript("GregRoomSpidersDialog",1));
		PrefList.Add(new PrefsBuilderScript("TopClearedBlizzardDialog",0));
		PrefList.Add(new PrefsBuilderScript("HelmetOfFateActive",1));
		PrefList.Add(new PrefsBuilderScript("PickupHelmetOfFate",1));
		PrefList.Add(new PrefsBuilderScript("SolvedPuzzleMan2",0));
		PrefList.Add(new PrefsBuilderScript("MansionTowerPuzzleMan",1));
		PrefList.Add(new PrefsBuilderScript("MansionTowerDialog1",1));
		PrefList.Add(new PrefsBuilderScript("GregoryFinalCutscene",1));
		PrefList.Add(new PrefsBuilderScript("AmuletOfSoulsActive",1));
		PrefList.Add(new PrefsBuilderScript("PickupAmuletOfSouls",1));
		PrefList.Add(new PrefsBuilderScript("CompletedPortrait",0));
		PrefList.Add(new PrefsBuilderScript("OfferedOneMemento",0));
		PrefList.Add(new PrefsBuilderScript("PortraitHelmet",0));
		PrefList.Add(new PrefsBuilderScript("PortraitAmulet",0));
		PrefList.Add(new PrefsBuilderScript("PortraitRing",0));
		PrefList.Add(new PrefsBuilderScript("PortraitHilt",0));
		PrefList.Add(new PrefsBuilderScript("FirstTestLamp",1));
		PrefList.Add(new PrefsBuilderScript("SirGregoryDefeated",0));
		PrefList.Add(new PrefsBuilderScript("ElizabethSnowHallwayWarning",1));
		
		PrefList.Add(new PrefsBuilderScript("GraveRoad2GoldenChest",1));
		
		//Grave Coin Collectibles
		PrefList.Add(new PrefsBuilderScript("World2Coin1",1));
		// These named coin flags are separate keys from the CoinsList "WorldPickUpCoin" entries
		// and are copied by the PrefList loops.
		PrefList.Add(new PrefsBuilderScript("World2Coin2",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin3",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin4",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin5",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin6",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin7",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin8",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin9",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin10",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin11",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin12",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin13",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin14",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin15",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin16",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin17",1));
		PrefList.Add(new PrefsBuilderScript("World2Coin18",1));
		PrefList.Add(new PrefsBuilderScript("TheNowHiltActive",1));
		PrefList.Add(new PrefsBuilderScript("PickupTheNowHilt",1));
		
		PrefList.Add(new PrefsBuilderScript("GrayKidDefeatedOnce",0));

		//World 3 Progression
		PrefList.Add(new PrefsBuilderScript("ClearedIslandArena",0));
		PrefList.Add(new PrefsBuilderScript("ArenaPrisonerDialog",1));
		PrefList.Add(new PrefsBuilderScript("ArenaIntroDialogChief",1));
		PrefList.Add(new PrefsBuilderScript("ChilliNpcIntroTalk",1));
		
		//Story Guy 2
		PrefList.Add(new PrefsBuilderScript("DeliveredStoryChilli",0));
		PrefList.Add(new PrefsBuilderScript("StoryChilliConversation1",0));
		
		//Salsa Area
		PrefList.Add(new PrefsBuilderScript("AfterSalseroBlockDialog",1));
		PrefList.Add(new PrefsBuilderScript("FirstFloorSalsaDialog",1));
		PrefList.Add(new PrefsBuilderScript("SecondFloorSalsaDialog",1));
		PrefList.Add(new PrefsBuilderScript("ThirdFloorSalsaDialog",1));
		PrefList.Add(new PrefsBuilderScript("FirstFloorSalsa",1));
		PrefList.Add(new PrefsBuilderScript("SecondFloorSalsa",1));
		PrefList.Add(new PrefsBuilderScript("ThirdFloorSalsa",1));
		
		//Volcano Area
		PrefList.Add(new PrefsBuilderScript("VolcanoPuzzleMan",1));
		PrefList.Add(new PrefsBuilderScript("VolcanoSaveScene1Gate",1));
		PrefList.Add(new PrefsBuilderScript("VolcanoSaveSceneChest",1));
		PrefList.Add(new PrefsBuilderScript("VolcanoCookIntroTalk",1));
		PrefList.Add(new PrefsBuilderScript("SalserissimoDefeated",0));
		PrefList.Add(new PrefsBuilderScript("SalserissimoDefeatedSequence",0));
		PrefList.Add(new PrefsBuilderScript("FactoryFluidLevel0",1));
		PrefList.Add(new PrefsBuilderScript("FactoryFluidLevel1",0));
		PrefList.Add(new PrefsBuilderScript("FactoryFluidLevel2",0));
		PrefList.Add(new PrefsBuilderScript("FactoryFluidLevel3",0));
		PrefList.Add(new PrefsBuilderScript("DefeatedItormon1",0));
		PrefList.Add(new PrefsBuilderScript("DefeatedItormon2",0));
		PrefList.Add(new PrefsBuilderScript("DefeatedItormon3",0));
		PrefList.Add(new PrefsBuilderScript("DefeatedItormon4",0));
		PrefList.Add(new PrefsBuilderScript("DefeatedItormon5",0));
		PrefList.Add(new PrefsBuilderScript("FactoryFirstConsoleOpened",0));
		PrefList.Add(new PrefsBuilderScript("FactoryBigDoorIntroDialog",1));
		PrefList.Add(new PrefsBuilderScript("FactorySecondConsoleOpened",0));
		PrefList.Add(new PrefsBuilderScript("MainLabRoomTimCutscene",1));
		PrefList.Add(new PrefsBuilderScript("MainLabRoomGrayCutscene",1));
		PrefList.Add(new PrefsBuilderScript("FactoryLabReturnDoorOpened",1));
		
		//World 4 Progression
		PrefList.Add(new PrefsBuilderScript("T.BurDefeated",0));
		PrefList.Add(new PrefsBuilderScript("ClearedHeroesRoad",0));
		PrefList.Add(new PrefsBuilderScript("RecruitedTheQueen",0));
		PrefList.Add(new PrefsBuilderScript("RecruitedVonGreg",0));
		
		// Twenty-four numbered flags, each with a new-game value of 1.
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive1",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive2",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive3",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive4",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive5",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive6",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive7",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive8",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive9",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive10",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive11",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive12",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive13",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive14",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive15",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive16",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive17",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive18",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive19",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive20",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive21",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive22",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive23",1));
		PrefList.Add(new PrefsBuilderScript("HeroesMaskedKidAlive24",1));
		PrefList.Add(new PrefsBuilderScript("CastleEntranceDialog",1));
		PrefList.Add(new PrefsBuilderScript("MaskedKidsDialog",1));
		
		PrefList.Add(new PrefsBuilderScript("HeroesMadeTheFirstDrop",0));
		PrefList.Add(new PrefsBuilderScript("HeroesUnlockedMazeDoor1",0));
		// Eleven numbered left and right press pairs, all starting at 0.
		PrefList.Add(new PrefsBuilderScript("HeroesPair1LeftPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair1RightPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair2LeftPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair2RightPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair3LeftPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair3RightPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair4LeftPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair4RightPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair5LeftPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair5RightPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair6LeftPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair6RightPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair7LeftPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair7RightPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair8LeftPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair8RightPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair9LeftPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair9RightPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair10LeftPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair10RightPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair11LeftPress",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPair11RightPress",0));
		
		PrefList.Add(new PrefsBuilderScript("RequestedBroBlowieHelp",0));
		PrefList.Add(new PrefsBuilderScript("BroBlowieBlowedCandle1",0));
		PrefList.Add(new PrefsBuilderScript("BroBlowieBlowedCandle2",0));
		PrefList.Add(new PrefsBuilderScript("BroBlowieBlowedCandle3",0));
		PrefList.Add(new PrefsBuilderScript("HeroesSwitchesPuzzleDone",0));
		// Twenty-four numbered light flags, all starting at 0.
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight1",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight2",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight3",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight4",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight5",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight6",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight7",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight8",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight9",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight10",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight11",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight12",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight13",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight14",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight15",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight16",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight17",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight18",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight19",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight20",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight21",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight22",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight23",0));
		PrefList.Add(new PrefsBuilderScript("HeroesPlatformLight24",0));
		PrefList.Add(new PrefsBuilderScript("HeroBaseFloorDoorsSceneSilverKey1",1));
		PrefList.Add(new PrefsBuilderScript("HeroBaseFloorDoorsSceneGate1",1));
		PrefList.Add(new PrefsBuilderScript("HeroFirstFloorHallwayLock",0));
		PrefList.Add(new PrefsBuilderScript("HeroFirstFloorDoorsSceneSilverKey1",1));
		PrefList.Add(new PrefsBuilderScript("HeroMirrorsSGate1",0));
		PrefList.Add(new PrefsBuilderScript("HeroMirrorsSGate2",0));
		PrefList.Add(new PrefsBuilderScript("HeroMirrorsSGate3",0));
		PrefList.Add(new PrefsBuilderScript("HeroMirrorsSGate4",0));
		PrefList.Add(new PrefsBuilderScript("HeroMirrorsSGate5",0));
		PrefList.Add(new PrefsBuilderScript("HeroMirrorsSGate6",0));
		PrefList.Add(new PrefsBuilderScript("HeroFourthFloorSceneGate1",1));
		PrefList.Add(new PrefsBuilderScript("HeroFourthFloorSceneGate2",1));
		PrefList.Add(new PrefsBuilderScript("HeroFourthFloorSceneGate3",1));
		PrefList.Add(new PrefsBuilderScript("HeroFourthFloorSilverKey1",1));
		PrefList.Add(new PrefsBuilderScript("HeroFourthFloorSilverKey2",1));
		PrefList.Add(new PrefsBuilderScript("HeroFourthFloorSilverKey3",1));
		PrefList.Add(new PrefsBuilderScript("TheFinalPuzzleShow",1));
		PrefList.Add(new PrefsBuilderScript("ElizabethSaveTheWorldDialog",1));
		PrefList.Add(new PrefsBuilderScript("HeroRoadChandelierDialog",1));
		
		//HERO FIGHT DIFFERENT OUTCOMES
		PrefList.Add(new PrefsBuilderScript("ActivateRealEndFight",0));
		PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber0",0));
		PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber1",0));
		PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber2",0));
		PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber3",0));
		PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber4",0));
		PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber5",0));
		PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber6",0));
		PrefList.Add(new PrefsBuilderScript("PayedSavedTaxNumber7",0));
		
		//Throne Dialogs
		PrefList.Add(new PrefsBuilderScript("TreeLevelScene1Enemy1",1));
		PrefList.Add(new PrefsBuilderScript("ThroneBossGreenSatDialog1",1));
		PrefList.Add(new PrefsBuilderScript("ThroneBossGreenSatDialog2",0));
		PrefList.Add(new PrefsBuilderScript("ThroneBossGreenSatDialog3",0));
		PrefList.Add(new PrefsBuilderScript("ThroneBossBlueSatDialog1",1));
		PrefList.Add(new PrefsBuilderScript("ThroneBossBlueSatDialog2",0));
		PrefList.Add(new PrefsBuilderScript("ThroneBossBlueSatDialog3",0));
		PrefList.Add(new PrefsBuilderScript("ThroneBossRedSatDialog1",1));
		PrefList.Add(new PrefsBuilderScript("ThroneBossRedSatDialog2",0));
		PrefList.Add(new PrefsBuilderScript("ThroneBossRedSatDialog3",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenSatDialog1",1));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenSatDialog2",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenSatDialog3",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenHideDialog1",1));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenHideDialog2",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenHideDialog3",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenInactiveDialog1",1));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenInactiveDialog2",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurGreenInactiveDialog3",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueSatDialog1",1));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueSatDialog2",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueSatDialog3",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueHideDialog1",1));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueHideDialog2",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueHideDialog3",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueInactiveDialog1",1));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueInactiveDialog2",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurBlueInactiveDialog3",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurRedSatDialog1",1));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurRedSatDialog2",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurRedSatDialog3",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurRedHideDialog1",1));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurRedHideDialog2",0));
		PrefList.Add(new PrefsBuilderScript("ThroneTBurRedHideDialog3",0));
		
		PrefList.Add(new PrefsBuilderScript("IntroPrincessDialog1",1));
		PrefList.Add(new PrefsBuilderScript("IntroPrincessDialog2",0));
		PrefList.Add(new PrefsBuilderScript("IntroPrincessDialog3",0));
		PrefList.Add(new PrefsBuilderScript("IntroHubElevatorTalk",1));
		
		//PRE-FINAL BATTLE DIALOGS
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc1Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc1Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc2Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc2Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc3Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc3Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc4Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc4Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc5Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc5Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc6Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc6Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc7Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc7Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc8Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc8Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc9Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc9Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc10Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc10Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc11Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc11Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc12Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc12Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc13Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc13Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc14Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc14Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc15Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc15Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc16Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc16Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc17Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc17Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc18Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc18Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc19Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc19Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc20Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc20Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc21Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc21Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc22Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc22Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc23Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc23Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc24Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc24Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc25Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc25Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc26Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc26Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc27Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc27Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc28Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc28Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc29Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc29Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc30Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc30Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc31Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc31Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc32Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc32Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc33Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc33Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc34Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc34Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc35Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc35Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc36Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc36Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc37Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc37Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc38Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc38Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc39Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc39Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc40Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc40Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc41Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc41Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc42Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc42Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc43Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc43Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc43Dialog3",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc43Dialog4",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc43Dialog5",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc44Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc44Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc45Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc45Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc46Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc46Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc47Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc47Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc48Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc48Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc49Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc49Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc50Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc50Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc51Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc51Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc52Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc52Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc53Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc53Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc54Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc54Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc55Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc55Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc56Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenNpc56Dialog2",0));
		
		PrefList.Add(new PrefsBuilderScript("CookyDialog1",1));
		PrefList.Add(new PrefsBuilderScript("CookyDialog2",0));
		PrefList.Add(new PrefsBuilderScript("SpeechGuyDialog1",1));
		PrefList.Add(new PrefsBuilderScript("SpeechGuyDialog2",0));
		PrefList.Add(new PrefsBuilderScript("Boss1Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("Boss1Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("Boss2Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("Boss2Dialog2",0));
		
		//AFTER QUEENS FIGHT DIALOGS
		PrefList.Add(new PrefsBuilderScript("SavingIntroDialog",1));
		PrefList.Add(new PrefsBuilderScript("ClerkAminoDialog1",1));
		PrefList.Add(new PrefsBuilderScript("ClerkAminoDialog2",0));
		PrefList.Add(new PrefsBuilderScript("World2MobDialog1",1));
		PrefList.Add(new PrefsBuilderScript("World2MobDialog2",0));
		PrefList.Add(new PrefsBuilderScript("World2MobDialog3",0));
		PrefList.Add(new PrefsBuilderScript("ForestScene4Timboldt1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene4Timboldt2",0));
		PrefList.Add(new PrefsBuilderScript("ForestScene4Timboldt3",0));
		PrefList.Add(new PrefsBuilderScript("ForestScene4Timboldt4",0));
		PrefList.Add(new PrefsBuilderScript("ForestScene4Tim1",1));
		PrefList.Add(new PrefsBuilderScript("ForestScene4Tim2",0));
		PrefList.Add(new PrefsBuilderScript("ForestScene4Tim3",0));
		PrefList.Add(new PrefsBuilderScript("ForestScene4Tim4",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc1Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc1Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc2Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc2Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc3Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc3Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc4Dialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenTreeNpc4Dialog2",0));
		PrefList.Add(new PrefsBuilderScript("PreQueenBossesNpcDialog1",1));
		PrefList.Add(new PrefsBuilderScript("PreQueenBossesNpcDialog2",0));
		PrefList.Add(new PrefsBuilderScript("BarmanDialog1",1));
		PrefList.Add(new PrefsBuilderScript("BarmanDialog2",0));
		PrefList.Add(new PrefsBuilderScript("BarmanDialog3",0));
		PrefList.Add(new PrefsBuilderScript("BarmanDialog4",0));
		PrefList.Add(new PrefsBuilderScript("BarmanDialog5",0));
		PrefList.Add(new PrefsBuilderScript("BarmanDialog6",0));
		PrefList.Add(new PrefsBuilderScript("BarmanDialog7",0));
		PrefList.Add(new PrefsBuilderScript("BathGuyDialog1",1));
		PrefList.Add(new PrefsBuilderScript("BathGuyDialog2",0));
		PrefList.Add(new PrefsBuilderScript("BathGuyDialog3",0));
		PrefList.Add(new PrefsBuilderScript("BathGuyDialog4",0));
		PrefList.Add(new PrefsBuilderScript("BathGuyDialog5",0));
		PrefList.Add(new PrefsBuilderScript("BathGuyDialog6",0));
		PrefList.Add(new PrefsBuilderScript("DefeatedQueenDialog1",0));
		PrefList.Add(new PrefsBuilderScript("DefeatedQueenDialog2",0));
		PrefList.Add(new PrefsBuilderScript("DefeatedQueenDialog3",0));
		PrefList.Add(new PrefsBuilderScript("IceJuryDialog1",0));
		PrefList.Add(new PrefsBuilderScript("IceJuryDialog2",0));
		PrefList.Add(new PrefsBuilderScript("IceJuryDialog3",0));
		PrefList.Add(new PrefsBuilderScript("OblivionBouncerNoHandy1",1));
		PrefList.Add(new PrefsBuilderScript("OblivionBouncerNoHandy2",0));
		PrefList.Add(new PrefsBuilderScript("OblivionBouncerYesHandy1",0));
		PrefList.Add(new PrefsBuilderScript("OblivionBouncerYesHandy2",0));
		PrefList.Add(new PrefsBuilderScript("PreSalsaMinigameDiag1",1));
		PrefList.Add(new PrefsBuilderScript("PreSalsaMinigameDiag2",0));
		PrefList.Add(new PrefsBuilderScript("PreSalsaMinigameDiag3",0));
		PrefList.Add(new PrefsBuilderScript("SalserissimoFirstTalk",0));
		
		//BLOWIE QUEST DIALOGS
		PrefList.Add(new PrefsBuilderScript("CupsBlowieDialog2",0));
		PrefList.Add(new PrefsBuilderScript("CameraBlowieDialog2",0));
		PrefList.Add(new PrefsBuilderScript("HatBlowieDialog2",0));
		PrefList.Add(new PrefsBuilderScript("PerfumeBlowieDialog2",0));
		PrefList.Add(new PrefsBuilderScript("BallonsBlowieDialog2",0));
		
		// Each of the five quest items has an Active flag at 1 and Pickup and Done flags at 0.
		PrefList.Add(new PrefsBuilderScript("PartyBlowieQuestActive",1));
		PrefList.Add(new PrefsBuilderScript("BlowieCupsActive",1));
		PrefList.Add(new PrefsBuilderScript("PickupBlowieCups",0));
		PrefList.Add(new PrefsBuilderScript("CupsBlowieDone",0));
		PrefList.Add(new PrefsBuilderScript("BlowieCameraActive",1));
		PrefList.Add(new PrefsBuilderScript("PickupBlowieCamera",0));
		PrefList.Add(new PrefsBuilderScript("CameraBlowieDone",0));
		PrefList.Add(new PrefsBuilderScript("BlowieHatActive",1));
		PrefList.Add(new PrefsBuilderScript("PickupBlowieHat",0));
		PrefList.Add(new PrefsBuilderScript("HatBlowieDone",0));
		PrefList.Add(new PrefsBuilderScript("BlowiePerfumeActive",1));
		PrefList.Add(new PrefsBuilderScript("PickupBlowiePerfume",0));
		PrefList.Add(new PrefsBuilderScript("PerfumeBlowieDone",0));
		PrefList.Add(new PrefsBuilderScript("BlowieBallonsActive",1));
		PrefList.Add(new PrefsBuilderScript("PickupBlowieBallons",0));
		PrefList.Add(new PrefsBuilderScript("BallonsBlowieDone",0));
		PrefList.Add(new PrefsBuilderScript("PartyBlowieQuestDone",0));

		//SHOP INVENTORY
		PrefList.Add(new PrefsBuilderScript("PotionUpgrade1",0));
		// Every shop upgrade and sold-out marker starts at 0 on a new game.
		PrefList.Add(new PrefsBuilderScript("PotionUpgrade2",0));
		PrefList.Add(new PrefsBuilderScript("PotionUpgrade3",0));
		PrefList.Add(new PrefsBuilderScript("PotionUpgrade4",0));
		PrefList.Add(new PrefsBuilderScript("SoldAllPotions",0));
		
		PrefList.Add(new PrefsBuilderScript("EscapeUpgrade1",0));
		PrefList.Add(new PrefsBuilderScript("EscapeUpgrade2",0));
		PrefList.Add(new PrefsBuilderScript("EscapeUpgrade3",0));
		PrefList.Add(new PrefsBuilderScript("SoldAllEscapes",0));
		
		PrefList.Add(new PrefsBuilderScript("VidaUpgrade1",0));
		PrefList.Add(new PrefsBuilderScript("VidaUpgrade2",0));
		PrefList.Add(new PrefsBuilderScript("VidaUpgrade3",0));
		PrefList.Add(new PrefsBuilderScript("VidaUpgrade4",0));
		PrefList.Add(new PrefsBuilderScript("VidaUpgrade5",0));
		PrefList.Add(new PrefsBuilderScript("VidaUpgrade6",0));
		PrefList.Add(new PrefsBuilderScript("VidaUpgrade7",0));
		PrefList.Add(new PrefsBuilderScript("VidaUpgrade8",0));
		PrefList.Add(new PrefsBuilderScript("VidaUpgrade9",0));
		PrefList.Add(new PrefsBuilderScript("VidaUpgrade10",0));
		PrefList.Add(new PrefsBuilderScript("VidaUpgrade11",0));
		PrefList.Add(new PrefsBuilderScript("VidaUpgrade12",0));
		PrefList.Add(new PrefsBuilderScript("SoldAllHealth",0));
		
		PrefList.Add(new PrefsBuilderScript("AttackUpgrade1",0));
		PrefList.Add(new PrefsBuilderScript("AttackUpgrade2",0));
		PrefList.Add(new PrefsBuilderScript("AttackUpgrade3",0));
		PrefList.Add(new PrefsBuilderScript("AttackUpgrade4",0));
		PrefList.Add(new PrefsBuilderScript("AttackUpgrade5",0));
		PrefList.Add(new PrefsBuilderScript("AttackUpgrade6",0));
		PrefList.Add(new PrefsBuilderScript("AttackUpgrade7",0));
		PrefList.Add(new PrefsBuilderScript("AttackUpgrade8",0));
		PrefList.Add(new PrefsBuilderScript("AttackUpgrade9",0));
		PrefList.Add(new PrefsBuilderScript("SoldAllAttack",0));
		
		PrefList.Add(new PrefsBuilderScript("SoldColor1", 0));
		PrefList.Add(new PrefsBuilderScript("SoldColor2", 0));
		PrefList.Add(new PrefsBuilderScript("SoldColor3", 0));
		
		//list for enemies status
			for(int i = 0; i < NumberOfEnemies; i++)
			{
				// Keys are built from the loop index, so entry i always names "WorldEnemy" + i.
				EnemiesList.Add(new PrefsBuilderScript("WorldEnemy"+i,1));
			}

			for(int i = 0; i < NumberOfEnemies; i++)
			{
				// A second pass over the same 500 indices adds the bribe flags, so index i in both
				// lists refers to the same enemy number.
				EnemiesBribeList.Add(new PrefsBuilderScript("WorldEnemy"+i+"Bribed",0));
			}
			
		//list for coins status
			for(int i = 0; i < NumberOfCoins; i++)
			{
				// Coin entry i names "WorldPickUpCoin" + i, for i from 0 to 999.
				CoinsList.Add(new PrefsBuilderScript("WorldPickUpCoin"+i,1));
			}
	}
	
	// Update is called once per frame
	void Update () {
		// Re-reading each frame keeps the field in step with the chosen slot.
		// SettingPrefForNewGame and FileDeleteFunction use the field without re-reading it, so
		// they act on the slot read at the last Update.
		CurrentFile = PlayerPrefs.GetInt("CurrentFilePref");
		if (InGame && Character == null) {
			// Unity treats a destroyed object as null, so the lookup by name runs each frame until
			// it finds the object, and again after that object is destroyed.
			Character = GameObject.Find("Main Character(Clone)");
		}
	}
	
	/// <summary>
	/// Resets the working keys to new-game defaults, writes the values kept outside the lists,
	/// flushes PlayerPrefs and starts NewGameStart. Apart from the slot's file name and save scene,
	/// it writes no slot keys. The slot's saved flags stay as they were until a save method copies
	/// the working keys over them.
	/// </summary>
	public void SettingPrefForNewGame() {
		
	    for(int i = 0; i < PrefList.Count; i++)
	    {
	        // Writes to working keys only; for example, "CanUseSword" gets 0 and
	        // "CanUseSwordFile1" is left unchanged.
	        PlayerPrefs.SetInt(PrefList[i].PrefName, PrefList[i].PrefValue);
	    }
		
		for(int i = 0; i < EnemiesList.Count; i++)
		{
			PlayerPrefs.SetInt(EnemiesList[i].PrefName, EnemiesList[i].PrefValue);
		}

		for(int i = 0; i < EnemiesBribeList.Count; i++)
		{
			PlayerPrefs.SetInt(EnemiesBribeList[i].PrefName, EnemiesBribeList[i].PrefValue);
		}
		
		for(int i = 0; i < CoinsList.Count; i++)
		{
			PlayerPrefs.SetInt(CoinsList[i].PrefName, CoinsList[i].PrefValue);
		}
		
		// The file name is written only when the loaded scene is named "Main Menu". It comes from
		// NameInput on the MainMenuScript of the object named "Menu Manager", and in other scenes
		// the slot keeps its old name.
		if (Application.loadedLevelName == "Main Menu") {
			PlayerPrefs.SetString("FileName" + CurrentFile, GameObject.Find("Menu Manager").GetComponent<MainMenuScript>().NameInput);			
		}
		// Burst energy is stored as floats outside the lists, so each method handles it by name; a
		// new game starts at 0 of a 24 maximum.
		PlayerPrefs.SetFloat("TempMaxBurstEnergy",24);
		PlayerPrefs.SetFloat("TempCurrBurstEnergy",0);
		
		// These writes run after the list loop, which set TempInventorySlots to 0, so the count
		// ends at 3 with slots 0 to 2 filled.
		PlayerPrefs.SetInt("TempInventorySlots", 3);
		PlayerPrefs.SetInt("TempInventorySlot0", 41);
		PlayerPrefs.SetInt("TempInventorySlot1", 42);
		PlayerPrefs.SetInt("TempInventorySlot2", 45);
		
		// Clearing the slot's save scene, the checkpoint scene and the spawn point leaves no
		// stored scene until a save or checkpoint writes one.
		PlayerPrefs.SetString("File" + CurrentFile + "SaveScene", string.Empty);
		PlayerPrefs.SetString("PastScene", "Main Menu");
		// Replaces the 0 that the list loop wrote for TempPlayerMoney.
		PlayerPrefs.SetInt("TempPlayerMoney",5);
		PlayerPrefs.SetString("PastSong", string.Empty);
		PlayerPrefs.SetInt("NextSceneSpecialSong", 0);
		PlayerPrefs.SetString("CheckPointScene", string.Empty);
		PlayerPrefs.SetString("CheckSpawnPoint", string.Empty);
		
		// Resets the camera countdown in both its working copy and its temp copy, and clears its
		// done flag.
		PlayerPrefs.SetFloat("CameraCountdownVal",0);
		PlayerPrefs.SetFloat("TempCameraCountdownVal",0);
		PlayerPrefs.SetInt("CameraCountdownDone",0);
		// Replaces the whole gravity vector, so any x or z component becomes 0.
		// QuickLoadGameFunction and CheckpointLoadFunction keep x and z.
		Physics.gravity = new Vector3(0,-0.92f,0);
		
		Moving = true;
		// Flushes to disk before the two-second wait and the scene load; this is the only
		// PlayerPrefs.Save call in the class.
		PlayerPrefs.Save();
		// The coroutine runs on this component, so it stops without loading the prologue if this
		// GameObject is destroyed or deactivated during the wait.
		StartCoroutine(NewGameStart());
	}
	
	//save the file
	
	public void NewGamePrefSetter() {
		
		// Calling this is the same as calling SettingPrefForNewGame directly.
		SettingPrefForNewGame();
	}
	
	/// <summary>
	/// Copies every listed working key into the current slot; for example, in slot 1 "WorldEnemy12"
	/// is stored as "WorldEnemy12File1". It then writes the slot's health, money and inventory
	/// again from the live player when one exists, and records the active scene as the slot's save
	/// scene.
	/// </summary>
	public void GameSaveFunction() {
		// Read here rather than taken from the field, so the slot is correct even if Update has
		// not run since the slot changed.
		CurrentFile = PlayerPrefs.GetInt("CurrentFilePref");
	    for(int i = 0; i < PrefList.Count; i++)
	    {
	        PlayerPrefs.SetInt(PrefList[i].PrefName + "File" + CurrentFile, PlayerPrefs.GetInt(PrefList[i].PrefName));
	    }
		
		for(int i = 0; i < EnemiesList.Count; i++)
		{
			PlayerPrefs.SetInt(EnemiesList[i].PrefName + "File" + CurrentFile, PlayerPrefs.GetInt((EnemiesList[i].PrefName)));
		}

		for(int i = 0; i < EnemiesBribeList.Count; i++)
		{
			PlayerPrefs.SetInt(EnemiesBribeList[i].PrefName + "File" + CurrentFile, PlayerPrefs.GetInt((EnemiesBribeList[i].PrefName)));
		}
		
		for(int i = 0; i < CoinsList.Count; i++)
		{
			PlayerPrefs.SetInt(CoinsList[i].PrefName + "File" + CurrentFile, PlayerPrefs.GetInt((CoinsList[i].PrefName)));
		}
		
		// Burst energy floats go to the slot under the same "File" + slot suffix.
		PlayerPrefs.SetFloat("TempMaxBurstEnergyFile" + CurrentFile,PlayerPrefs.GetFloat("TempMaxBurstEnergy"));
		PlayerPrefs.SetFloat("TempCurrBurstEnergyFile" + CurrentFile,PlayerPrefs.GetFloat("TempCurrBurstEnergy"));
		
		// These writes come after the list loop, so the live values replace the slot copies that
		// the loop just made of TempCurrHealth, TempPlayerMoney and TempInventorySlots.
		if (GameObject.FindWithTag("Player")) {
		GameObject Player = GameObject.Find("Main Character(Clone)");
		PlayerPrefs.SetInt("TempCurrHealthFile" + CurrentFile,GameObject.FindWithTag("Player").GetComponent<PlayerHeatlhScript>().CurrentHealth);
		PlayerPrefs.SetInt("TempPlayerMoneyFile" + CurrentFile,Player.GetComponent<PlayerPurseScript>().PlayerMoney);
			// Each item writes its ItemID to the matching slot key. With three items in slot 0,
			// this writes TempInventorySlot0File0 to TempInventorySlot2File0 and a count of 3.
			// Higher item keys left from an earlier save are not cleared, but loading reads only
			// up to the count.
			if (Player.GetComponent<PlayerInventory>().Inventory.Count > 0) {
				PlayerPrefs.SetInt("TempInventorySlotsFile" + CurrentFile, Player.GetComponent<PlayerInventory>().Inventory.Count);
				for (int i = 0; i < Player.GetComponent<PlayerInventory>().Inventory.Count; i++) {
					PlayerPrefs.SetInt("TempInventorySlot"+i+"File"+CurrentFile, Player.GetComponent<PlayerInventory>().Inventory[i].ItemID);
				}
			}
			else {
				// An empty inventory stores a count of 0, which the load methods treat as holding
				// no items.
				PlayerPrefs.SetInt("TempInventorySlotsFile" + CurrentFile, 0);
			}
		}
		
		// LoadGameStart and QuickLoadGameFunction later load the scene name stored here.
		PlayerPrefs.SetString("File" + CurrentFile + "SaveScene", Application.loadedLevelName);
	
		// The countdown value and its done flag are saved per slot, while the temp value is set to
		// 0 instead of being saved.
		PlayerPrefs.SetFloat("File" + CurrentFile + "CameraCountdownVal", PlayerPrefs.GetFloat("CameraCountdownVal"));
		PlayerPrefs.SetFloat("TempCameraCountdownVal",0);
		PlayerPrefs.SetInt("File" + CurrentFile + "CameraCountdownDone", PlayerPrefs.GetInt("CameraCountdownDone"));
		
		// These working flags are cleared after the list loop has already copied them into the
		// slot.
		PlayerPrefs.SetInt("ActiveCheckpoint",0);
		PlayerPrefs.SetInt("ActiveCheckPhone",0);
		PlayerPrefs.SetInt("NextSceneSpecialSong", 0);
	}
	
	//save with no player
	public void GameSaveFunctionNoPlayer() {
		// Same as GameSaveFunction without the live health, money and inventory writes. The slot
		// therefore gets whatever the working Temp keys hold, such as TempCurrHealth as last
		// written to the working key.
		CurrentFile = PlayerPrefs.GetInt("CurrentFilePref");
	    for(int i = 0; i < PrefList.Count; i++)
	    {
	        PlayerPrefs.SetInt(PrefList[i].PrefName + "File" + CurrentFile, PlayerPrefs.GetInt(PrefList[i].PrefName));
	    }
		
		for(int i = 0; i < EnemiesList.Count; i++)
		{
			PlayerPrefs.SetInt(EnemiesList[i].PrefName + "File" + CurrentFile, PlayerPrefs.GetInt((EnemiesList[i].PrefName)));
		}

		for(int i = 0; i < EnemiesBribeList.Count; i++)
		{
			PlayerPrefs.SetInt(EnemiesBribeList[i].PrefName + "File" + CurrentFile, PlayerPrefs.GetInt((EnemiesBribeList[i].PrefName)));
		}
		
		for(int i = 0; i < CoinsList.Count; i++)
		{
			PlayerPrefs.SetInt(CoinsList[i].PrefName + "File" + CurrentFile, PlayerPrefs.GetInt((CoinsList[i].PrefName)));
		}
		
		PlayerPrefs.SetFloat("TempMaxBurstEnergyFile" + CurrentFile,PlayerPrefs.GetFloat("TempMaxBurstEnergy"));
		PlayerPrefs.SetFloat("TempCurrBurstEnergyFile" + CurrentFile,PlayerPrefs.GetFloat("TempCurrBurstEnergy"));
		
		PlayerPrefs.SetString("File" + CurrentFile + "SaveScene", Application.loadedLevelName);
	
		PlayerPrefs.SetFloat("File" + CurrentFile + "CameraCountdownVal", PlayerPrefs.GetFloat("CameraCountdownVal"));
		PlayerPrefs.SetFloat("TempCameraCountdownVal",0);
		PlayerPrefs.SetInt("File" + CurrentFile + "CameraCountdownDone", PlayerPrefs.GetInt("CameraCountdownDone"));
		
		PlayerPrefs.SetInt("ActiveCheckpoint",0);
		PlayerPrefs.SetInt("ActiveCheckPhone",0);
		PlayerPrefs.SetInt("NextSceneSpecialSong", 0);
	}
	
	//save privates
	public void GameAfterStartSaveFunction() {
		// Copies only the four lists into the slot. Burst energy, inventory, camera countdown and
		// save scene keep their previous slot values, and ActiveCheckpoint, ActiveCheckPhone and
		// NextSceneSpecialSong are not cleared.
		CurrentFile = PlayerPrefs.GetInt("CurrentFilePref");
	    for(int i = 0; i < PrefList.Count; i++)
	    {
	        PlayerPrefs.SetInt(PrefList[i].PrefName + "File" + CurrentFile, PlayerPrefs.GetInt(PrefList[i].PrefName));
	    }
		
		for(int i = 0; i < EnemiesList.Count; i++)
		{
			PlayerPrefs.SetInt(EnemiesList[i].PrefName + "File" + CurrentFile, PlayerPrefs.GetInt((EnemiesList[i].PrefName)));
		}

		for(int i = 0; i < EnemiesBribeList.Count; i++)
		{
			PlayerPrefs.SetInt(EnemiesBribeList[i].PrefName + "File" + CurrentFile, PlayerPrefs.GetInt((EnemiesBribeList[i].PrefName)));
		}
		
		for(int i = 0; i < CoinsList.Count; i++)
		{
			PlayerPrefs.SetInt(CoinsList[i].PrefName + "File" + CurrentFile, PlayerPrefs.GetInt((CoinsList[i].PrefName)));
		}
	}
	

	/// <summary>
	/// Reverses the save copy, so each working key takes the value of its slot key; in slot 3,
	/// "CanUseSword" reads "CanUseSwordFile3". A slot that was never saved returns GetInt's default
	/// of 0 for every key, including flags whose new-game value is 1. The method then restores
	/// floats and inventory, resets gravity and music state, and starts LoadGameStart.
	/// </summary>
	public void LoadGameFunction() {
		CurrentFile = PlayerPrefs.GetInt("CurrentFilePref");
		
	    for(int i = 0; i < PrefList.Count; i++)
	    {
	        PlayerPrefs.SetInt(PrefList[i].PrefName, PlayerPrefs.GetInt(PrefList[i].PrefName + "File" + CurrentFile));
	    }
		
		for(int i = 0; i < EnemiesList.Count; i++)
		{
			PlayerPrefs.SetInt(EnemiesList[i].PrefName, PlayerPrefs.GetInt((EnemiesList[i].PrefName + "File" + CurrentFile)));
		}

		for(int i = 0; i < EnemiesBribeList.Count; i++)
		{
			PlayerPrefs.SetInt(EnemiesBribeList[i].PrefName, PlayerPrefs.GetInt((EnemiesBribeList[i].PrefName + "File" + CurrentFile)));
		}
		
		for(int i = 0; i < CoinsList.Count; i++)
		{
			PlayerPrefs.SetInt(CoinsList[i].PrefName, PlayerPrefs.GetInt((CoinsList[i].PrefName + "File" + CurrentFile)));
		}
		
		PlayerPrefs.SetFloat("TempMaxBurstEnergy",PlayerPrefs.GetFloat("TempMaxBurstEnergyFile" + CurrentFile));
		PlayerPrefs.SetFloat("TempCurrBurstEnergy",PlayerPrefs.GetFloat("TempCurrBurstEnergyFile" + CurrentFile));
		// The list loop already restored TempInventorySlots from the slot. This block writes it
		// again and copies one item ID per counted slot; a stored count of 2 copies the slot's
		// item keys 0 and 1, and higher working item keys are left as they were.
		if (PlayerPrefs.GetInt("TempInventorySlotsFile" + CurrentFile) > 0 ) {
			PlayerPrefs.SetInt("TempInventorySlots",PlayerPrefs.GetInt("TempInventorySlotsFile" + CurrentFile));
			
			// The loop bound is read from the key written just above, so it equals the slot's
			// stored count.
			for (int i = 0; i < PlayerPrefs.GetInt("TempInventorySlots"); i++) {
				PlayerPrefs.SetInt("TempInventorySlot"+i, PlayerPrefs.GetInt("TempInventorySlot"+i+"File"+CurrentFile));
			}
		}
		else {
			// A stored count of zero or less sets the working count to 0 and copies no item keys.
			PlayerPrefs.SetInt("TempInventorySlots", 0);
		}
		
		// Replaces the whole gravity vector, as a new game does.
		Physics.gravity = new Vector3(0,-0.92f, 0);
			
		// The countdown value and done flag come back from the slot, and the temp value starts at
		// 0.
		PlayerPrefs.SetFloat("CameraCountdownVal",PlayerPrefs.GetFloat("File" + CurrentFile + "CameraCountdownVal"));
		PlayerPrefs.SetFloat("TempCameraCountdownVal",0);
		PlayerPrefs.SetInt("CameraCountdownDone", PlayerPrefs.GetInt("File" + CurrentFile + "CameraCountdownDone"));
		
		// Clears the music state so the loaded scene starts without a carried-over song.
		PlayerPrefs.SetString("PastSong", string.Empty);
		PlayerPrefs.SetInt("NextSceneSpecialSong", 0);
		Moving = true;
		// The scene change happens inside LoadGameStart after two seconds, so every pref written
		// above is in place before the saved scene starts.
		StartCoroutine(LoadGameStart());
	}
	
	/// <summary>
	/// Performs the same restore as LoadGameFunction but requests the saved scene at once. It plays
	/// no animation, keeps PastSong and Moving unchanged, and forces only the y component of
	/// gravity.
	/// </summary>
	public void QuickLoadGameFunction() {
		CurrentFile = PlayerPrefs.GetInt("CurrentFilePref");
	    for(int i = 0; i < PrefList.Count; i++)
	    {
	        PlayerPrefs.SetInt(PrefList[i].PrefName, PlayerPrefs.GetInt(PrefList[i].PrefName + "File" + CurrentFile));
	    }
		
		for(int i = 0; i < EnemiesList.Count; i++)
		{
			PlayerPrefs.SetInt(EnemiesList[i].PrefName, PlayerPrefs.GetInt((EnemiesList[i].PrefName + "File" + CurrentFile)));
		}

		for(int i = 0; i < EnemiesBribeList.Count; i++)
		{
			PlayerPrefs.SetInt(EnemiesBribeList[i].PrefName, PlayerPrefs.GetInt((EnemiesBribeList[i].PrefName + "File" + CurrentFile)));
		}
		
		for(int i = 0; i < CoinsList.Count; i++)
		{
			PlayerPrefs.SetInt(CoinsList[i].PrefName, PlayerPrefs.GetInt((CoinsList[i].PrefName + "File" + CurrentFile)));
		}
		
		PlayerPrefs.SetFloat("TempMaxBurstEnergy",PlayerPrefs.GetFloat("TempMaxBurstEnergyFile" + CurrentFile));
		PlayerPrefs.SetFloat("TempCurrBurstEnergy",PlayerPrefs.GetFloat("TempCurrBurstEnergyFile" + CurrentFile));
		if (PlayerPrefs.GetInt("TempInventorySlotsFile" + CurrentFile) > 0 ) {
			PlayerPrefs.SetInt("TempInventorySlots",PlayerPrefs.GetInt("TempInventorySlotsFile" + CurrentFile));
			
			for (int i = 0; i < PlayerPrefs.GetInt("TempInventorySlots"); i++) {
				PlayerPrefs.SetInt("TempInventorySlot"+i, PlayerPrefs.GetInt("TempInventorySlot"+i+"File"+CurrentFile));
			}
		}
		else {
			PlayerPrefs.SetInt("TempInventorySlots", 0);
		}
		
		// When y already equals -0.92, nothing is assigned; otherwise only y is replaced and x and
		// z are kept.
		if (Physics.gravity.y != -0.92f) {
			Physics.gravity = new Vector3(Physics.gravity.x, -0.92f, Physics.gravity.z);
		}
		
		PlayerPrefs.SetFloat("CameraCountdownVal",PlayerPrefs.GetFloat("File" + CurrentFile + "CameraCountdownVal"));
		PlayerPrefs.SetFloat("TempCameraCountdownVal",0);
		PlayerPrefs.SetInt("CameraCountdownDone", PlayerPrefs.GetInt("File" + CurrentFile + "CameraCountdownDone"));
		PlayerPrefs.SetInt("NextSceneSpecialSong", 0);
		// The slot's save scene is requested immediately, with no wait.
		Application.LoadLevel(PlayerPrefs.GetString("File" + CurrentFile + "SaveScene"));
	}
	
	/// <summary>
	/// Takes a snapshot of every listed working key under "Checkpoint" + name, such as
	/// "CheckpointTempMaxHealth". These keys carry no slot number, so a single checkpoint set is
	/// shared by every slot and each new checkpoint save replaces it. Check* stats, inventory,
	/// scene and spawn point are not written here.
	/// </summary>
	public void CheckpointSaveFunction() {
		//Save all prefs in list on a specific memory within the same file
	    for(int i = 0; i < PrefList.Count; i++)
	    {
	        PlayerPrefs.SetInt("Checkpoint" + PrefList[i].PrefName, PlayerPrefs.GetInt(PrefList[i].PrefName));
	    }
		
		for(int i = 0; i < EnemiesList.Count; i++)
		{
			PlayerPrefs.SetInt("Checkpoint" + EnemiesList[i].PrefName, PlayerPrefs.GetInt((EnemiesList[i].PrefName)));
		}

		for(int i = 0; i < EnemiesBribeList.Count; i++)
		{
			PlayerPrefs.SetInt("Checkpoint" + EnemiesBribeList[i].PrefName, PlayerPrefs.GetInt((EnemiesBribeList[i].PrefName)));
		}
		
		for(int i = 0; i < CoinsList.Count; i++)
		{
			PlayerPrefs.SetInt("Checkpoint" + CoinsList[i].PrefName, PlayerPrefs.GetInt((CoinsList[i].PrefName)));
		}
		
		// Burst energy gets its own checkpoint copies by name because it is not in the lists.
		PlayerPrefs.SetFloat("CheckpointTempMaxBurstEnergy",PlayerPrefs.GetFloat("TempMaxBurstEnergy"));
		PlayerPrefs.SetFloat("CheckpointTempCurrBurstEnergy",PlayerPrefs.GetFloat("TempCurrBurstEnergy"));
	}
	
	/// <summary>
	/// Restores working keys from their Checkpoint-prefixed copies, then overwrites the player
	/// stats with the Check* keys. It also restores burst energy and inventory and loads the scene
	/// stored in CheckPointScene. CurrentFile plays no part here.
	/// </summary>
	public void CheckpointLoadFunction() {
	    for(int i = 0; i < PrefList.Count; i++)
	    {
	        PlayerPrefs.SetInt(PrefList[i].PrefName, PlayerPrefs.GetInt("Checkpoint" + PrefList[i].PrefName));
	    }
		
		for(int i = 0; i < EnemiesList.Count; i++)
		{
			PlayerPrefs.SetInt(EnemiesList[i].PrefName, PlayerPrefs.GetInt("Checkpoint" + EnemiesList[i].PrefName));
		}

		for(int i = 0; i < EnemiesBribeList.Count; i++)
		{
			PlayerPrefs.SetInt(EnemiesBribeList[i].PrefName, PlayerPrefs.GetInt("Checkpoint" + EnemiesBribeList[i].PrefName));
		}
		
		for(int i = 0; i < CoinsList.Count; i++)
		{
			PlayerPrefs.SetInt(CoinsList[i].PrefName, PlayerPrefs.GetInt("Checkpoint" + CoinsList[i].PrefName));
		}
		
		// These writes run after the list loop, so for these keys the Check* value replaces the
		// value just restored; TempPlayerPower ends equal to CheckPlayerPower whatever
		// CheckpointTempPlayerPower held.
		PlayerPrefs.SetInt("TempPlayerPower", PlayerPrefs.GetInt("CheckPlayerPower"));
		PlayerPrefs.SetInt("TempMaxStamina", PlayerPrefs.GetInt("CheckMaxStamina"));
		PlayerPrefs.SetInt("TempTotalExp", PlayerPrefs.GetInt("CheckTotalExp"));
		PlayerPrefs.SetInt("TempLevelExp", PlayerPrefs.GetInt("CheckLevelExp"));
		PlayerPrefs.SetInt("TempRequiredExp", PlayerPrefs.GetInt("CheckRequiredExp"));
		PlayerPrefs.SetInt("TempPlayerLevel", PlayerPrefs.GetInt("CheckPlayerLevel"));
		PlayerPrefs.SetInt("TempMaxHealth", PlayerPrefs.GetInt("CheckMaxHealth"));
		PlayerPrefs.SetInt("TempCurrHealth", PlayerPrefs.GetInt("CheckCurrHealth"));
		PlayerPrefs.SetInt("TempPlayerStatus", PlayerPrefs.GetInt("CheckPlayerStatus"));
		PlayerPrefs.SetInt("TempMaxPotions", PlayerPrefs.GetInt("CheckMaxPotions"));
		PlayerPrefs.SetInt("TempMaxRunners", PlayerPrefs.GetInt("CheckMaxRunners"));
		PlayerPrefs.SetInt("TempPlayerMoney", PlayerPrefs.GetInt("CheckPlayerMoney"));
		PlayerPrefs.SetInt("CanUseMrHandy", PlayerPrefs.GetInt("CheckCanUseMrHandy"));
		PlayerPrefs.SetInt("ActiveMrHandy", PlayerPrefs.GetInt("CheckActiveMrHandy"));
		PlayerPrefs.SetInt("MrHandyLife", PlayerPrefs.GetInt("CheckMrHandyLife"));
		PlayerPrefs.SetInt("UnbrokenShield", PlayerPrefs.GetInt("CheckUnbrokenShield"));
		PlayerPrefs.SetInt("TempShieldDurability", PlayerPrefs.GetInt("CheckShieldDurability"));
		PlayerPrefs.SetInt("CanUseShield1", PlayerPrefs.GetInt("CheckCanUseShield1"));
		PlayerPrefs.SetInt("CanUseShield2", PlayerPrefs.GetInt("CheckCanUseShield2"));
		PlayerPrefs.SetInt("CanUseShield3", PlayerPrefs.GetInt("CheckCanUseShield3"));
		PlayerPrefs.SetInt("CanUseShield4", PlayerPrefs.GetInt("CheckCanUseShield4"));
		PlayerPrefs.SetInt("PlayerDrunkness", PlayerPrefs.GetInt("CheckPlayerDrunkness"));
		
		PlayerPrefs.SetFloat("TempMaxBurstEnergy",PlayerPrefs.GetFloat("CheckpointTempMaxBurstEnergy"));
		PlayerPrefs.SetFloat("TempCurrBurstEnergy",PlayerPrefs.GetFloat("CheckpointTempCurrBurstEnergy"));
		
		// The same order applies to the count: the loop set TempInventorySlots from
		// CheckpointTempInventorySlots, and this line replaces it with CheckInventorySlots.
		PlayerPrefs.SetInt("TempInventorySlots", PlayerPrefs.GetInt("CheckInventorySlots"));
		
		if (PlayerPrefs.GetInt("CheckInventorySlots") > 0) {
			// j holds the count read once, so the loop copies CheckInventorySlot0 up to
			// CheckInventorySlot(j-1); with j = 2 it copies slots 0 and 1.
			for (int j = PlayerPrefs.GetInt("CheckInventorySlots"), i = 0; i < j; i++) {
				PlayerPrefs.SetInt("TempInventorySlot" + i, PlayerPrefs.GetInt("CheckInventorySlot" + i));
			}
		}
		// The working countdown takes the temp value, which the save methods set to 0.
		PlayerPrefs.SetFloat("CameraCountdownVal",PlayerPrefs.GetFloat("TempCameraCountdownVal"));
		// PastScene gets the literal text "CheckSpawnPoint", not the value stored under the
		// CheckSpawnPoint key.
		PlayerPrefs.SetString("PastScene","CheckSpawnPoint");
		
		// Only the y component of gravity is forced, and x and z are kept.
		if (Physics.gravity.y != -0.92f) {
			Physics.gravity = new Vector3(Physics.gravity.x, -0.92f, Physics.gravity.z);
		}
		
		// ActiveCheckPhone is cleared before the scene loads, while ActiveCheckpoint keeps the
		// value the list loop restored.
		PlayerPrefs.SetInt("ActiveCheckPhone",0);
		// GetString returns an empty string when CheckPointScene was never written; a new game
		// also writes it as empty.
		Application.LoadLevel(PlayerPrefs.GetString("CheckPointScene"));
	}
	
	//test destroy the file
	
	public void FileDeleteFunction() {
		//clean the interested pref e reset the save
		for(int i = 0; i < PrefList.Count; i++)
	    {
	        // Writes each PrefList default into its slot key, so loading this slot afterwards
	        // gives new-game flag values instead of the zeros an unsaved slot returns. Enemy,
	        // bribe and coin slot keys, burst energy, inventory and camera slot keys are left
	        // unchanged. CurrentFile is the field as last set, not re-read here.
	        PlayerPrefs.SetInt(PrefList[i].PrefName + "File" + CurrentFile, PrefList[i].PrefValue);
	    }
		// The file name is cleared only when the loaded scene is named "Main Menu".
		if (Application.loadedLevelName == "Main Menu") {
			PlayerPrefs.SetString("FileName" + CurrentFile, string.Empty);
		}
		// The slot's save scene becomes empty, the same state that a new game writes.
		PlayerPrefs.SetString("File" + CurrentFile + "SaveScene", string.Empty);
	}
}
