/*
 * Carries the player's state across scene loads through PlayerPrefs. PrefSaver finds the object
 * named "Main Character(Clone)" and copies its stats, status, money, potion limits, shield
 * durability and inventory item IDs into keys. It also saves whether "Mr Handy" exists, its candle
 * lifetime, and the music box clip name and position. PrefSetter writes most of those keys back
 * onto the components of a given player, so PrefSaver must run first. A key that was never written
 * reads back as zero.
 */
using UnityEngine;

public class PlayerTempprefSaver : MonoBehaviour {

	//Invisble Script. This script is meant to invisibly save and query values within PlayerPrefs;
	//this seemed like the saftest way to pass values in between scene switching.

	private static int TemperValuest;

	/// <summary>
	/// Returns without writing any key when no object named "Main Character(Clone)" is in the
	/// scene.
	/// </summary>
	static public void PrefSaver(){

		GameObject Player = GameObject.Find ( "Main Character(Clone)");

		if(Player == null){
			return;
		}
		else{

			Explore_Movement DatPlayerClass = Player.GetComponent<Explore_Movement> ();
		
			PlayerPrefs.SetInt ("TempPlayerPower", DatPlayerClass.PlayerPower);
			// MaxStamina is rounded and stored as an int, so 99.6 is saved as 100 and PrefSetter
			// reads it back with GetInt.
			PlayerPrefs.SetInt ("TempMaxStamina", Mathf.RoundToInt(DatPlayerClass.MaxStamina));
			PlayerPrefs.SetFloat("TempCurrStamina", DatPlayerClass.CurrStamina);
			PlayerPrefs.SetFloat ("TempMaxBurstEnergy", DatPlayerClass.MaxBurstEnergy);
			PlayerPrefs.SetFloat ("TempCurrBurstEnergy", DatPlayerClass.CurrBurstEnergy);
			PlayerPrefs.SetInt("TempTotalExp", Player.GetComponent<PlayerExperienceTracker>().TotalEXP);
			PlayerPrefs.SetInt("TempLevelExp", Player.GetComponent<PlayerExperienceTracker>().LevelEXP);
			PlayerPrefs.SetInt("TempRequiredExp", Player.GetComponent<PlayerExperienceTracker>().RequiredEXP);
			PlayerPrefs.SetInt("TempPlayerLevel", Player.GetComponent<PlayerExperienceTracker>().PlayerLevel);
			PlayerPrefs.SetInt("TempMaxHealth", Player.GetComponent<PlayerHeatlhScript>().MaxHealth);
			PlayerPrefs.SetInt("TempCurrHealth", Player.GetComponent<PlayerHeatlhScript>().CurrentHealth);
			
			// Encodes the status as Normal=0, Poisoned=1 and Burnt=2, matching the switch in
			// PrefSetter. Any other status keeps 0 and comes back as Normal.
			TemperValuest = 0;
			switch(Player.GetComponent<PlayerHeatlhScript>().CurrStatus){
				
			case PlayerHeatlhScript.Statuses.Normal:
				TemperValuest = 0;
				break;
			case PlayerHeatlhScript.Statuses.Poisoned:
				TemperValuest = 1;
				break;
			case PlayerHeatlhScript.Statuses.Burnt:
				TemperValuest = 2;
				break;				
			}
			
			PlayerPrefs.SetInt("TempPlayerStatus", TemperValuest);

			PlayerPrefs.SetInt("TempPlayerMoney", Player.GetComponent<PlayerPurseScript>().PlayerMoney);

			PlayerPrefs.SetInt("TempMaxPotions", Player.GetComponent<PotionHandlerScript>().MaxPotions);
			PlayerPrefs.SetInt("TempMaxRunners", Player.GetComponent<PotionHandlerScript>().MaxRunners);
		
			PlayerPrefs.SetInt("TempShieldDurability", DatPlayerClass.Shielder.ShieldDuability);	
			// Active status of Mr. Handy
			
			int ActiveHandy;
			GameObject Handy = GameObject.Find("Mr Handy");
			// Stores 1 when an object named "Mr Handy" is found, otherwise 0. PrefSetter restores
			// neither this key, MrHandyLife, nor the song keys.
			if(Handy != null) {ActiveHandy = 1;} else ActiveHandy = 0;

			PlayerPrefs.SetInt("ActiveMrHandy", ActiveHandy);
			PlayerPrefs.SetInt("MrHandyLife", GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>().HandyManScript.CandleLifeTime);
			// The inventory is saved as a count plus one key per slot. For example, three items
			// write TempInventorySlot0 to TempInventorySlot2 and a count of 3. Slot keys left over
			// from a longer earlier inventory stay in PlayerPrefs but are never read, because
			// loading stops at the count.
			if(Player.GetComponent<PlayerInventory>().Inventory.Count > 0){
			
				PlayerPrefs.SetInt("TempInventorySlots", Player.GetComponent<PlayerInventory>().Inventory.Count);
			
				for(int i = 0; i < Player.GetComponent<PlayerInventory>().Inventory.Count; i++){
					PlayerPrefs.SetInt("TempInventorySlot"+i, Player.GetComponent<PlayerInventory>().Inventory[i].ItemID);
				}
			}
			else{
				PlayerPrefs.SetInt("TempInventorySlots", 0);
			}
			
			GameObject MusicBox = GameObject.FindGameObjectWithTag("MusicBox");
			
			// The song keys are written only when a MusicBox-tagged object with a clip exists.
			// Otherwise the previous PastSong values remain.
			if(MusicBox != null){
				AudioSource CurrSong = MusicBox.GetComponent<AudioSource>();
				if(CurrSong.clip != null) {
					PlayerPrefs.SetString("PastSong", CurrSong.clip.name);
					PlayerPrefs.SetInt("PastSongTime", CurrSong.timeSamples);
				}
			}
		}
	}
	
