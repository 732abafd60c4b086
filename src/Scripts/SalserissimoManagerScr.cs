/*
 * Runs the back-side fight as a timed state machine. MakeBackStateM stores a state together with
 * the time it ends, and Update switches to the next state only after that time. Dancing alternates
 * with random slashes. MakeEatingM, called from outside with an item id, interrupts this with
 * Eating, which leads either through Hurting and Falling to Enterable, or to a slash.
 * PlayerSpewingM raises FightDamageLevel and restarts the dance until the level passes 3, when the
 * fight stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class SalserissimoManagerScr : MonoBehaviour {
	//Salserissimo's back dances, slashes, and eats what falls in it. A chilli burns it till it falls and the back opens (Enterable).
	//Inside, the countdown runs; at zero the player is spewed out through the back door and Salserissimo is one damage level worse.
	
	public enum BackCombatStates{
		Inactive,
		Enterable,
		Insided,
		Dancing,
		Eating,
		Falling,
		Hurting,
		SlashingH,
		SlashingV,
	}
	
	public enum InsidesStates{
		FirstIn,
		FirstIn2,
		SecondIn,
		ThirdIn,
	}
	
	public enum CameraStates{
		Normal,
		InBigCombat,
	}
	
	public enum OverCombatStates{
		Fighting,
		FinalFalling,
	}
	
	public BackCombatStates CurrBackState;
	public InsidesStates CurrInsideState;
	public InsidesStates PreInsideState;
	public CameraStates CameraMode;
	public OverCombatStates OverCombatState;
	
	public GameObject BackSmokeManager;
	
	public int FightDamageLevel;
	
	public SalserisimoEnterDoorScr BackDoor;
	
	//Values[0] dance time, [1] eat time, [2] hurt time, [3] fall time, [4] time the back stays open, [5] slash time, [6] slash damage, [7] slash push force
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	GameObject PlayerS;
	Character_Follow CameraMan;
	float StateTime;
	bool ChilliEaten;
	bool Slashed;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void Start () {
		CameraMan = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
		CameraMode = CameraStates.InBigCombat;
		OverCombatState = OverCombatStates.Fighting;
		// Indices 0 to 7 of Values are read across the states, so it needs at least eight entries.
		MakeDancingM();
	}
	
	void Update () {
		// Until a player is found, each frame only searches and returns, so no transition happens
		// even if StateTime has passed.
		if(PlayerS == null){
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			return;
		}
		
		// The door and the smoke are only updated while the door reports Idling; in its other
		// states they keep their last values.
		if(BackDoor.CurrState == SalserisimoEnterDoorScr.TeleporterStates.Idling){
			//The back can only be entered while it's open
			BackDoor.enabled = CurrBackState == BackCombatStates.Enterable;
			
			// The smoke comes back in every active state outside Salserissimo, so StopSmokingM
			// only keeps it off while the state is Insided or Inactive.
			if(CurrBackState != BackCombatStates.Insided && CurrBackState != BackCombatStates.Inactive && BackSmokeManager.activeInHierarchy == false){
				BackSmokeManager.SetActive(true);
			}
		}
		
		// After the final fall, only the door and smoke part above still runs.
		if(OverCombatState == OverCombatStates.FinalFalling){
			return;
		}
		
		if(CameraMode == CameraStates.InBigCombat){
			CameraMan.OtherToFollow = gameObject;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		}
		
		// StateTime is an absolute time. For example, entering Dancing at t=10 with Values[0]=3
		// holds it until Time.time reaches 13.
		if(Time.time < StateTime){
			return;
		}
		
		// States without a case here, such as Insided and Inactive, stay until outside code
		// changes them.
		switch(CurrBackState){
		case BackCombatStates.Dancing:
			// The int Random.Range excludes its upper bound, so 0 to 999 out of 0 to 1999 picks
			// the horizontal slash half the time.
			MakeSlashingM(Random.Range(0, 2000) < 1000 ? BackCombatStates.SlashingH : BackCombatStates.SlashingV);
			break;
		case BackCombatStates.SlashingH:
		case BackCombatStates.SlashingV:
			MakeDancingM();
			break;
		case BackCombatStates.Eating:
			if(ChilliEaten){
				MakeBackStateM(BackCombatStates.Hurting, Values[2].ParamValue);
			}else{
				// A non-chilli item ends in a horizontal slash instead of opening the back.
				MakeSlashingM(BackCombatStates.SlashingH);
			}
			break;
		case BackCombatStates.Hurting:
			MakeBackStateM(BackCombatStates.Falling, Values[3].ParamValue);
			break;
		case BackCombatStates.Falling:
			MakeBackStateM(BackCombatStates.Enterable, Values[4].ParamValue);
			break;
		case BackCombatStates.Enterable:
			MakeDancingM();
			break;
		}
	}
	
	void MakeBackStateM(BackCombatStates ToState, float Timer){
		StateTime = Time.time + Timer;
		CurrBackState = ToState;
	}
	
	void MakeDancingM(){
		MakeBackStateM(BackCombatStates.Dancing, Values[0].ParamValue);
	}
	
	void MakeSlashingM(BackCombatStates Slash){
		Slashed = false;
		MakeBackStateM(Slash, Values[5].ParamValue);
	}
	
	public void MakeEatingM(int ItemId){
		ItemDatabase Database = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
		// ItemId indexes ItemsCompendium directly.
		ChilliEaten = Database.ItemsCompendium[ItemId].TypeOfItem == ItemAspects.ItemType.Chilli;
		MakeBackStateM(BackCombatStates.Eating, Values[1].ParamValue);
	}
	
	public void SlashDetectionM(){
		// Slashed is cleared as each slash starts, so only the first call per slash hurts the
		// player.
		if(Slashed){
			return;
		}
		Slashed = true;
		
		// Pushes away from Salserissimo on x. The horizontal slash throws the player mostly
		// sideways (Sider, 0.3) and the vertical one mostly up (0.3·Sider, 1), with damage taken
		// as Values[6] rounded.
		float Sider = (PlayerS.transform.position.x >= transform.position.x) ? 1f : -1f;
		if(CurrBackState == BackCombatStates.SlashingH){
			PlayerDamageAndToss2(Mathf.RoundToInt(Values[6].ParamValue), new Vector3(Sider, 0.3f, 0), Values[7].ParamValue);
		}else{
			PlayerDamageAndToss2(Mathf.RoundToInt(Values[6].ParamValue), new Vector3(Sider * 0.3f, 1f, 0), Values[7].ParamValue);
		}
	}
	
	public void PlayerDamageAndToss2(int Damage, Vector3 PushVector, float PushForce){
		// The target comes from PlayerFindingMethod3, not from the cached PlayerS.
		Trackingtong.PlayerDamageAndToss(Trackingtong.PlayerFindingMethod3(), Damage, PushVector, PushForce);
	}
	
	public void StartCountdownM(){
		SalserissimoCountdownScr Countdown = GetComponent<SalserissimoCountdownScr>();
		// Toggling the component off and on makes Unity fire its disable and enable callbacks
		// again, even if it was already enabled.
		Countdown.enabled = false;
		Countdown.enabled = true;
	}
	
	public void StopSmokingM(){
		BackSmokeManager.SetActive(false);
	}
	
	public void PlayerSpewingM(){
		FightDamageLevel++;
		
		// The door is switched on here, outside the Enterable gate in Update, so the teleport out
		// can run from inside.
		BackDoor.enabled = true;
		BackDoor.ToLights = SalserisimoEnterDoorScr.TransitionerLights.NormalLights;
		BackDoor.MakeTeleportation(BackDoor.transform.position);
		
		// Starting from 0, the first three spews resume dancing and the fourth ends the fight.
		if(FightDamageLevel > 3){	//The door knows four insides, no more.
			OverCombatState = OverCombatStates.FinalFalling;
			CurrBackState = BackCombatStates.Inactive;
			// The defeat is stored in PlayerPrefs, so it outlasts the scene.
			PlayerPrefs.SetInt("SalserissimoDefeated", 1);
		}else{
			MakeDancingM();
		}
	}
}
