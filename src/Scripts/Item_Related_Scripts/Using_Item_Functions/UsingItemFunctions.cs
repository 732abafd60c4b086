using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Item effects. Most methods find the player themselves instead of receiving it.
/// </summary>
public class UsingItemFunctions : MonoBehaviour
{

	#region Variables

	// 1. Auxilliar gameobjects and variables.
	private bool CanEscape;
	GameObject Player;
	/// <summary>
	/// Unity appends "(Clone)" to instantiated objects, so GameObject.Find matches the player only
	/// when it was spawned from its prefab and only while it is active.
	/// </summary>
	string CharacterObjectName = "Main Character(Clone)";
	private PlayerTrackingFunctions Trackintong = new PlayerTrackingFunctions ();
	private List<string> InescapableScenes = new List<string> ();
	public enum DrinksFabbers {Abomination, Beer, BorderCrosser, BorderCrosserPerfect, Pint, RumAndCola, RumAndColaPerfect, RumShot, Screwdriver, SpecialBeer, Tequila, WhiteShot};

	#endregion

	#region Consumable Item Functions

	public void SmallPotionUseFuntion(){
		Player = GameObject.Find (CharacterObjectName);
		Explore_Movement.Player_States PlayerState;
		
		// The previous state is kept so it can be restored at the end of this same call.
		PlayerState = Player.GetComponent<Explore_Movement>().Over_State;
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Other;
		// Both flags are checked on their own, so if both are true "R Cure" is the clip left
		// playing.
		if(Player.GetComponent<Explore_Movement>().left == true){
			Player.GetComponent <tk2dSpriteAnimator>().Play("L Cure");
		}
		if(Player.GetComponent<Explore_Movement>().right == true){
			Player.GetComponent <tk2dSpriteAnimator>().Play("R Cure");
		}
		
		Player.GetComponent<Explore_Movement>().SpawnHealingPaticlesM();
		Player.GetComponent<Explore_Movement>().Over_State = PlayerState;
		Trackintong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
		
		// MaxHealth is an int (it is stored with SetInt), so the halving truncates before
		// rounding. With MaxHealth 101, Add is 50; with CurrentHealth 80 and MaxHealth 100 the
		// result is capped at 100, not 130.
		int Add = Mathf.RoundToInt((Player.GetComponent<PlayerHeatlhScript>().MaxHealth) / 2);
		if(Player.GetComponent<PlayerHeatlhScript>().CurrentHealth + Add > Player.GetComponent<PlayerHeatlhScript>().MaxHealth){
			Player.GetComponent<PlayerHeatlhScript>().CurrentHealth = Player.GetComponent<PlayerHeatlhScript>().MaxHealth;
		}else{
			Player.GetComponent<PlayerHeatlhScript>().CurrentHealth = Player.GetComponent<PlayerHeatlhScript>().CurrentHealth + Add;
			
		}
		
		// Sound slot 3 is shared by both potions and the edible items.
		Player.GetComponent<Explore_Movement>().AuSource2.PlayOneShot(Player.GetComponent<Explore_Movement>().CharacterSounds[3].Clip);
	}

	/// <summary>
	/// Same animation, particles and status reset as the small potion, but health is left
	/// unchanged.
	/// </summary>
	public void PanaceaUseFuntion(){
		Player = GameObject.Find (CharacterObjectName);
		Explore_Movement.Player_States PlayerState;
		
		PlayerState = Player.GetComponent<Explore_Movement>().Over_State;
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Other;
		if(Player.GetComponent<Explore_Movement>().left == true){
			Player.GetComponent <tk2dSpriteAnimator>().Play("L Cure");
		}
		if(Player.GetComponent<Explore_Movement>().right == true){
			Player.GetComponent <tk2dSpriteAnimator>().Play("R Cure");
		}
		
		Player.GetComponent<Explore_Movement>().SpawnHealingPaticlesM();
		Player.GetComponent<Explore_Movement>().Over_State = PlayerState;
		Trackintong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
		
		Player.GetComponent<Explore_Movement>().AuSource2.PlayOneShot(Player.GetComponent<Explore_Movement>().CharacterSounds[3].Clip);
	}

