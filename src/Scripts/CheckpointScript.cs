/*
 * When the player enters the trigger, records this checkpoint as the respawn point and stores the
 * player's stats, status, money, helper, shield and inventory under "Check..." PlayerPrefs keys.
 * It then starts the activation visuals and sound, and disables its collider and itself so it
 * fires once. Start hides the lights, removes a single-use checkpoint whose pref reads 0, prepares
 * the effect pool and plays the off animation. CheckParamsSavingM is public and ends by asking
 * DataLister to save the scene.
 */
using UnityEngine;

public class CheckpointScript : MonoBehaviour 
{
	//Variable List
	public string CheckpointPref;
	public CheckpointsTypes TypeOf;
	/// <summary>
	/// SingleUse checkpoints are tied to CheckpointPref. MultiUse ones skip every pref check, so
	/// they fire again on each scene load.
	/// </summary>
	public enum CheckpointsTypes{SingleUse,MultiUse};
	public string SpawnPointString;
	public tk2dSpriteAnimator Amminator;
	public string OffAnim;
	public string OnAnim;
	public Light[] Lights;
	public AudioClip ActivateSound;
	public AudioClip WoomSound;
	
	//Object Pool
	public Component VisualFab;
	
	//Data Lister
	public GamePlayerPrefList DataLister;
	
	//Tracker
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	//Player Detector
	void OnTriggerEnter(Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			//Useability Setting
			switch(TypeOf)
			{
			    case CheckpointsTypes.SingleUse:
					// Writing 0 makes Start deactivate this checkpoint on later loads.
					PlayerPrefs.SetInt(CheckpointPref, 0);
				break;
			}
			
			PlayerPrefs.SetString("CheckSpawnPoint",SpawnPointString);
			PlayerPrefs.SetString("CheckPointScene",Application.loadedLevelName);
			PlayerPrefs.SetInt("ActiveCheckpoint",1);
			
			CheckParamsSavingM();
			
			TotemStarterM();
			
			// With the collider and script off, re-entering does nothing until the scene reloads.
			collider.enabled = false;
			enabled = false;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		//Set Lights to false
		for(int i = 0; i < Lights.Length; i++)
		{
			Lights[i].gameObject.SetActive(false);
		}
		
		//Useability Setting
		switch(TypeOf)
		{
		    case CheckpointsTypes.SingleUse:
				// GetInt returns 0 for a missing key, so a single-use checkpoint survives only if
				// its pref holds a nonzero value.
				if(PlayerPrefs.GetInt(CheckpointPref) == 0)
				{
					gameObject.SetActive(false);
				}
		    break;
		}
		
		// The pool is created here so that TotemStarterM can spawn from it later.
		if(VisualFab != null)
			ObjectPool.CreatePool<Component>(VisualFab);
		
		if(Amminator != null)
			Amminator.Play(OffAnim);
	}
	
