using UnityEngine;
using System.Collections;
using System.Collections.Generic;



/// <summary>
/// Intro sequence. The filter fades, the portal opens, the hero walks left to Values[1], the portal
/// closes and the dialog runs. When the dialog ends, the player GUI and camera are restored and
/// this component disables itself.
/// </summary>
public class FirstIntroManager : MonoBehaviour {
	public enum	ManagerStates{
		Starting,
		MovingHero,	//	The Hero is moved towards the portal
		Talking,	//	Aranea does her thing
		Done		//	Well... We all know this one here
	}
	
	public GameObject 	Hero;	//	The hero to move
	Explore_Movement	Explorer;
	tk2dSpriteAnimator	HeroAmminator;	//	Just because it's too stupid to move the hero without it
	Character_Follow	CameraMan;	//	To get it back on track after the dialog is over.
	
	public GameObject	FirstDoor;	//	To play the whole animation of closing and opening at once
	DialogScript	Dialogger;	//	To give Aranea the word
	
	public Texture2D	Filter; // To reveal the sanctuary
	Color	Colorer = Color.white;
	
	public ManagerStates	CurrState;
	
	public List<FloatsBuilder>	Values = new List<FloatsBuilder>();	/*
						0 = Time to wait before opening the portal
						1 = Landing X coordinate for the hero
						2 = Low bound timer for the waiting of the hero's arrival
						*/
	bool	Tarter;		//	Making sure it doesn't start more than once
	public List<AudioClipsBuilder>	Clips = new List<AudioClipsBuilder>();	/*
						0 = Portal Opening
						1 = Portal Closing
						*/
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	// Use this for initialization
	void Awake () {
		Tarter = false;
		// The filter starts opaque so the scene is revealed by the fade in IdleM.
		Colorer.a = 1.0f;
		CurrState = ManagerStates.Starting;
		//	Getting the components
		Explorer = Hero.GetComponent<Explore_Movement>();
		//	Telling Hero they are actually HERO STILL >:D
		Explorer.IsHero = true;
		HeroAmminator = Hero.GetComponent<tk2dSpriteAnimator>();
		Dialogger = GetComponent<DialogScript>();
		//	Sending Hero to the left
		Explorer.left = true;
		Explorer.right = false;
		
		// Needs an object tagged MainCamera that carries Character_Follow.
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
	}
	
	IEnumerator WaitToMove(){
		yield return new WaitForSeconds(Values[0].ParamValue);
		
		//	Play the portal animations
		//	FirstDoor
		FirstDoor.GetComponent<tk2dSpriteAnimator>().Play("Side Door Open");
		//	The sound
		Trackingtong.PlayOneShotOnSecondary(Clips[0].Clip);	//	Not sure why, but opening sounds are played by waiting
		// Values[2] is the delay between the portal opening and the hero starting to walk.
		yield return new WaitForSeconds(Values[2].ParamValue);
		
		CurrState = ManagerStates.MovingHero;
	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	void OnGUI(){
		// The filter is drawn only while Starting, and by then its alpha has already reached zero.
		if(CurrState == ManagerStates.Starting){
			GUI.depth = 0;
			GUI.color = Colorer;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
		}
	}
	
	void UberM(){
		switch(CurrState){
		case ManagerStates.Starting:
			IdleM();
			break;
		case ManagerStates.MovingHero:
			MovingHeroM();
			break;
		case ManagerStates.Talking:
			TalkingM();
			break;
		}
	}
	
	void IdleM(){
		if(Colorer.a > 0.0f){
			// This is a fixed step per frame: about 250 frames from 1 to 0.
			Colorer.a -= 0.004f;
		}else if(Tarter == false){
			StartCoroutine(WaitToMove());
			Tarter = true;
		}
	}
	
	void TalkingM(){
		
		if(Dialogger.enabled == false){
			//	Enableing the player's GUI elements
			Hero.GetComponent<GuiCharacterElements>().enabled = true;
			Hero.GetComponent<GuiCharacterElements2>().enabled = true;
			Hero.GetComponent<GuiCharacterElements3>().enabled = true;
			
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;	//	Calling back the camer
			
			// Disabling stops Update, so the GUI and camera are restored only once.
			enabled = false;
		}
	}
	
	void MovingHeroM(){
		if(Hero.transform.position.x > Values[1].ParamValue){
			//	Playing the moving animation
			if(HeroAmminator.IsPlaying("Hero L Run") == false){
				HeroAmminator.Play("Hero L Run");
			}
			//	Giving the velocity
			Hero.rigidbody.velocity = new Vector3(-Explorer.Movement_Speed, Hero.rigidbody.velocity.y, 0.0f);
		}else{	//	I didn't see it coming either
			//	Resetting the animation list
			if(HeroAmminator.IsPlaying("Hero L Idle") == false){
				HeroAmminator.Play("Hero L Idle");
			}
			//	Stopping the hero
			Hero.rigidbody.velocity = Vector3.zero;
			
			//	Closing the portal
			FirstDoor.GetComponent<tk2dSpriteAnimator>().Play("Side Door Close");
			//	Why does this and the others like this work this way? I don't know honestly...
			if(FirstDoor.collider.enabled == false){	
				Trackingtong.PlayOneShotOnSecondary(Clips[1].Clip);
			}
			//	Enabling collisions
			FirstDoor.collider.enabled = true;
			
			//	Time to talk!!!!
			Dialogger.enabled = true;
			// Leaving MovingHero here means the stop, door close and dialog start all happen on a
			// single frame.
			CurrState = ManagerStates.Talking;
		}
	}
}