	public void EscapeItemInventoryUse(){
		#region Variables

		// 1.1 Fill the ineligible scenes for the escape item.
		FillingInescapableScene();
		//1.2 We made a var here to determine the eligibility of the scene for using the item.
		CanEscape = true;

		#endregion

		#region Eligibility conditions

		//2.1 Here we check if the scene is legible for this, search if theres any string in the scenes list that matches the current scene name.
		for (int a = 0;a < InescapableScenes.Count; a++){
			// The scene name must match exactly, including case and spaces.
			if(Application.loadedLevelName == InescapableScenes[a]){
				//2.2 If so, the var gest 'false' and we break the loop, to ifcheck.
				CanEscape = false;
				break;
			}
		}
		#endregion

		#region Successfull Effects

		//3.1 Here we check cai the method return a value in the var, useable or not.
		if(CanEscape == true){
			//3.2 Fetch player and set his state ecxecpt.
			Player = GameObject.Find(CharacterObjectName);
			Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Other;

			//3.3 Before everything, save the current data of the character, si on the load it will be consistent with his params, pre save stuff not affected of course.
			PlayerTempprefSaver.PrefSaver();

			//3.4 Store the proper value of each scene on a string, then pass it to the trackerick script's string. That way the script knows in wich scene to load.
			string ScenetoLoad = PlayerPrefs.GetString("File" + PlayerPrefs.GetInt ("CurrentFilePref") + "SaveScene");
			// This runs before the empty check, so it can turn an empty scene name into a save
			// point.
			ScenetoLoad = EscapeExceptionsM(ScenetoLoad);
			//3.5 If the scene returns content, proceed with load set up.
			if(ScenetoLoad != string.Empty){
				Player.GetComponent<EscapeItemScr>().SceneToLoad = ScenetoLoad;
				// Only the target and the Fading state are set here. EscapeItemScr performs the
				// actual transition.
				Player.GetComponent<EscapeItemScr>().CurrState = EscapeItemScr.Staters.Fading;
			//3.6 Else, load the passed by scene.
			}else{
				Player.GetComponent<EscapeItemScr>().SceneToLoad = PlayerPrefs.GetString("PastScene").ToString();
				Player.GetComponent<EscapeItemScr>().CurrState = EscapeItemScr.Staters.Fading;
			}
		//4. This goes to the case when the item is used in an ineligible zone, they check uses var's value.
		}else if(CanEscape == false){
			Player = GameObject.Find(CharacterObjectName);
			Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
			Player.GetComponent<PlayerInventory>().DisplayInventory = false;
			Player.GetComponent<PlayerInventory>().Inventory.Add (Player.GetComponent<PlayerInventory>().ItemsDatabase.ItemsCompendium[2]);
		}
		#endregion
	}

	/// <summary>
	/// In the listed forest scenes, once the FloodedForestTree flag is 1, any saved scene other
	/// than the two save points becomes "Forest Save Point 1". For example, a save in "Forest Scene
	/// 3" used from "Forest Scene 8" goes to "Forest Save Point 1". An unset flag reads as 0, so no
	/// redirect happens.
	/// </summary>
	string EscapeExceptionsM (string Scener){
		if(Application.loadedLevelName == "Forest Scene 4 B" ||Application.loadedLevelName == "Forest Scene 8" || Application.loadedLevelName == "Forest Scene 9" || Application.loadedLevelName == "Forest Save Point 1" || Application.loadedLevelName == "Forest Save Point 2"){
			if(PlayerPrefs.GetInt ("FloodedForestTree") == 1 && Scener != "Forest Save Point 1" && Scener != "Forest Save Point 2"){
				Scener = "Forest Save Point 1";
			}
		}
		return Scener;
	}

	public void MagicAnvilUseM(){
		Player = Trackintong.PlayerFindingMethod3 ();
		Explore_Movement PlayerExplore = Player.GetComponent<Explore_Movement>();
		Explore_Movement.Player_States PlayerState;
		PlayerState = PlayerExplore.Over_State;
		PlayerExplore.Over_State = Explore_Movement.Player_States.Other;

		if(Player.GetComponent<Explore_Movement>().left == true){
			Player.GetComponent <tk2dSpriteAnimator>().Play("L Cure");
		}
		if(Player.GetComponent<Explore_Movement>().right == true){
			Player.GetComponent <tk2dSpriteAnimator>().Play("R Cure");
		}

		// Durability and the comparison value are both set to the maximum, so the shield reads as
		// full.
		PlayerExplore.Shielder.ShieldDuability = PlayerExplore.Shielder.ShieldMaxDura;
		PlayerExplore.Shielder.CompareDuability = PlayerExplore.Shielder.ShieldMaxDura;
		PlayerExplore.Shielder.ShieldState = PlayerShieldScr.ShieldStates.OverHalf;
		PlayerExplore.Shielder.OverState = PlayerShieldScr.OverStates.Useable;
		// The repaired shield is also written to PlayerPrefs, not only to the live component.
		PlayerPrefs.SetInt ("UnbrokenShield", 1);
		PlayerPrefs.SetInt("TempShieldDurability", PlayerExplore.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura);
		Player.GetComponent<Explore_Movement>().AuSource2.PlayOneShot(Player.GetComponent<Explore_Movement>().CharacterSounds[12].Clip);
		Player.GetComponent<Explore_Movement>().Over_State = PlayerState;
	}
	
