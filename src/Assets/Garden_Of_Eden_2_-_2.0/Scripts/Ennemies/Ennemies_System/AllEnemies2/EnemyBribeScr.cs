/*
 * Turns an enemy into a peaceful, talkable NPC once it has been paid enough during combat, and
 * keeps it that way across loads through PlayerPrefs. Awake caches the health and conversation
 * components, keeps conversation off, records per-type start values, and reapplies the peaceful
 * setup at once if the saved flag is 1. Update runs a small state machine on Currstate: Idle moves
 * to Incombat when EnemyHealthPointsScript reports combat, Incombat tests BribeSoFar against
 * BribeAmount, and Bribed eases the enemy each frame. MakePeacefulM is the shared end point for
 * both the load path and the in-combat path.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyBribeScr : MonoBehaviour
{
	/// <summary>
	/// Conversation component on the same object; it stays disabled and its talk icon hidden until
	/// MakePeacefulM enables it.
	/// </summary>
	private NpcConversationScript NpcScr;
	/// <summary>
	/// Supplies the enemy type, combat flags, animation names and the per-type tuning values that
	/// are read by index below.
	/// </summary>
	private EnemyHealthPointsScript EnemScr;
	public bool UnBribeable;
	/// <summary>
	/// The bribe completes when BribeSoFar &gt;= BribeAmount, so a BribeAmount of 0 completes on
	/// the first Incombat frame.
	/// </summary>
	public float BribeAmount,BribeSoFar;
	/// <summary>
	/// Update has no branch for Talking, so nothing runs from Update while in that state.
	/// </summary>
	public Staters Currstate;
	/// <summary>
	/// Index 0 holds the home y, set in Awake for Battys, PartyGhost and DavidBlowie. Index 1 holds
	/// the home x, set when they are made peaceful. Those types need at least two entries.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public enum Staters{Idle,Incombat,Bribed,Talking}
	/// <summary>
	/// PlayerPrefs key set to 1 on a successful bribe, built as the spawn key plus "Bribed", e.g.
	/// "Cave3" gives "Cave3Bribed"; it is also the only key the conversation checks.
	/// </summary>
	public string EnemyBribePref;
	public enum DialoggersTypes{SameAsFight,OtherDialog}
	/// <summary>
	/// SameAsFight copies this object's DialogScript lines into the conversation; OtherDialog
	/// leaves the conversation's own dialogs untouched.
	/// </summary>
	public DialoggersTypes DiagType;
	/// <summary>
	/// Fraction of the enemy's GivenEXP awarded for a bribe; GivenEXP 40 at 0.35 gives 14.
	/// </summary>
	[Range(0f,1f)]
	public float ExpMult = 0.35f;
	/// <summary>
	/// The order matters: both components must be cached before EnemsPerCaseStartM and
	/// MakePeacefulM use them, and the saved-flag check comes last so a bribed enemy is set up
	/// fully on load.
	/// </summary>
	void Awake()
	{
		Currstate = Staters.Idle;
		EnemScr = GetComponent<EnemyHealthPointsScript>();
		NpcScr = GetComponent<NpcConversationScript>();
		NpcScr.enabled = false;
		NpcScr.TalkIcon.SetActive(false);
		// Captures the starting height before anything moves the enemy; the bribed hover later
		// eases back to it.
		EnemsPerCaseStartM();
		if(GetComponent<EnemyNoRespawn>())
		{
			EnemyBribePref = GetComponent<EnemyNoRespawn>().EnemySpawnPref + "Bribed";
		}
		// GetInt returns 0 for a missing key, so an enemy that was never bribed stays hostile.
		if(PlayerPrefs.GetInt(EnemyBribePref) == 1)
		{
			MakePeacefulM();
		}
	}
	void Start()
	{
	}
	/// <summary>
	/// Only the three hovering types store anything here, their spawn y, which BribedPerCaseMoverM
	/// uses as the target height.
	/// </summary>
	void EnemsPerCaseStartM()
	{
		switch (EnemScr.TypeOfEnemy)
		{
			case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.AntRovers:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.PvtSalty:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Larvies:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Battys:
				Values[0].ParamValue = transform.position.y;
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.PartyGhost:
				Values[0].ParamValue = transform.position.y;
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:
				Values[0].ParamValue = transform.position.y;
				break;
		}
	}
	void Update()
	{
		switch (Currstate)
		{
			case Staters.Idle:
					IdleM();
				break;
			case Staters.Incombat:
					InCombatM();
				break;
			case Staters.Bribed:
					BribedM();
				break;
		}
	}
	/// <summary>
	/// Runs every frame while bribed; it is the only per-frame behaviour after the bribe.
	/// </summary>
	void BribedM()
	{
		BribedPerCaseMoverM();
	}
	/// <summary>
	/// Each moving case lerps a fixed fraction of the remaining distance per frame, not scaled by
	/// Time.deltaTime. With a fraction of 0.1 and 10 units to go, it moves 1 unit, then 0.9, and so
	/// on. The fraction comes from a per-type slot in EnemScr.Values.
	/// </summary>
	void BribedPerCaseMoverM()
	{
		Vector3 NewPos = new Vector3();
		switch (EnemScr.TypeOfEnemy)
		{
			case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
				// Mothys only hovers while combat is flagged, easing its y to the player's
				// combat-start y plus the offset in EnemScr.Values[15].
				if(EnemScr.InCombat)
				{
					NewPos = transform.position;
					NewPos = Vector3.Lerp
						(transform.position,new Vector3(NewPos.x,EnemScr.PlayerStartCombatPos.y + EnemScr.Values[15].ParamValue,NewPos.z),EnemScr.Values[4].ParamValue);
					transform.position = NewPos;
				}
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.AntRovers:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.PvtSalty:
				if(EnemScr.InCombat)
				{
					// PvtSalty stops its particles and, in combat, snaps y to where combat
					// started.
					EnemScr.BlowParticles.particleSystem.Stop();
					NewPos = transform.position;
						// A CombatStartPos with any zero component is treated as not yet set, and
						// the position is left as it is.
						if(EnemScr.SettedPlayerStartPos && EnemScr.CombatStartPos.x != 0f && EnemScr.CombatStartPos.y != 0f && EnemScr.CombatStartPos.z != 0f)
						{
							NewPos = new Vector3(NewPos.x, EnemScr.CombatStartPos.y,NewPos.z);
						}
						transform.position = NewPos;
				}
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Larvies:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Battys:
				NewPos = transform.position;
				// Eases back to the home x recorded at bribe time and the home y recorded in
				// Awake, keeping z.
				NewPos = Vector3.Lerp(transform.position,new Vector3(Values[1].ParamValue,Values[0].ParamValue,NewPos.z),EnemScr.Values[6].ParamValue);
				transform.position = NewPos;
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.ItzySpider:
				// Velocity is cleared so physics does not pull the spider away while it is bribed.
				if(rigidbody.velocity != Vector3.zero)
				{
					rigidbody.velocity = Vector3.zero;
				}
				EnemScr.ItzyRotterM();
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.PartyGhost:
				NewPos = transform.position;
				NewPos = Vector3.Lerp(transform.position,new Vector3(Values[1].ParamValue,Values[0].ParamValue,NewPos.z),EnemScr.Values[8].ParamValue);
				transform.position = NewPos;
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:
				// DavidBlowie is held still like the spider and then eases home using the rate in
				// EnemScr.Values[16].
				if(rigidbody.velocity != Vector3.zero)
				{
					rigidbody.velocity = Vector3.zero;
				}
				NewPos = transform.position;
				NewPos = Vector3.Lerp(transform.position,new Vector3(Values[1].ParamValue,Values[0].ParamValue,NewPos.z),EnemScr.Values[16].ParamValue);
				transform.position = NewPos;
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Zompos:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Monkan:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.ElDuro:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Volcarilla:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Volcanoid:
				break;
		}
	}
	/// <summary>
	/// Per-type cleanup: it hides the blow particles for Mothys and PvtSalty, and detaches the
	/// spider's talk icon.
	/// </summary>
	void EnemPerCaseDisablerM()
	{
		switch (EnemScr.TypeOfEnemy)
		{
			case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
				if(EnemScr.BlowParticles.activeInHierarchy)
				{
					EnemScr.BlowParticles.SetActive(false);
				}
				EnemScr.BlowParticles.particleSystem.Stop();
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.AntRovers:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.PvtSalty:
				if(EnemScr.BlowParticles.activeInHierarchy)
				{
					EnemScr.BlowParticles.SetActive(false);
				}
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Larvies:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Battys:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.ItzySpider:
				// Detaching the icon stops it following the spider's rotation. It is placed 0.15
				// above the spider and at -2 on z from it.
				NpcScr.TalkIcon.transform.parent = null;
				NpcScr.TalkIcon.transform.rotation = Quaternion.Euler(Vector3.zero);
				NpcScr.TalkIcon.transform.position = transform.position + new Vector3(0,0.15f,-2);
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.PartyGhost:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Zompos:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Monkan:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.ElDuro:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Volcarilla:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Volcanoid:
				break;
		}
	}
	/// <summary>
	/// A Monkan can only be bribed while in the Prepping combat state; every other type can be
	/// bribed in any combat state.
	/// </summary>
	void InCombatM()
	{
			if(BribeSoFar >= BribeAmount)
			{
				bool IsFine = false;
				if(EnemScr.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Monkan)
				{
					if(EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Prepping)
					{
						IsFine = true;
					}
				}
				else
				{
					IsFine = true;
				}
				if(IsFine)
				{
					// The flag is saved before anything else, so Awake restores the peaceful state
					// on the next load.
					UnityEngine.PlayerPrefs.SetInt(EnemyBribePref,1);
					// The player is found by the exact object name, so this fails if the spawned
					// player object has another name.
					PlayerExperienceTracker whosTrack = UnityEngine.GameObject.Find("Main Character(Clone)").GetComponent<PlayerExperienceTracker>();
					DeadEnemyScript ThisEnemData = GetComponent<DeadEnemyScript>();
					ThisEnemData.Trackingtong.MakeMusicReduxM(true);
					// Experience is only given below the enemy's level cap, and level and total XP
					// rise by the same rounded amount.
					if(whosTrack.PlayerLevel < ThisEnemData.CapForXP)
					{
						whosTrack.LevelEXP += Mathf.RoundToInt(ThisEnemData.GivenEXP*ExpMult);
						whosTrack.TotalEXP += Mathf.RoundToInt(ThisEnemData.GivenEXP*ExpMult);
						ThisEnemData.Trackingtong.MakeExpNumbers(ThisEnemData.Trackingtong.PlayerFindingMethod3(),Mathf.RoundToInt(ThisEnemData.GivenEXP*ExpMult).ToString());
					}
					// The battle is ended on the camera and on the player before this enemy
					// switches to peaceful.
					UnityEngine.GameObject.FindWithTag("MainCamera").GetComponent<CombatEnderEffectScr>().enabled = true;
					EnemScr.Player.GetComponent<Explore_Movement>().BattleEnderM();
					MakePeacefulM();
				}
			}
			// This also runs in the frame a bribe completes. Bribed survives only if
			// EnemScr.InCombat is still true at this point; otherwise the state becomes Idle.
			if(!EnemScr.InCombat)
			{
				Currstate = Staters.Idle;
			}
	}
	void IdleM()
	{
		if(EnemScr.InCombat)
		{
			Currstate = Staters.Incombat;
		}
	}
	/// <summary>
	/// Picks the idle animation and facing for a peaceful enemy. In combat it faces the player via
	/// PlayerRight and stores that in NpcScr.LookingTo; out of combat it reuses the stored
	/// LookingTo. Most types map right to Anims[0] and left to Anims[1], but PvtSalty and
	/// PartyGhost use the reverse mapping.
	/// </summary>
	void MakeEnemPlayM()
	{
		switch (EnemScr.TypeOfEnemy)
		{
			case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas:
				if(EnemScr.InCombat)
				{
					// Stops the delayed secondary action if the enemy was mid-hurt when made
					// peaceful.
					if(EnemScr.CurrCombatState==EnemyHealthPointsScript.CombatStates.Hurting)
					{
						EnemScr.Trackington.StopDelayedSecondary();
					}
					if(EnemScr.PlayerRight)
					{
						MakeAnimatorPlayFromAnimsM(0);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
					}
					else
					{
						MakeAnimatorPlayFromAnimsM(1);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
					}
				}
				else
				{
					switch (NpcScr.LookingTo)
					{
						case NpcConversationScript.SpriteLookingTo.Left:
							MakeAnimatorPlayFromAnimsM(1);
							break;
						case NpcConversationScript.SpriteLookingTo.Right:
							MakeAnimatorPlayFromAnimsM(0);
							break;
					}
				}
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
				if(EnemScr.InCombat)
				{
					if(EnemScr.CurrCombatState==EnemyHealthPointsScript.CombatStates.Hurting)
					{
						EnemScr.Trackington.StopDelayedSecondary();
					}
					if(EnemScr.PlayerRight)
					{
						MakeAnimatorPlayFromAnimsM(0);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
					}
					else
					{
						MakeAnimatorPlayFromAnimsM(1);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
					}
				}
				else
				{
					switch (NpcScr.LookingTo)
					{
						case NpcConversationScript.SpriteLookingTo.Left:
							MakeAnimatorPlayFromAnimsM(1);
							break;
						case NpcConversationScript.SpriteLookingTo.Right:
							MakeAnimatorPlayFromAnimsM(0);
							break;
					}
				}
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.AntRovers:
				if(EnemScr.InCombat)
				{
					if(EnemScr.PlayerRight)
					{
						MakeAnimatorPlayFromAnimsM(0);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
					}
					else
					{
						MakeAnimatorPlayFromAnimsM(1);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
					}
				}
				else
				{
					switch (NpcScr.LookingTo)
					{
						case NpcConversationScript.SpriteLookingTo.Left:
							MakeAnimatorPlayFromAnimsM(1);
							break;
						case NpcConversationScript.SpriteLookingTo.Right:
							MakeAnimatorPlayFromAnimsM(0);
							break;
					}
				}
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.PvtSalty:
				if(EnemScr.InCombat)
				{
					if(EnemScr.PlayerRight)
					{
						MakeAnimatorPlayFromAnimsM(1);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
					}
					else
					{
						MakeAnimatorPlayFromAnimsM(0);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
					}
				}
				else
				{
					switch (NpcScr.LookingTo)
					{
						case NpcConversationScript.SpriteLookingTo.Left:
							MakeAnimatorPlayFromAnimsM(0);
							break;
						case NpcConversationScript.SpriteLookingTo.Right:
							MakeAnimatorPlayFromAnimsM(1);
							break;
					}
				}
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Larvies:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Battys:
				// Records the home x now; the home y was recorded in Awake.
				Values[1].ParamValue = transform.position.x;
				MakeAnimatorPlayFromAnimsM(0);
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.ItzySpider:
				NpcScr.TalkIcon.transform.parent = null;
				NpcScr.TalkIcon.transform.rotation = Quaternion.Euler(Vector3.zero);
				NpcScr.TalkIcon.transform.position = transform.position + new Vector3(0,0.15f,-2);
				MakeAnimatorPlayFromAnimsM(0);
				// Scales the box each time this runs; MakePeacefulM later turns this box into the
				// trigger.
				GetComponent<BoxCollider>().size *= 1.2f;
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Zompos:
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:
				Values[1].ParamValue = transform.position.x;
				// Turns off DavidBlowie's suction effects, including its helper script and stamina
				// bar.
				EnemScr.BlowParticles.SetActive(false);
				GetComponent<BlowieSuckingHelperScr>().enabled = false;
				GetComponent<BlowieSuckingHelperScr>().StaminaBarObjt.SetActive(false);
				if(EnemScr.InCombat)
				{
					if(EnemScr.PlayerRight)
					{
						MakeAnimatorPlayFromAnimsM(0);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
					}
					else
					{
						MakeAnimatorPlayFromAnimsM(1);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
					}
				}
				else
				{
					switch (NpcScr.LookingTo)
					{
						case NpcConversationScript.SpriteLookingTo.Left:
							MakeAnimatorPlayFromAnimsM(1);
							break;
						case NpcConversationScript.SpriteLookingTo.Right:
							MakeAnimatorPlayFromAnimsM(0);
							break;
					}
				}
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.PartyGhost:
				Values[1].ParamValue = transform.position.x;
				if(EnemScr.InCombat)
				{
					if(EnemScr.PlayerRight)
					{
						MakeAnimatorPlayFromAnimsM(1);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
					}
					else
					{
						MakeAnimatorPlayFromAnimsM(0);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
					}
				}
				else
				{
					switch (NpcScr.LookingTo)
					{
						case NpcConversationScript.SpriteLookingTo.Left:
							MakeAnimatorPlayFromAnimsM(0);
							break;
						case NpcConversationScript.SpriteLookingTo.Right:
							MakeAnimatorPlayFromAnimsM(1);
							break;
					}
				}
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Monkan:
				if(EnemScr.InCombat)
				{
					if(EnemScr.PlayerRight)
					{
						MakeAnimatorPlayFromAnimsM(0);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
					}
					else
					{
						MakeAnimatorPlayFromAnimsM(1);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
					}
				}
				else
				{
					switch (NpcScr.LookingTo)
					{
						case NpcConversationScript.SpriteLookingTo.Left:
							MakeAnimatorPlayFromAnimsM(1);
							break;
						case NpcConversationScript.SpriteLookingTo.Right:
							MakeAnimatorPlayFromAnimsM(0);
							break;
					}
				}
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.Volcarilla:
				if(EnemScr.InCombat)
				{
					if(EnemScr.PlayerRight)
					{
						MakeAnimatorPlayFromAnimsM(0);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
					}
					else
					{
						MakeAnimatorPlayFromAnimsM(1);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
					}
				}
				else
				{
					switch (NpcScr.LookingTo)
					{
						case NpcConversationScript.SpriteLookingTo.Left:
							MakeAnimatorPlayFromAnimsM(1);
							break;
						case NpcConversationScript.SpriteLookingTo.Right:
							MakeAnimatorPlayFromAnimsM(0);
							break;
					}
				}
				break;
			case EnemyHealthPointsScript.TypesOfEnemies.ElDuro:
				if(EnemScr.InCombat)
				{
					if(EnemScr.PlayerRight)
					{
						MakeAnimatorPlayFromAnimsM(0);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
					}
					else
					{
						MakeAnimatorPlayFromAnimsM(1);
						NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
					}
				}
				else
				{
					switch (NpcScr.LookingTo)
					{
						case NpcConversationScript.SpriteLookingTo.Left:
							MakeAnimatorPlayFromAnimsM(1);
							break;
						case NpcConversationScript.SpriteLookingTo.Right:
							MakeAnimatorPlayFromAnimsM(0);
							break;
					}
				}
				break;
		}
		// Any current sound is always stopped; the enemy stays silent when it has no IdleSound,
		// and otherwise loops that sound.
		audio.Stop();
		if(EnemScr.IdleSound != null)
		{		
			audio.clip = EnemScr.IdleSound;
			audio.loop = true;
			audio.Play();
		}
	}
	/// <summary>
	/// Plays EnemScr.Anims[ToPlay] by clip name, but only if that clip is not already playing, so
	/// repeated calls do not restart it.
	/// </summary>
	void MakeAnimatorPlayFromAnimsM(int ToPlay)
	{
		tk2dSpriteAnimator Animmer = GetComponent<tk2dSpriteAnimator>();
		if(!Animmer.IsPlaying(EnemScr.Anims[ToPlay].Text))
		{
			Animmer.Play(EnemScr.Anims[ToPlay].Text);
		}
	}
	/// <summary>
	/// Called from Awake for an enemy saved as bribed, and from InCombatM on a new bribe. It needs
	/// BonusValues, EnemyNoRespawn, DialogScript (for SameAsFight), both colliders and a Rigidbody
	/// on the object. Clearing the tag and layer takes it out of anything that looks for enemies by
	/// tag or layer.
	/// </summary>
	void MakePeacefulM()
	{
		transform.tag = "Untagged";
		gameObject.layer= 0;
		GetComponent<EnemyHealthPointsScript>().enabled = false;
		GetComponent<EnemyHealthPointsScript>().StopAllCoroutines();
		GetComponent<BonusValues>().enabled = false;
		GetComponent<BonusValues>().StopAllCoroutines();
		GetComponent<EnemyNoRespawn>().enabled = false;
		GetComponent<EnemyNoRespawn>().StopAllCoroutines();
		// Runs after the health script is disabled; it only reads that script's fields, so this
		// order is fine.
		MakeEnemPlayM();
		// The conversation is limited to the single bribe key.
		NpcScr.PrefListToCheck = new string[1];
		NpcScr.PrefListToCheck[0] = EnemyBribePref;
		switch (DiagType)
		{
			case DialoggersTypes.SameAsFight:
				// Replaces every existing dialog entry with one built from the fight dialogs.
				NpcScr.DialogsArray.Clear();
				NpcScr.DialogsArray.Add(new DialogPrefChooserScript());
				NpcScr.DialogsArray[0].Dialogs = GetComponent<DialogScript>().Dialogs;
				break;
			case DialoggersTypes.OtherDialog:
				break;
		}
		// Gravity is turned off and the solid capsule is swapped for a trigger box, so the enemy
		// stays put and no longer blocks movement.
		rigidbody.useGravity=false;
		GetComponent<CapsuleCollider>().enabled = false;
		GetComponent<BoxCollider>().enabled = true;
		GetComponent<BoxCollider>().isTrigger = true;
		// Conversation is enabled last, and setting Bribed makes Update start the per-type easing.
		NpcScr.enabled = true;
		Currstate = Staters.Bribed;
	}
}
