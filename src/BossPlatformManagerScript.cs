/*
 * Drives a boss-arena lift through three states held in CurrBossPlatformState. It descends at
 * DownSpeed to LowPos, waits for a grounded player to press the interact input and then switches
 * to ToState, or ascends at UpSpeed. Trigger events set PlayerHere, which gates the interact input
 * and toggles the action icon while standing by. A PlayerPrefs key named by FirstTalkPref marks a
 * first visit: while it is 1 the player is paused and the camera follows them down, and on landing
 * a dialog starts and the key is cleared to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossPlatformManagerScript : MonoBehaviour {
	
	public GameObject Platform;
	
	public tk2dSpriteAnimator[] Dusters;
	
	public Rigidbody PlatformBody;
	
	public Vector3 LowPos;
	public float DownSpeed;
	public float UpSpeed;
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// A second helper instance, used only to toggle the action icon.
	/// </summary>
	private PlayerTrackingFunctions Commander = new PlayerTrackingFunctions();
	
	private GameObject PlayerS;
	
	private Explore_Movement PlayerExplorer;
	
	private bool PlayerHere;
	
	private bool Inactive;
	
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
	
	public GameObject ActionSprite;
	
	public string FirstTalkPref;
	
	/// <summary>
	/// Starting in Descending makes the lift move down as soon as the scene runs.
	/// </summary>
	public BossPlatformStates CurrBossPlatformState = BossPlatformStates.Descending;
	/// <summary>
	/// State entered when the player interacts; choosing Descending also plays the landing clip.
	/// </summary>
	public BossPlatformStates ToState;
	public enum BossPlatformStates{ Descending, StandingBy, Ascending}
	
	
	private void OnTriggerEnter(Collider Detektor){
		if (Detektor.gameObject == PlayerS){
			PlayerHere = true;
		}
	}

	private void OnTriggerExit(Collider Detektor){
		if (Detektor.gameObject == PlayerS){
			PlayerHere = false;
		}
	}
	
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt("CastleNightTimeOn") == 1){
			Inactive = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
			// Runs every frame, so the paused state is reapplied for as long as the first-visit
			// key stays 1.
			PlayerSFillerMethod();

		
		switch (CurrBossPlatformState){
			
			case BossPlatformStates.Descending:
				Commander.ActionIconEnabler(ActionSprite, false);
				DescendingPlatformMethod();
				break;
			
			case BossPlatformStates.StandingBy:
				Commander.ActionIconEnabler(ActionSprite, PlayerHere);
				StandByPlatformMethod();
				break;
			
			case BossPlatformStates.Ascending:
				Commander.ActionIconEnabler(ActionSprite, false);
				AscendingPlatformMethod();
				break;
		}
	}
	
	private void PlayerSFillerMethod(){
	    if (PlayerS == null){
			PlayerS = GameObject.Find("Main Character(Clone)");
		}
	    if (PlayerS != null){
		    PlayerExplorer = PlayerS.GetComponent<Explore_Movement>();
		    if (PlayerPrefs.GetInt(FirstTalkPref) == 1){
				PlayerExplorer.Over_State = Explore_Movement.Player_States.Paused;
			}



		}
	
	}
	
	//CLASS FUNCTIONS
	
	
	
	private void DescendingPlatformMethod(){
		// Above the low point, the first frame sets the downward velocity; later frames that read
		// exactly that speed play the looping clip.
		if (Platform.transform.position.y > LowPos.y){
			
			if (PlayerPrefs.GetInt(FirstTalkPref) == 1){
				PlayerExplorer.InteractState = Explore_Movement.InteractingStates.Normal;
				Character_Follow MainCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
					MainCam.OtherDistance = MainCam.Explore_Distance;
					MainCam.HeighForOther = MainCam.Heigh_for_Explore;
					if (PlayerS != null){
						MainCam.OtherToFollow = PlayerS;
						MainCam.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			}
		}
		
			if (PlatformBody.velocity.y != -DownSpeed){
				PlatformBody.velocity = new Vector3(0, -DownSpeed, 0);
			}
			else{
				Trackingtong.PlayLoopedOnSpecific(audio, AuClips[0].Clip);
			}
		}
		else if (Platform.transform.position.y <= LowPos.y){
			// Landing work runs only on the first frame at or below LowPos, because it zeroes the
			// velocity this test checks. It stops the loop, plays the landing clip, starts the
			// dust animations and moves to StandingBy.
			if (PlatformBody.velocity.y != 0){

				PlatformBody.velocity = Vector3.zero;

				Trackingtong.AuSourceStopper(audio);
				Trackingtong.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
	

				foreach (tk2dSpriteAnimator Dust in Dusters){
					Dust.Play();
				}
				
				if (PlayerPrefs.GetInt(FirstTalkPref) == 1){
				    Character_Follow MainCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
					MainCam.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

					GetComponent<DialogScript>().enabled = true;
					PlayerExplorer.Over_State = Explore_Movement.Player_States.Interacting;
					PlayerExplorer.InteractState = Explore_Movement.InteractingStates.Normal;
					
					PlayerPrefs.SetInt(FirstTalkPref, 0);
				}
				
				// In the demo the player counts as absent after landing until the trigger is
				// entered again.
				if (PlayerPrefs.GetInt("GameIsDemo") == 1){
					PlayerHere = false;
				}
				
				CurrBossPlatformState = BossPlatformStates.StandingBy;
			}
		}
	}

	/// <summary>
	/// Holds the lift still and turns off this object's collider. With the player grounded inside
	/// the trigger, Return on keyboard or joystick button 2 on a controller sets the player to
	/// Interacting, locks the body and moves to ToState.
	/// </summary>
	private void StandByPlatformMethod(){
		PlatformBody.velocity = Vector3.zero;
		if (collider.enabled){
			collider.enabled = false;
		}
		if (PlayerHere && PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Grounded){
			switch (PlayerExplorer.CurrentInput){
				
				case Explore_Movement.InputType.MouseAndKey:
					if (Input.GetKeyDown(KeyCode.Return)){
						PlayerExplorer.Over_State = Explore_Movement.Player_States.Interacting;
						// Only Y position stays free, so the lift can move only straight up or
						// down.
						PlatformBody.constraints = (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ);
						
						if (ToState == BossPlatformStates.Descending){
							Trackingtong.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
						}
						
						CurrBossPlatformState = ToState;
					}
					break;
				
				case Explore_Movement.InputType.PcController:
					if (Input.GetButtonDown("joystick button 2")){
						PlayerExplorer.Over_State = Explore_Movement.Player_States.Interacting;
						PlatformBody.constraints = (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ);
						
						
						if (ToState == BossPlatformStates.Descending){
							Trackingtong.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
						}
						
						CurrBossPlatformState = ToState;
					}
					break;
			}
	}		
	}

	private void AscendingPlatformMethod(){
		// Sets the upward velocity, restarting the loop clip, whenever the speed differs from
		// UpSpeed; this state has no stopping height.
		if (PlatformBody.velocity.y != UpSpeed){
				PlatformBody.velocity = new Vector3(0, UpSpeed, 0);
				Trackingtong.PlayLoopedOnSpecific(audio, AuClips[0].Clip);
		}
	}
}