	public void FillingInescapableScene(){
		InescapableScenes.Add ("Puzzle Zone 1");
		InescapableScenes.Add ("Forest Scene Throne Room");
		InescapableScenes.Add ("Castle Main HUB");
		InescapableScenes.Add ("Downstairs Save Scene");
		InescapableScenes.Add ("Minions Portals Scene");
		InescapableScenes.Add ("Forest Scene 7A");
	}
	
	/// <summary>
	/// Coroutine: it must be started through StartCoroutine. It loads the slot's saved scene after
	/// a two second wait.
	/// </summary>
	public IEnumerator EscapeItemTime(){
		yield return new WaitForSeconds (2.0f);

		//2.3 The final thing: Get the scene to escape to and load it with this proper function.
		string SceneToLoadString = PlayerPrefs.GetString("File" + PlayerPrefs.GetInt("CurrentFilePref") + "SaveScene");
		
		if(SceneToLoadString != null){
			Application.LoadLevel (SceneToLoadString);
		}
	}
	#endregion

	#region SpecialItemEffects
	/// <summary>
	/// Puts the player in Interacting and closes and locks the inventory, so the card display is
	/// the only active UI.
	/// </summary>
	public void UseEmployeeCardM(GameObject Player){
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
		Player.GetComponent<PlayerInventory>().CanDrawInv = false;
		Player.GetComponent<PlayerInventory>().DisplayInventory = false;
		Player.GetComponent<PlayerCardScript>().LimitesButt = true;
		Player.GetComponent<PlayerCardScript>().CanDrawCard = true;
	}

	#endregion

	#region ThrowableItems
	/* Flask of Rum - ID 13
	 * Rum and Coke - ID 14
	 * Perfect Rum and Coke - ID 15
	 * Rum Shot - ID 16
	 * Gold Rum Shot - ID 17
	 * Special Beer - ID 18
	 * The Border Crosser - ID 20
	 * The Border Crosser, but, perfect - ID 19
	 * Screwdriver - ID 27 & 28
	 * White Shot - ID 12
	 * (The white milk thing drop) - ID 29
	 * Pint O' Stout - ID 35 */
	public void DrinkThatDrinkM(int DrinkID){
		// Abomination is the fallback for any ID not listed below. For example, ID 40 spawns
		// Abomination.
		Component NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Abomination");
		if(DrinkID == 12 || DrinkID == 22 || DrinkID == 23 || DrinkID == 25 || DrinkID == 26 || DrinkID == 30 || DrinkID == 31 || DrinkID == 32 || DrinkID == 33){ // 22 = Heathendrink // 23 = Humilation // 25 = Unlucky Shot // 26 = Aggro RumShot // 30 = Salty White Shot // 31 = Quest White Shot // 32 = Battle White Shot // 33 = Wisdom White Shot
			NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/White Shot");
		}else if(DrinkID == 13 || DrinkID == 14){
			NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Rum And Cola");
		}else if(DrinkID == 15){
			NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Rum And Cola Perfect");
		}else if(DrinkID == 27 || DrinkID == 28 || DrinkID == 29){ // 29 = The White Milk thing // 28 = The Challenge One // 27 = The Normal One
			NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Screwdriver");
		}else if(DrinkID == 34){
			NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Beer");
		}else if(DrinkID == 35){
			NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Pint");	
		}else if(DrinkID == 19){
			NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Border Crosser Perfect");
		}else if(DrinkID == 20 || DrinkID == 21){ // 20 = Border Crosser // 21 = Golden Border Crosser
			NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Border Crosser");
		}else if(DrinkID == 16 || DrinkID == 17){ // 16 = RumShot // 17 = Goldenrum shot
			NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Rum Shot");
		}else if(DrinkID == 18){
			NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Special Beer");
		}else if(DrinkID == 24){
			NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Tequila Shot");
		}
		
		// Resources.Load returns null when no Component asset exists at the path, and nothing is
		// spawned then.
		if(NewFab != null){
			Trackintong.SpawnThrowFab (NewFab);
		}
	}

	// Salsas - ID 55, 56, 57

