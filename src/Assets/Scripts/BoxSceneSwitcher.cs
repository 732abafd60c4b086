/*
 * Acts as a scene exit trigger that fires on the first player contact. On contact it saves prefs,
 * records PastScene, takes the player out of normal control and keeps them moving while a
 * full-screen overlay fades in. Once the overlay is opaque, it loads NextScene after 0.3 s. The
 * player's state at contact picks the carry routine: Climbing keeps climbing, Interacting uses
 * NoClimbCarry2M, and any other state uses NoClimbCarryM. Touched gates the fade, the carrying and
 * the overlay drawing.
 */
using UnityEngine;
using System.Collections;

public class BoxSceneSwitcher : MonoBehaviour {
	
	public string NextScene;
	public float Waiter;
	private bool Saved;
	/// <summary>
	/// Set once on first contact and never reset.
	/// </summary>
	private bool Touched;
	public Texture2D Filter;
	private Texture2D GuiFilter;
	private Color GuiColor;
	private int ScrWid;
	private int ScreHei;
	private Matrix4x4 matrix;
	private bool CarryOn;
	private Explore_Movement CanCarryOn;
	/// <summary>
	/// Player state captured at contact; CarringOn uses it to choose the carry routine.
	/// </summary>
	private Explore_Movement.Player_States PrevStater;
	/// <summary>
	/// True when the player was at or below this trigger's y at contact, so the climb carry moves
	/// upward.
	/// </summary>
	private bool ClimbUpping;
	private tk2dSpriteAnimator Minator;
	/// <summary>
	/// Clip that was playing at contact; ClimbCarryM keeps it playing.
	/// </summary>
	private string Animer;
	private GameObject PlayerS;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// When set, a grounded player stays in place playing idle instead of running onward.
	/// </summary>
	public bool StillX;
	
	[SerializeField]
	private bool SpecialPastScene;
	[SerializeField]
	private string SpecialSceneName;
	
	void OnTriggerEnter(Collider Scenert){
		if(Scenert.gameObject.tag == "Player"){
			if(Touched == false){
				// Disabling the collider at once stops further contacts from re-entering this
				// block.
				this.collider.enabled = false;
				PlayerTempprefSaver.PrefSaver();
				Touched = true;
				PlayerS = Scenert.gameObject;
				CanCarryOn = PlayerS.GetComponent<Explore_Movement>();
				Minator = PlayerS.GetComponent<tk2dSpriteAnimator>();
				Animer = Minator.CurrentClip.name;
				PrevStater = CanCarryOn.Over_State;
				if(CanCarryOn.gameObject.transform.position.y > this.transform.position.y){
					ClimbUpping = false;
				}else{
					ClimbUpping = true;
				}
				CanCarryOn.Over_State = Explore_Movement.Player_States.Other;
				Explore_Movement.InputType CameranagaSam = Explore_Movement.InputType.MouseAndKey;
				Trackingtong.CheckIfControllerConnectedM(ref CameranagaSam);
				// PastScene is the current scene name, or SpecialSceneName when SpecialPastScene
				// is set.
				if(!SpecialPastScene){
					PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
				}else{
					PlayerPrefs.SetString("PastScene", SpecialSceneName);
				}
				TimerTime = Time.time;
			}
		}
	}
	
