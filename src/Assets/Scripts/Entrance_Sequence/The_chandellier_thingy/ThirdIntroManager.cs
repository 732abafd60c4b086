/*
 * Runs a scripted scene as a per-frame state machine. Update calls UberM, which hands each frame
 * to the handler for CurrState, and the handlers and coroutines move CurrState forward. The flow
 * starts in Idle, which freezes the hero and turns the camera to ConvoObjt. InCombat then opens a
 * minion's dialog and runs two simulated attacks. Falling comes once WaitToFall drops the
 * chandelier, and Fell plays the hero's death and then hands control to Player. AwaitingPlayer and
 * Talking follow, after which the component disables itself. The flags Start2 and Start4 to Start7
 * make the per-frame handlers start each one-shot step once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThirdIntroManager : MonoBehaviour {
	
	/// <summary>
	/// In the order the scene moves through them; ShowingPick, HoldingPick, LeavingPick and Done
	/// have empty cases in UberM, so the scene stops advancing in them.
	/// </summary>
	public enum ManagerStates{Idle, InCombat, Falling, Fell, AwaitingPlayer, Talking,
		Done, ShowingPick, HoldingPick, LeavingPick}
	public ManagerStates CurrState;
	/// <summary>
	/// Used here to play one-shot sounds on a secondary source and to shake the camera.
	/// </summary>
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// Index 0 is played on the chandelier landing and index 1 at the squish frame, so the list
	/// needs at least two entries.
	/// </summary>
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

	
	public GameObject Hero; public GameObject HeroBlood;
	private Explore_Movement HeroExplore;
	private tk2dSpriteAnimator HeroAmminator;
	/// <summary>
	/// Squished keeps the squish sound in FellM to one play; Start3 is the guard DeathDelgator
	/// checks before starting WaitToPlayer.
	/// </summary>
	private bool Squished, Start3;
	/// <summary>
	/// The hero's y, captured the first frame he is grounded in InCombat and then re-applied every
	/// frame to pin him vertically.
	/// </summary>
	private float HeroY;
	
	public GameObject ConvoObjt;
	public GameObject HeroCorpse;
	
	
	/// <summary>
	/// World y the chandelier is snapped to on the frame it lands.
	/// </summary>
	public float ChandellY;
	
	public GameObject[] Minions;
	/// <summary>
	/// Filled in Start with the same indices as Minions; a minion without EnemyHealthPointsScript
	/// leaves a null slot.
	/// </summary>
	private EnemyHealthPointsScript[] MinionsHelath;
	
	public TheChandellierScr Chandellier;
	public GameObject ChandelObjt;
	public GameObject ChainLocker, Chainer;
	public Character_Follow CameraMan;
	public GameObject Player;
	
	private DialogScript Dialogger;
	public GameObject FinalObj, LosTerrybles;
	
	public Texture2D WhiteFilter;
	private bool DrawWhite, Start2, Start4, Start5, Start6, Start7;
	
	/// <summary>
	/// Acts only in AwaitingPlayer: the Player-tagged object entering is put into Interacting and
	/// the DialogScript is enabled, which TalkingM then waits on.
	/// </summary>
	void OnTriggerEnter(Collider Detektor)
	{
		if(CurrState == ManagerStates.AwaitingPlayer 
		   && Detektor.gameObject.tag == "Player")
		{
			Detektor.gameObject.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.enabled = true;
			CurrState =ManagerStates.Talking;
		}
	}
	
	/// <summary>
	/// Overwrites any CameraMan set in the inspector; HeroCorpse copies the hero's scales so the
	/// later swap in WaitToPlayer keeps the same size.
	/// </summary>
	void Start()
	{
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		HeroExplore = Hero.GetComponent<Explore_Movement>();
		HeroAmminator = Hero.GetComponent<tk2dSpriteAnimator>();
		HeroCorpse.transform.localScale = Hero.transform.localScale;
		HeroCorpse.GetComponent<tk2dSprite>().scale = Hero.GetComponent<tk2dSprite>().scale;
		MinionsHelath = new EnemyHealthPointsScript[Minions.Length];
		for(int i = 0; i < Minions.Length; i++)
		{MinionsHelath[i] = Minions[i].GetComponent<EnemyHealthPointsScript>();}
		ChandelObjt = Chandellier.gameObject;
		Dialogger = GetComponent<DialogScript>();
	}
	
	void Update()
	{UberM();}
	
	/// <summary>
	/// Covers the whole screen with WhiteFilter while DrawWhite is set, giving the flash from
	/// DrawWhiter.
	/// </summary>
	void OnGUI()
	{
		if(DrawWhite)
		{GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), WhiteFilter);}
	}
	
	void UberM()
	{
		switch(CurrState)
		{
		case ManagerStates.Idle:
			IdleM();
			break;
			
		case ManagerStates.InCombat:
			InCombatM();
			break;
			
		case ManagerStates.Falling:
			FallingM();
			break;
			
		case ManagerStates.Fell:
			FellM();
			break;
			
		case ManagerStates.AwaitingPlayer:
			AwaitingPlayerM();
			break;
			
		case ManagerStates.Talking:
			TalkingM();
			break;
			
		case ManagerStates.ShowingPick:
			break;
			
		case ManagerStates.HoldingPick:
			break;
			
		case ManagerStates.LeavingPick:
			break;
			
		case ManagerStates.Done:
			break;
		}
	}
	
	/// <summary>
	/// A disabled DialogScript means the conversation has ended; disabling this component stops
	/// Update, so no later state is ever handled.
	/// </summary>
	void TalkingM()
	{
		if(Dialogger.enabled == false)
		{
			LosTerrybles.SetActive(true);
			FinalObj.SetActive(true);
			enabled = false;
		}
	}
	
	/// <summary>
	/// Covers the dialog being enabled by something other than OnTriggerEnter.
	/// </summary>
	void AwaitingPlayerM()
	{
		if(Dialogger.enabled == true)
		{CurrState = ManagerStates.Talking;}
	}
	
	/// <summary>
	/// Called every frame in Fell: the squish sound waits for the named death frame, and the hero
	/// is moved to Other and the music faded the first frame only.
	/// </summary>
	void FellM()
	{
		if(Hero.GetComponent<tk2dSprite>().CurrentSprite.name == "Hero Death 14" 
		   && Squished == false)
		{
			Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);
			Squished = true;
		}
		if(HeroExplore.Over_State != Explore_Movement.Player_States.Other)
		{
			HeroExplore.Over_State = Explore_Movement.Player_States.Other;
			GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().
				CurrState = MusicBoxScript.BoxesState.Fading;
		}

		// Plain assignment replaces any earlier handler, so repeating it every frame still leaves
		// exactly one callback.
		Hero.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = DeathDelgator;
	}
	
	void DeathDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if(Start3 == false)
		{StartCoroutine(WaitToPlayer());}
	}
	
	
	/// <summary>
	/// After 5 seconds, control and camera pass from Hero to Player, who is frozen in Shocked
	/// facing right; 4 seconds later Player may explore, the hero is swapped for the corpse at his
	/// position, music stops and the trigger starts listening.
	/// </summary>
	IEnumerator WaitToPlayer()
	{
		yield return new WaitForSeconds(5);
		Hero.GetComponent<AudioListener>().enabled = false;
		Player.SetActive(true);
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
		Player.GetComponent<Explore_Movement>().InteractState = Explore_Movement.InteractingStates.Shocked;
		Player.GetComponent<Explore_Movement>().right = true;
		Player.GetComponent<Explore_Movement>().left = false;
		CameraMan.PlayerObject = Player;
		CameraMan.Character_Pos = Player;
		CameraMan.Deeper = Player.GetComponent<Explore_Movement>();
		CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
		yield return new WaitForSeconds(4);
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
		HeroCorpse.transform.position = Hero.transform.position;
		Hero.SetActive(false);
		HeroCorpse.SetActive(true);
		GameObject.FindGameObjectWithTag("MusicBox").audio.Stop();
		GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().
			BattleSoul.Stop();
		CurrState = ManagerStates.AwaitingPlayer;
	}
	
	/// <summary>
	/// The gravity check makes the release happen once; it clears every minion's AttackLimiter,
	/// sets the hero attacking and moves to Falling. If gravity is already on, the state stays
	/// unchanged.
	/// </summary>
	IEnumerator WaitToFall()
	{
		yield return new WaitForSeconds(0.7f);
		if(ChandelObjt.rigidbody.useGravity == false)
		{
			foreach(EnemyHealthPointsScript Enems in MinionsHelath)
			{Enems.AttackLimiter = 0;}
			HeroExplore.IsAttacking = true;
			ChandelObjt.rigidbody.useGravity = true;
			CurrState = ManagerStates.Falling;
		}
	}

	/// <summary>
	/// Turns the white overlay on for 0.15 seconds and stops the music source at the same moment.
	/// </summary>
	IEnumerator DrawWhiter()
	{
		DrawWhite = true;
		GameObject.FindGameObjectWithTag("MusicBox").audio.Stop();
		yield return new WaitForSeconds(0.15f);
		DrawWhite = false;
	}
	
	/// <summary>
	/// Runs every frame in Falling; while the chandelier is not down, the hero is held in
	/// Interacting with the HUD hidden.
	/// </summary>
	void FallingM()
	{
		if(Chandellier.Killed)
		{
			// Runs every frame in which Killed is set, so DeadEnemyScript is re-enabled on every
			// minion each time.
			foreach(EnemyHealthPointsScript MinionHealth in MinionsHelath)
			{MinionHealth.GetComponent<DeadEnemyScript>().enabled = true;}
		}
		// Landing branch; it runs once because the state becomes Fell at its end.
		if(Chandellier.Feel)
		{
			Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
			StartCoroutine(DrawWhiter());
			ChandelObjt.transform.position = new Vector3(ChandelObjt.transform.position.x,
			                                             ChandellY, 
			                                             ChandelObjt.transform.position.z);
			ChainLocker.GetComponent<tk2dSprite>().SetSprite("Chain Lever Unlocked");
			Chainer.SetActive(false);
			Hero.transform.position += Hero.transform.forward * 0.0001f;
			Hero.collider.enabled = false;
			HeroExplore.Battle_HUD.SetActive(false);
			Hero.GetComponent<tk2dSpriteAnimator>().Play("Hero Death");
			// Blood goes 0.163 below the hero's pivot, and the hero is then lowered by 0.138, so
			// the blood ends 0.025 below him.
			HeroBlood.transform.position = new Vector3(Hero.transform.position.x, 
			                                           Hero.transform.position.y - 0.163f, 
			                                           Hero.transform.position.z);
			HeroBlood.SetActive(true);
			Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
			Trackingtong.ShakeTheCamM();
			Hero.GetComponent<GuiCharacterElements>().enabled = false;
			Hero.GetComponent<GuiCharacterElements2>().enabled = false;
			Hero.GetComponent<GuiCharacterElements3>().enabled = false;
			Hero.transform.position = new Vector3(Hero.transform.position.x, 
			                                           Hero.transform.position.y - 0.138f, 
			                                           Hero.transform.position.z);	
			// GetComponentsInChildren includes the root's own Transform, which is why the loop
			// skips it.
			Transform[] NotThis = ChandelObjt.GetComponentsInChildren<Transform>();
			tk2dSpriteAnimator[] Animated = ChandelObjt.GetComponentsInChildren<tk2dSpriteAnimator>();
			// Every child without a sprite animator is hidden, and each animator found under the
			// chandelier is started.
			foreach(Transform Chiluns in NotThis)
			{
				if(Chiluns != ChandelObjt.transform
				   && Chiluns.gameObject.GetComponent<tk2dSpriteAnimator>() == false)
				{Chiluns.gameObject.SetActive(false);}
			}
			foreach(tk2dSpriteAnimator Amin in Animated)
			{Amin.Play();}
			GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().
				CurrState = MusicBoxScript.BoxesState.Fading;
			CurrState = ManagerStates.Fell;	
		}
		else
		{
			HeroExplore.Over_State = Explore_Movement.Player_States.Interacting;
			HeroExplore.Battle_HUD.SetActive(false);
		}
	}
	
	/// <summary>
	/// Two rounds: after 1 second, if minion 0's dialog is closed, its AttackLimiter is reset and
	/// the hero attacks for 0.1 seconds. After a final second, Start7 lets InCombatM start the
	/// fall, about 3.2 seconds in all.
	/// </summary>
	IEnumerator CombatSimul()
	{
		yield return new WaitForSeconds(1);
		if(Minions[0].GetComponent<DialogScript>().enabled == false)
		{
			MinionsHelath[0].AttackLimiter = 0;
			HeroExplore.IsAttacking = true;
		}
		yield return new WaitForSeconds(0.1f);
		HeroExplore.IsAttacking = false;
		yield return new WaitForSeconds(1);
		if(Minions[0].GetComponent<DialogScript>().enabled == false)
		{
			MinionsHelath[0].AttackLimiter = 0;
			HeroExplore.IsAttacking = true;
		}
		yield return new WaitForSeconds(0.1f);
		HeroExplore.IsAttacking = false;
		yield return new WaitForSeconds(1);
		Start7 = true;
	}
	
	void InCombatM()
	{
		// Pins the hero to the height he first touched ground at.
		if(HeroExplore.GroundBelow == true && Start4 == false)
		{
			HeroY = Hero.transform.position.y;
			Start4 = true;
		}
			
		if(Start4)
		{
			Hero.transform.position = new Vector3(Hero.transform.position.x, 
				                                      HeroY, 
				                                      Hero.transform.position.z);
		}
		
		// Opens minion 0's dialog if it is closed; if it is already open, Start5 stays false until
		// it closes, and it is then reopened. CombatSimul starts on the next frame after Start5 is
		// set.
		if(Start5 == false)
		{
			if(Minions[0].GetComponent<DialogScript>().enabled == false)
			{
				Minions[0].GetComponent<DialogScript>().enabled = true;
				Start5 = true;
			}
		}
		else if(Start6 == false)
		{
			StartCoroutine(CombatSimul());
			Start6 = true;
		}
			
		// Waits for CombatSimul to finish and the minion's dialog to close, then starts WaitToFall
		// once.
		if(Start2 == false && Start7 && Minions[0].GetComponent<DialogScript>().enabled == false 
		   && Start5 == true)
		{
			StartCoroutine(WaitToFall());
			HeroExplore.Over_State = Explore_Movement.Player_States.Interacting;
			Start2 = true;
		}
	}
	
	void IdleM()
	{
		// A Fighting hero is demoted to Interacting, so the freeze below also happens if the scene
		// starts mid-fight.
		if(HeroExplore.Over_State == Explore_Movement.Player_States.Fighting)
		{HeroExplore.Over_State = Explore_Movement.Player_States.Interacting;}
		if(HeroExplore.Over_State == Explore_Movement.Player_States.Interacting
		   && HeroExplore.GroundBelow)
		{
			HeroExplore.left = true;
			HeroExplore.right = false;
			HeroExplore.Battle_HUD.SetActive(false);
			HeroExplore.IsAttacking = true;
			Hero.rigidbody.velocity = Vector3.zero;
			Hero.rigidbody.useGravity = false;
			Hero.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			HeroExplore.enabled = false;
			Hero.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			// Halves the capsule height, for example 2 to 1; this runs once because the state
			// leaves Idle on the same frame.
			Hero.GetComponent<CapsuleCollider>().height = Hero.GetComponent<CapsuleCollider>().height * 0.5f;
			HeroExplore.Over_State = Explore_Movement.Player_States.Other;
			GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().
				CurrState = MusicBoxScript.BoxesState.Exploring;
			CameraMan.OtherToFollow = ConvoObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			CurrState =ManagerStates.InCombat;
		}
	}
}