	public void ThrowThatSalsaM (int DrinkID){
		// Base Salsa is used for any ID other than 55–57.
		Component NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Salsas/Base Salsa");

		if (DrinkID == 55){ 
			NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Salsas/Normal Salsa");
		}else if (DrinkID == 56){
			NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Salsas/Good Salsa");
		}else if (DrinkID == 57){
			NewFab = Resources.Load<Component> ("Prefabs/Misc Prefabs/Item Throw Fabs/Salsas/Terrible Salsa");
		}

		if (NewFab != null){
			Trackintong.SpawnThrowFab (NewFab);
		}
	}
	#endregion

	#region Edible Items
	// Chilli - ID 48
	// Jalapeno - ID 49
	// Nori Leaf - ID 50
	// Orange Chilli - ID 51
	// Purple Chilli - ID 52
	// Zombie Worm - ID 53

	public void EatThatChilliM(int DrinkID){
		Player = GameObject.Find (CharacterObjectName);

		Explore_Movement PlayerExplore = Player.GetComponent<Explore_Movement>();
		PlayerHeatlhScript PlayerLifer = Player.GetComponent<PlayerHeatlhScript>();

		Explore_Movement.Player_States PlayerState;
		PlayerState = PlayerExplore.Over_State;
		PlayerExplore.Over_State = Explore_Movement.Player_States.Other;
		if(PlayerExplore.left == true){
			Player.GetComponent <tk2dSpriteAnimator>().Play("R Drink");
		}
		if(PlayerExplore.right == true){
			Player.GetComponent <tk2dSpriteAnimator>().Play("R Drink");
		}
		
		// Nori Leaf (50) and any unlisted ID change nothing but still play the sound. The ±20
		// health changes here are not limited to 0..MaxHealth the way the small potion's heal is.
		switch(DrinkID){
			// Chilli - ID 48
			case 48:
				PlayerLifer.CurrStatus = PlayerHeatlhScript.Statuses.Burnt;
				break;
				// Jalapeno - ID 49
			case 49:
				PlayerLifer.CurrentHealth -= 20;
				break;
				// Nori Leaf - ID 50
			case 50:
				break;
				// Orange Chilli - ID 51
			case 51:
				PlayerLifer.CurrentHealth += 20;
				break;
				// Purple Chilli - ID 52
			case 52:
				PlayerLifer.CurrStatus = PlayerHeatlhScript.Statuses.Poisoned;
				break;
				// Zombie Worm - ID 53
			case 53:
				Trackintong.MakeBallsTripM();
				break;
		}
		PlayerExplore.AuSource2.PlayOneShot(Player.GetComponent<Explore_Movement>().CharacterSounds[3].Clip);
		PlayerExplore.Over_State = PlayerState;

	}

	/// <summary>
	/// Adds the drink's ItemValue1 to the persistent "PlayerDrunkness" total. The first matching ID
	/// wins, and an ID with no match adds 0. For example, value 5 on a stored 10 gives 15.
	/// </summary>
	private void EfectosNocivosDeBeber(GameObject Player, int DrinkID){

		int DrinkThresholdInt = 0;
		List<ItemAspects> DrinkThresholdQueryList = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>().ItemsCompendium;
		foreach (ItemAspects DrinkThresholdQueryItem in DrinkThresholdQueryList){
			if (DrinkThresholdQueryItem.ItemID == DrinkID){
				DrinkThresholdInt = DrinkThresholdQueryItem.ItemValue1;
				break;
			}
		}
		
		PlayerPrefs.SetInt ("PlayerDrunkness", PlayerPrefs.GetInt ("PlayerDrunkness") + DrinkThresholdInt);
		Debug.Log (PlayerPrefs.GetInt ("PlayerDrunkness"));
	}
	#endregion

	#region Special Case Items

	// The Alchemist Checkpoint

	private void CheckPhoneUseM(GameObject PLayerS, int ConsumableID){
		PlayerInventory UsingPInve = PLayerS.GetComponent<PlayerInventory>();
		if(UsingPInve.CheckIfInventoryContains(ConsumableID)){
			PlayerPrefs.SetFloat("CheckSpawnPointX", PLayerS.transform.position.x);
			PlayerPrefs.SetFloat("CheckSpawnPointY", PLayerS.transform.position.y);
			PlayerPrefs.SetString("CheckPointScene", Application.loadedLevelName);
			PlayerPrefs.SetInt("ActiveCheckpoint", 1);
			CheckParamsSavingM();
		}
	}