	IEnumerator WaitToLoad(){ 
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel(NextScene);
		
	}
	private float TimerTime;
	public float FractionOf1;
	void Start () {
		CarryOn = false;
		Touched = false;
		Saved = false;
		GuiFilter = Filter;
		GuiColor.a = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		ScrWid = Screen.width;
		ScreHei = Screen.height;
		float DesiredHeight = 768.0f;
		float DesiredWidth = 1024.0f;
		matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / DesiredWidth, Screen.height / DesiredHeight, 1.0f));
		if(Touched){
			if(!Saved){
				Saved = true;
			}
		}
		if(Touched){
			Trackingtong.LerpVolToZeroM(GuiColor.a);
			if(GuiColor.a < 1f){
				// Adds 1/70 per frame, so the overlay is opaque after about 70 frames. From then
				// on, each frame starts another WaitToLoad until the load takes effect.
				GuiColor.a = GuiColor.a + (1f / 70f);
			}
			if(GuiColor.a >= 1f){
				StartCoroutine(WaitToLoad());
			}
			

		}
		
		
		CarringOn();
	}
	void MakePlayerFallM(){
	}
	
	void OnGUI(){
		GUI.depth = 0;
		// The tint is applied every frame, but the texture is drawn only after contact.
		GUI.color = GuiColor;
		switch(Touched){
			case false:
			break;
			case true:
				GUI.DrawTexture(new Rect(0f + 0 ,0f + 0, Screen.width, Screen.height),GuiFilter);
			break;
		}
	}
	
	void CarringOn(){
		if(Touched){
			if(PrevStater == Explore_Movement.Player_States.Climbing){
				ClimbCarryM();
			}else if(PrevStater == Explore_Movement.Player_States.Interacting){
				NoClimbCarry2M();
			}else{
				NoClimbCarryM();
			}
		}
	}

	void ClimbCarryM(){
		Trackingtong.MakeAnimPlay(Minator, Animer);
		Vector3 MoveVector = Vector3.zero;
		if(ClimbUpping){
			// Uses the player's Values[4] as climb speed, with the sign from ClimbUpping. Setting
			// both MovementVector and the rigidbody velocity keeps the two in agreement.
			MoveVector.y = CanCarryOn.Values[4].ParamValue;
		}else{
			MoveVector.y = -CanCarryOn.Values[4].ParamValue;
		}
		CanCarryOn.MovementVector = MoveVector;
		CanCarryOn.rigidbody.velocity = MoveVector;
	}
	
	void NoClimbCarryM(){
		// Starts from the current rigidbody velocity so an airborne player keeps falling
		// naturally.
		Vector3 MoveVector = CanCarryOn.gameObject.rigidbody.velocity;
		if(CanCarryOn.GroundBelow){
			if(StillX){
				if(CanCarryOn.right){
					if(!Minator.IsPlaying("R Idle")){
						Minator.Play("R Idle");
					}
				}
				if(CanCarryOn.left){
					if(!Minator.IsPlaying("L Idle")){
						Minator.Play("L Idle");
					}
				}
			}else{
				if(CanCarryOn.right){
					if(!Minator.IsPlaying("R Run")){
						Minator.Play("R Run");
					}
					// The speed is half of Movement_Speed: a value of 20 moves the player 10 units
					// per second along world x.
					PlayerS.transform.Translate(Vector3.right * ((CanCarryOn.Movement_Speed / 10) * 5) * Time.deltaTime , Space.World);
				}
				if(CanCarryOn.left){
					if(!Minator.IsPlaying("L Run")){
						Minator.Play("L Run");
					}
					PlayerS.transform.Translate(Vector3.right * -((CanCarryOn.Movement_Speed / 10) * 5) * Time.deltaTime , Space.World);
				}
			}
			// Once the player has been grounded, CarryOn zeroes vertical velocity on every later
			// frame.
			if(!CarryOn){
				CarryOn = true;
			}
		}else{
			// Only in the scene "Island Volcano Climb 1" does leaving the ground clear CarryOn,
			// letting the player fall again.
			if(CarryOn == true && Application.loadedLevelName == "Island Volcano Climb 1"){
				CarryOn = false;
			}
			// In water, y velocity is pushed toward gravity * AvityMult * Values[62]. It drops by
			// JumpReductor * Values[64] when above that value and rises by JumpReductor *
			// Values[67] when below. Out of water, y drops by JumpReductor per frame until it
			// reaches gravity * AvityMult.
			if(CanCarryOn.InWater){
				if(MoveVector.y > (Physics.gravity.y * CanCarryOn.AvityMult) * CanCarryOn.Values[62].ParamValue){
					MoveVector.y -= CanCarryOn.JumpReductor * CanCarryOn.Values[64].ParamValue;
				}
				if(MoveVector.y < (Physics.gravity.y * CanCarryOn.AvityMult) * CanCarryOn.Values[62].ParamValue){
					MoveVector.y += CanCarryOn.JumpReductor * CanCarryOn.Values[67].ParamValue;
				}
			}else if(MoveVector.y > Physics.gravity.y * CanCarryOn.AvityMult){
				MoveVector.y -= CanCarryOn.JumpReductor;
			}
			if(CanCarryOn.right){
				if(!Minator.IsPlaying("R Jump D")){
					Minator.Play("R Jump D");
				}
			}
			if(CanCarryOn.left){
				if(!Minator.IsPlaying("L Jump D")){
					Minator.Play("L Jump D");
				}
			}
		}
		if(CarryOn){
			MoveVector.y = 0;
		}
		CanCarryOn.MovementVector = MoveVector;
		CanCarryOn.rigidbody.velocity = MoveVector;
	}
	
	/// <summary>
	/// Same as NoClimbCarryM except that CarryOn never zeroes the vertical velocity, so a landed
	/// player can still fall.
	/// </summary>
	void NoClimbCarry2M(){
		Vector3 MoveVector = CanCarryOn.gameObject.rigidbody.velocity;
		if(CanCarryOn.GroundBelow){
			if(StillX){
				if(CanCarryOn.right){
					if(!Minator.IsPlaying("R Idle")){
						Minator.Play("R Idle");
					}
				}
				if(CanCarryOn.left){
					if(!Minator.IsPlaying("L Idle")){
						Minator.Play("L Idle");
					}
				}
			}else{
				if(CanCarryOn.right){
					if(!Minator.IsPlaying("R Run")){
						Minator.Play("R Run");
					}
					PlayerS.transform.Translate(Vector3.right * ((CanCarryOn.Movement_Speed / 10) * 5) * Time.deltaTime , Space.World);
				}
				if(CanCarryOn.left){
					if(!Minator.IsPlaying("L Run")){
						Minator.Play("L Run");
					}
					PlayerS.transform.Translate(Vector3.right * -((CanCarryOn.Movement_Speed / 10) * 5) * Time.deltaTime , Space.World);
				}
			}
			if(!CarryOn){
				CarryOn = true;
			}
		}else{
			if(CarryOn == true && Application.loadedLevelName == "Island Volcano Climb 1"){
				CarryOn = false;
			}
			if(CanCarryOn.InWater){
				if(MoveVector.y > (Physics.gravity.y * CanCarryOn.AvityMult) * CanCarryOn.Values[62].ParamValue){
					MoveVector.y -= CanCarryOn.JumpReductor * CanCarryOn.Values[64].ParamValue;
				}
				if(MoveVector.y < (Physics.gravity.y * CanCarryOn.AvityMult) * CanCarryOn.Values[62].ParamValue){
					MoveVector.y += CanCarryOn.JumpReductor * CanCarryOn.Values[67].ParamValue;
				}
			}else if(MoveVector.y > Physics.gravity.y * CanCarryOn.AvityMult){
				MoveVector.y -= CanCarryOn.JumpReductor;
			}
			if(CanCarryOn.right){
				if(!Minator.IsPlaying("R Jump D")){
					Minator.Play("R Jump D");
				}
			}
			if(CanCarryOn.left){
				if(!Minator.IsPlaying("L Jump D")){
					Minator.Play("L Jump D");
				}
			}
		}
		CanCarryOn.MovementVector = MoveVector;
		CanCarryOn.rigidbody.velocity = MoveVector;
	}
}