	//Parameter Saver
	public void CheckParamsSavingM()
	{
		//Player Assignment
		GameObject Play = GameObject.FindGameObjectWithTag("Player");
		
		//Component Assignment
		Explore_Movement Explorer = Play.GetComponent<Explore_Movement>();
		PlayerExperienceTracker Experiencer = Play.GetComponent<PlayerExperienceTracker>();
		PlayerHeatlhScript Healther = Play.GetComponent<PlayerHeatlhScript>();
		PotionHandlerScript Potioner = Play.GetComponent<PotionHandlerScript>();
		// The shield component is read from Explorer.PlayerShield, not from the player object.
		PlayerShieldScr Shielder = Explorer.PlayerShield.GetComponent<PlayerShieldScr>();
		PlayerInventory Inventory = Play.GetComponent<PlayerInventory>();
		
		//Explore_Movement Saving
		//-Power
		PlayerPrefs.SetInt("CheckPlayerPower",Explorer.PlayerPower);
		//-MaxStamina
		PlayerPrefs.SetInt("CheckMaxStamina",Mathf.RoundToInt(Explorer.MaxStamina));
		
		//Experience Saving
		//-Total EXP
		PlayerPrefs.SetInt("CheckTotalExp",Experiencer.TotalEXP);
		//-Level EXP
		PlayerPrefs.SetInt("CheckLevelExp",Experiencer.LevelEXP);
		//-Required EXP
		PlayerPrefs.SetInt("CheckRequiredExp",Experiencer.RequiredEXP);
		//-Player Level
		PlayerPrefs.SetInt("CheckPlayerLevel",Experiencer.PlayerLevel);
		
		//Health Saving
		//-MaxHealth
		PlayerPrefs.SetInt("CheckMaxHealth",Healther.MaxHealth);
		//-CurrHealth
		PlayerPrefs.SetInt("CheckCurrHealth",Healther.CurrentHealth);
		//-CurrStatus
		switch(Healther.CurrStatus)
		{
			// Status is stored as 0, 1 or 2; any other status writes nothing and leaves the old
			// stored value.
			case PlayerHeatlhScript.Statuses.Normal:
				PlayerPrefs.SetInt("CheckPlayerStatus", 0);
			break;
			
			case PlayerHeatlhScript.Statuses.Poisoned:
				PlayerPrefs.SetInt("CheckPlayerStatus", 1);
			break;
			
			case PlayerHeatlhScript.Statuses.Burnt:
				PlayerPrefs.SetInt("CheckPlayerStatus", 2);
			break;
		}
		
		//Potion Handler Saving
		//-MaxPotions
		PlayerPrefs.SetInt("CheckMaxPotions",Potioner.MaxPotions);
		//-MaxRunners
		PlayerPrefs.SetInt("CheckMaxRunners",Potioner.MaxRunners);
		
		//Money Saving
		PlayerPrefs.SetInt("CheckPlayerMoney", Play.GetComponent<PlayerPurseScript>().PlayerMoney);
		
		//Mr Handy Saving
		PlayerPrefs.SetInt("CheckCanUseMrHandy", PlayerPrefs.GetInt("CanUseMrHandy"));
		if(GameObject.Find("Mr Handy") != null)
		{
			PlayerPrefs.SetInt("CheckActiveMrHandy",1);
		}
		else
		{
			PlayerPrefs.SetInt("CheckActiveMrHandy",0);
		}
		// Requires a scene object named "Mr Handy Manager".
		PlayerPrefs.SetInt("CheckMrHandyLife",GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>().HandyManScript.CandleLifeTime);
		
		//Shield Savings
		if(Shielder.ShieldDuability > 0)
		{
			PlayerPrefs.SetInt("CheckUnbrokenShield",1);
		}
		else
		{
			PlayerPrefs.SetInt("CheckUnbrokenShield",0);
		}
		PlayerPrefs.SetInt("CheckShieldDurability",Shielder.ShieldDuability);
		
		//Player Shield Use-ability
		PlayerPrefs.SetInt("CheckCanUseShield1", PlayerPrefs.GetInt("CanUseShield1"));
		PlayerPrefs.SetInt("CheckCanUseShield2", PlayerPrefs.GetInt("CanUseShield2"));
		PlayerPrefs.SetInt("CheckCanUseShield3", PlayerPrefs.GetInt("CanUseShield3"));
		PlayerPrefs.SetInt("CheckCanUseShield4", PlayerPrefs.GetInt("CanUseShield4"));
		
		//Inventory Savings
		PlayerPrefs.SetInt("CheckInventorySlots",Inventory.Inventory.Count);
		
		// Three items are stored as CheckInventorySlot0 to CheckInventorySlot2 with a count of 3.
		// Old higher-numbered keys are not deleted, so the count is what bounds them.
		if(Inventory.Inventory.Count > 0)
		{
			for(int ii = 0; ii < Inventory.Inventory.Count; ii++)
			{
				PlayerPrefs.SetInt("CheckInventorySlot" + ii, Inventory.Inventory[ii].ItemID);
			}
		}
		
		//Save the countdwon to temp
		PlayerPrefs.SetFloat("TempCameraCountdownVal",PlayerPrefs.GetFloat("CameraCountdownVal"));
		
		//Save the Scene
		DataLister.CheckpointSaveFunction();
	}
	
	/// <summary>
	/// Detaches the animated child from this object, then switches it to OnAnim.
	/// </summary>
	void TotemStarterM()
	{
		//Child Object Parent Release
		if(Amminator != null)
			Amminator.gameObject.transform.parent = null;
		
		//Child Animation is Played
		if(Amminator != null)
			Amminator.Play(OnAnim);
		
		//Sounds are Played
		Trackingtong.PlayOneShotOnSecondary(ActivateSound);
		// The hum loops on this object's own AudioSource.
		Trackingtong.PlayLoopedOnSpecific(audio, WoomSound);
		
		//Visual Effect is Summoned Forth
		if(VisualFab != null)
			ObjectPool.Spawn<Component>(VisualFab);
		
		//Lights are Turnt on
		for(int i = 0; i < Lights.Length; i++)
		{
			Lights[i].gameObject.SetActive(true);
		}
	}
}