	/// <summary>
	/// Copies the player's current state into the "Check*" keys. Unlike the other methods, it finds
	/// the player by the "Player" tag.
	/// </summary>
	public void CheckParamsSavingM(){
		GameObject Plaser = GameObject.FindGameObjectWithTag("Player");
		Explore_Movement Explorer = Plaser.GetComponent<Explore_Movement>();
		PlayerExperienceTracker TheExpTrack = Plaser.GetComponent<PlayerExperienceTracker>();
		PlayerHeatlhScript PlayerLife = Plaser.GetComponent<PlayerHeatlhScript>();
		PotionHandlerScript PotionDealer = Plaser.GetComponent<PotionHandlerScript>();
		PlayerShieldScr Shielder = Explorer.PlayerShield.GetComponent<PlayerShieldScr>();
		PlayerInventory Invert = Plaser.GetComponent<PlayerInventory>();

		//1. Relevant player params.
		PlayerPrefs.SetInt("CheckPlayerPower", Explorer.PlayerPower);
		// Mathf.RoundToInt sends halves to the even integer, so 12.5 is stored as 12 and 13.5 as
		// 14.
		PlayerPrefs.SetInt("CheckMaxStamina", Mathf.RoundToInt(Explorer.MaxStamina));
		PlayerPrefs.SetInt("CheckTotalExp", TheExpTrack.TotalEXP);
		PlayerPrefs.SetInt("CheckLevelExp", TheExpTrack.LevelEXP);
		PlayerPrefs.SetInt("CheckRequiredExp", TheExpTrack.RequiredEXP);
		PlayerPrefs.SetInt("CheckPlayerLevel", TheExpTrack.PlayerLevel);

		//2. Relevant player health params.
		PlayerPrefs.SetInt("CheckMaxHealth", PlayerLife.MaxHealth);
		PlayerPrefs.SetInt("CheckCurrHealth", PlayerLife.CurrentHealth);
		// Status is encoded as 0, 1 or 2. Any other status leaves the previously stored value in
		// place.
		switch (PlayerLife.CurrStatus){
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

		//3a. Phone usable potions.
		PlayerPrefs.SetInt("CheckMaxPotions", PotionDealer.MaxPotions);
		PlayerPrefs.SetInt("CheckMaxRunners", PotionDealer.MaxRunners);

		// 3b. Money...
		PlayerPrefs.SetInt ("CheckPlayerMoney", Plaser.GetComponent<PlayerPurseScript> ().PlayerMoney);

		//4 Phone calling mr. Handy.
		PlayerPrefs.SetInt("CheckCanUseMrHandy", PlayerPrefs.GetInt("CanUseMrHandy"));


		// 5. Active state of Handy. 
		GameObject PossibleHand = GameObject.Find("Mr Handy");
		if(PossibleHand != null){
			PlayerPrefs.SetInt("CheckActiveMrHandy", 1);		// thats how we find him and know if hes gonna load or not if yes(1) if not (0).
		}else{
			PlayerPrefs.SetInt("CheckActiveMrHandy", 0);
		}

		// 5b. Mr Handy's current life time
		PlayerPrefs.SetInt("CheckMrHandyLife", GameObject.Find ("Mr Handy Manager").GetComponent<MrHandyManagerScript> ().HandyManScript.CandleLifeTime);

		// 6a. Shield Durability
		// 6b. Unbroken shield.
		if(Shielder.ShieldDuability > 0){
			PlayerPrefs.SetInt("CheckUnbrokenShield", 1);
		}else{
			PlayerPrefs.SetInt("CheckUnbrokenShield", 0);
		}

		PlayerPrefs.SetInt("CheckShieldDurability", Shielder.ShieldDuability);

		// 7. Shield usability.
		PlayerPrefs.SetInt("CheckCanUseShield1", PlayerPrefs.GetInt("CanUseShield1"));
		PlayerPrefs.SetInt("CheckCanUseShield2", PlayerPrefs.GetInt("CanUseShield2"));
		PlayerPrefs.SetInt("CheckCanUseShield3", PlayerPrefs.GetInt("CanUseShield3"));
		PlayerPrefs.SetInt("CheckCanUseShield4", PlayerPrefs.GetInt("CanUseShield4"));

		// 8. Inventory thing.
		PlayerPrefs.SetInt("CheckInventorySlots", Invert.Inventory.Count);
		if(Invert.Inventory.Count > 0){
			for(int i = 0; i < Invert.Inventory.Count; i = i + 1){
				PlayerPrefs.SetInt("CheckInventorySlot" + i, Invert.Inventory[i].ItemID);
			}
		}
		PlayerPrefs.SetFloat("TempCameraCountdownVal", PlayerPrefs.GetFloat("CameraCountdownVal"));
	}

	#endregion

	#region Magical Items

	#endregion
	#region Scroll Items

	#endregion
	#region Crafting Items

	#endregion
}
