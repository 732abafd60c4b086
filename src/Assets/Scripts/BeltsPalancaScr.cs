/*
 * A lever the player can use while standing in its trigger. While Idle it shows the action icon
 * and waits for Return, or joystick button 2 on a PC controller, from a grounded, exploring
 * player. A press locks the player into Interacting, sets Switcher on each linked
 * LabBeltsManagerScr and shakes the camera. It also toggles its own sprite between SpriteName1 and
 * SpriteName2, then copies the resulting name onto every other lever sprite. After ShakeTime plus
 * one second, the player returns to Exploring. Start fills the lookup arrays that the press relies
 * on.
 */
using UnityEngine;

public class BeltsPalancaScr : MonoBehaviour
{
	public enum Staters
	
	{
		Idle, Using,
	
	}
	
	public GameObject Icon;
	/// <summary>
	/// Set by enter and stay, cleared on exit; the player reference is cached from the first Player
	/// collider seen.
	/// </summary>
	bool PlayerHere;
	public string SpriteName1;
	public string SpriteName2;
	
	public GameObject[] Levers;
	tk2dSprite[] LeverSpritters;
	public GameObject[] Belts;
	LabBeltsManagerScr[] BeltManagers;
	
	tk2dSprite Spritter;
	GameObject PlayerS;
	Explore_Movement Explorer;
	
	public float ShakeOffset;
	public float ShakeTime;
	public AnimationCurve ShakeCurve;
	
	public Staters CurrState;
	float Maxtime;
	
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player") {
			
			if (Explorer == null) {
				
				PlayerS = Detektor.gameObject;
				
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			
			PlayerHere = true;
		}
	}
	void OnTriggerStay(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player") {
			
			if (Explorer == null) {
				
				PlayerS = Detektor.gameObject;
				
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			
			PlayerHere = true;
		}
	}
	void OnTriggerExit(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player") {
			
			PlayerHere = false;
		}
	}
	
	void Start()
	{
		Spritter = GetComponent<tk2dSprite>();
		ScriptsFillerM();
		
	}
	
	
	// Update is called once per frame
	void Update()
	{
		UberM();
	}
	
	void UberM()
	{
		
		switch (CurrState) {
			
		case Staters.Idle:
			
			Trackingtong.ActionIconEnabler(Icon, PlayerHere);
			
			IdleM();
			
			break;
			
		case Staters.Using:
			
			Trackingtong.ActionIconEnabler(Icon, false);
			
			UsingM();
			
			break;
		}
		
		
	}
	
	void UsingM()
	{
		
		if (Time.time > Maxtime) {
			
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			CurrState = Staters.Idle;
		}
	}
	
	void IdleM()
	{
		
		// PlayerHere is tested first, so Explorer is only read after a trigger handler has filled
		// it in.
		if (PlayerHere && Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded) {
			
			// PsController has no branch, so with that input the lever cannot be pulled.
			switch (Explorer.CurrentInput) {
				
			case Explore_Movement.InputType.MouseAndKey :

				if (Input.GetKeyDown(KeyCode.Return)) {
					
					EnterPressM();
				}
				
				break;
				
			case Explore_Movement.InputType.PcController:
				
				if (Input.GetButtonDown("joystick button 2")) {
					
					EnterPressM();
				}
				
				break;
				
			}
			
		}
		
	}
	
	void EnterPressM()
	{
		
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		
		// The lever stays in Using for one second longer than the camera shake.
		Maxtime = ShakeTime + 1f + Time.time;
		
		CurrState = Staters.Using;
		
		BeltsSwitchingM();
		Trackingtong.ShakeTheCamM(ShakeOffset, ShakeTime, ShakeCurve);
		
		// If the current sprite matches neither name, it is left as is, and the levers still
		// receive that current name.
		if (Spritter.CurrentSprite.name == SpriteName1) {
			
			Spritter.SetSprite(SpriteName2);
			
		} else if (Spritter.CurrentSprite.name == SpriteName2) {
			
			Spritter.SetSprite(SpriteName1);
		}
		
		
		MakeLeversSpritters(Spritter.CurrentSprite.name);
	}
	
	void BeltsSwitchingM()
	{
		
		for (int i = 0; i < BeltManagers.Length; i++) {
			
			BeltManagers[i].Switcher = true;
		}
		
	}
	void MakeLeversSpritters(string Spritter)
	{
		if (Levers.Length > 0) {
			
			for (int i = 0; i < Levers.Length; i++) {
				
				LeverSpritters[i].SetSprite(Spritter);
			}
		}
		
	}
	
	void ScriptsFillerM()
	{
		
		// For each belt, the inner loop stores its manager in the first empty slot. When every
		// belt has a manager, belt i lands in slot i. A belt with none leaves its slot empty for
		// the next belt to take.
		BeltManagers = new LabBeltsManagerScr[Belts.Length];
		
		for (int i = 0; i < Belts.Length; i++) {
			
			for (int j = 0; j < Belts.Length; j++) {
				
				if (BeltManagers[j] == null) {
					
					BeltManagers[j] = Belts[i].GetComponentInChildren<LabBeltsManagerScr>();
					
					break;
				}
			}
		}
		
		LeverSpritters = new tk2dSprite[Levers.Length];
		
		for (int i = 0; i < Levers.Length; i++) {
			
			LeverSpritters[i] = Levers[i].GetComponent<tk2dSprite>();
		}
	}


}
