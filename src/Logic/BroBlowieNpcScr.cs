using UnityEngine;

/// <summary>
/// Talkable NPC. Talking saves RequestedHelpPref, then the NPC fades out. Start hides it unless
/// EnablingPref matches, or once help was already requested.
/// </summary>
public class BroBlowieNpcScr : MonoBehaviour {
	//Objects!
	public GameObject TalkIcon;
	//Preferences!
	public PrefsBuilderScript EnablingPref;
	public PrefsBuilderScript RequestedHelpPref;
	
	//Dialog script Bit
	private DialogScript Dialogger;
	
	//Fading Bro Away Bit
	public string FadingAnim;
	public float FadeTime;
	private float StartTime;
	private float MaxTime;
	public Light FrontLight;
	private float FrontIntent;
	public Light BackLight;
	private float BackIntent;
	
	//Trigger Bit
	private bool PlayerHere;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	
	//Other Bit
	public Staters CurrState;
	

	
	//Functions when Colliding with this Trigger gameObject
	void OnTriggerEnter (Collider Detektor) {
		//Check if colliding object is player
		if (Detektor.gameObject.tag == "Player") {
			//checking for null and assigning
			if (Explorer == null) {
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			PlayerHere = true;
		}
	}
	/// <summary>
	/// Sets PlayerHere again every step while the player stays inside.
	/// </summary>
	void OnTriggerStay (Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			//checking for null and assigning
			if (Explorer == null) {
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			PlayerHere = true;
		}
	}
	void OnTriggerExit (Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			PlayerHere = false;
		}
	}
	
	
	void Start () {
		//Check if Enabling Pref is right one and put gameObject to false if not
		if (PlayerPrefs.GetInt(EnablingPref.PrefName) != EnablingPref.PrefValue) {
			gameObject.SetActive(false);
		}
		//Check if requesting Help Pref is right already and put gameObject to false is so
		else if (PlayerPrefs.GetInt(RequestedHelpPref.PrefName) == RequestedHelpPref.PrefValue) {
			gameObject.SetActive(false);
		}
		//Doing the stuff if you haven't
		else {
			Dialogger = GetComponent<DialogScript>();

			FrontIntent = FrontLight.intensity;
			BackIntent = BackLight.intensity;

			CurrState = Staters.Idle;
		}
	}
	
	//Uber Bit
	void Update () {
		UberM();
	}
	
	//Uber state function
	private void UberM() {
		switch (CurrState) {
			case Staters.Idle : IdleM(); break;
			case Staters.Talking : TalkingM(); break;
			case Staters.Fading : FadingM(); break;
		}
	}

	//Fading Stuff
	private void FadingM () {
		//Checking if time reached end;
		float TimeNow = Time.time;
		if (TimeNow > MaxTime) {
			//restting player back to normal
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			gameObject.SetActive(false);
		}//Fading gameobject slowly
		else {
			// With StartTime 5, FadeTime 2 and the time at 6, the sprite alpha and both lights are
			// at half.
			float Factura = Mathf.InverseLerp(StartTime, MaxTime, TimeNow);
			tk2dSprite Spritter = GetComponent<tk2dSprite>();
			Color Cloak = Spritter.color;
			Cloak.a = Mathf.Lerp(1,0,Factura);
			Spritter.color = Cloak;
			FrontLight.intensity = Mathf.Lerp(FrontIntent,0,Factura);
			BackLight.intensity = Mathf.Lerp(BackIntent,0,Factura);
		}
	}
	
	//Function for Talking stuff
	private void TalkingM () {
		//Check if dialog is over
		if (!Dialogger.enabled) {
			//Pick the fadeout animation
			GetComponent<tk2dSpriteAnimator>().Play(FadingAnim);
			//Keep player interacting while fading
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			//Setting Time Keepers
			StartTime = Time.time;
			MaxTime = FadeTime + StartTime;
			CurrState = Staters.Fading;
		}
	}
	/// <summary>
	/// Talking needs the player inside, exploring and grounded. Only the two listed input types can
	/// start a talk.
	/// </summary>
	private void IdleM () {
		//Displaying Idle Icon
		Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
		
		//Check for Talking possibilities
		if (PlayerHere && Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded) {
			switch (Explorer.CurrentInput) {
			case Explore_Movement.InputType.MouseAndKey : if (Input.GetKeyDown(KeyCode.Return) && PlayerHere) TalkPressM(); break;
			case Explore_Movement.InputType.PcController : if (Input.GetButtonDown("joystick button 2") && PlayerHere) TalkPressM(); break;
			}
		}
	}
	private void TalkPressM () {
		//Setting Player to inactive
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		//Setting Player facing the good direction
		if (PlayerS.transform.position.x >= transform.position.x) {
			Explorer.left = true;
			Explorer.right = false;
		} else {
			Explorer.left = false;
			Explorer.right = true;
			GetComponent<tk2dSprite>().FlipX = true;
		}
		//Going Into Talking Mode
		Dialogger.enabled = true;
		// The pref is saved when the talk starts, so leaving mid-dialog still hides the NPC on the
		// next Start.
		CurrState = Staters.Talking;
		//Set Request Help to true
		PlayerPrefs.SetInt(RequestedHelpPref.PrefName, RequestedHelpPref.PrefValue);
	}
	
	//Enumerator for THings
	public enum Staters {
		Idle,
		Talking,
		Fading
	}
}