	/// <summary>
	/// Applies the saved keys to the components of the given player and returns that same
	/// component.
	/// </summary>
	static public Component PrefSetter(Component Player){

		Player.GetComponent<tk2dSprite>().FlipX = false;
		Player.rigidbody.useGravity = true;
		// Two lines for when they come in from scenes.

		Player.GetComponent<Explore_Movement>().PlayerPower = PlayerPrefs.GetInt ("TempPlayerPower");
		Player.GetComponent<Explore_Movement>().MaxStamina = PlayerPrefs.GetInt("TempMaxStamina");
		// When the PastScene key is "Main Menu", current stamina is refilled to the saved maximum
		// instead of the saved current value.
		if(PlayerPrefs.GetString("PastScene") == "Main Menu") {Player.GetComponent<Explore_Movement>().CurrStamina = PlayerPrefs.GetInt("TempMaxStamina");}
		else Player.GetComponent<Explore_Movement>().CurrStamina = PlayerPrefs.GetFloat ("TempCurrStamina");
		Player.GetComponent<Explore_Movement>().MaxBurstEnergy = PlayerPrefs.GetFloat ("TempMaxBurstEnergy");
		Player.GetComponent<Explore_Movement>().CurrBurstEnergy = PlayerPrefs.GetFloat ("TempCurrBurstEnergy");
		Player.GetComponent<PlayerExperienceTracker>().TotalEXP = PlayerPrefs.GetInt("TempTotalExp");
		Player.GetComponent<PlayerExperienceTracker>().LevelEXP = PlayerPrefs.GetInt("TempLevelExp");
		Player.GetComponent<PlayerExperienceTracker>().RequiredEXP = PlayerPrefs.GetInt("TempRequiredExp");
		Player.GetComponent<PlayerExperienceTracker>().PlayerLevel = PlayerPrefs.GetInt("TempPlayerLevel");	
		Player.GetComponent<PlayerHeatlhScript>().MaxHealth = PlayerPrefs.GetInt("TempMaxHealth");
		Player.GetComponent<PlayerHeatlhScript>().CurrentHealth = PlayerPrefs.GetInt("TempCurrHealth");
		
		// Codes outside 0 to 2 match no case and leave CurrStatus as it was.
		switch(PlayerPrefs.GetInt("TempPlayerStatus")){
				
		case 0:
			Player.GetComponent<PlayerHeatlhScript>().CurrStatus = PlayerHeatlhScript.Statuses.Normal;
			break;
		case 1:
			Player.GetComponent<PlayerHeatlhScript>().CurrStatus = PlayerHeatlhScript.Statuses.Poisoned;
			break;
		case 2:
			Player.GetComponent<PlayerHeatlhScript>().CurrStatus = PlayerHeatlhScript.Statuses.Burnt;
			break;				
		}
		
		
		Player.GetComponent<Explore_Movement>().PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability = PlayerPrefs.GetInt("TempShieldDurability");
		
		
		Player.GetComponent<PlayerPurseScript>().PlayerMoney = PlayerPrefs.GetInt("TempPlayerMoney");
		
		Player.GetComponent<PotionHandlerScript>().MaxPotions = PlayerPrefs.GetInt("TempMaxPotions");
		Player.GetComponent<PotionHandlerScript>().MaxRunners = PlayerPrefs.GetInt("TempMaxRunners");

		// Replaces the inventory with a new list, so items the player held before are dropped.
		// Each saved ID is then used as an index into ItemsCompendium, so every saved ID must be a
		// valid index there.
		Player.GetComponent<PlayerInventory>().Inventory = new System.Collections.Generic.List<ItemAspects>();
		if (PlayerPrefs.GetInt ("TempInventorySlots") > 0) {
			ItemDatabase Inbase = GameObject.FindGameObjectWithTag ("Item Database").GetComponent<ItemDatabase> ();
			for (int i = 0; i < PlayerPrefs.GetInt("TempInventorySlots"); i++) {
				Player.GetComponent<PlayerInventory> ().Inventory.Add (Inbase.ItemsCompendium[PlayerPrefs.GetInt ("TempInventorySlot" + i)]);
			}
		}
		

		return Player;
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
