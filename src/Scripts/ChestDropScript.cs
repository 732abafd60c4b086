/*
 * A chest that shows ActionIcon while the player is inside its trigger and it is usable. On Return
 * or joystick button 2 it switches to the "Chest 2" sprite, plays a sound, spawns DropOrLoot from
 * the object pool and, unless NoPrefSetting is set, writes 0 to its pref. A pref of 1 at Start
 * means closed and usable; 0 means already opened. Whenever it is not usable, Update switches off
 * the collider.
 */
using UnityEngine;

public class ChestDropScript : MonoBehaviour 
{
	//Switch
	public bool PlayerOn;
	public bool Useable;
	public bool DropsKey;
	
	//Variables
	public float UpDiff;
	public string PrefGetter;
	public bool NoPrefSetting;
	
	//Refrences
	public Component DropOrLoot;
	public GameObject PlayerP;
	public AudioClip OpenSounds;
	public GameObject ActionIcon;
	
	void OnTriggerEnter(Collider HeIsHere)
	{
		if(HeIsHere.gameObject.tag == "Player")
			PlayerOn = true;
	}
	
	void OnTriggerExit(Collider HeIsHere)
	{
		if(HeIsHere.gameObject.tag == "Player")
			PlayerOn = false;
	}

	// Use this for initialization
	void Start () 
	{
		// The player is found by its clone name, and Update retries the lookup each frame while it
		// is null.
		PlayerP = GameObject.Find("Main Character(Clone)");
		
		if(PlayerPrefs.GetInt(PrefGetter) == 1)
			Useable = true;
			
		// A missing key reads 0, so a chest whose pref was never set to 1 starts opened. Any other
		// value keeps the inspector Useable.
		if(PlayerPrefs.GetInt(PrefGetter) == 0)
		{
			Useable = false;
			GetComponent<tk2dSprite>().SetSprite("Chest 2");
		}
		
		// A non-positive UpDiff falls back to 1.2; it only raises where key drops spawn.
		if(UpDiff <= 0)
			UpDiff = 1.2f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Player Keeping
		if(PlayerP == null)
			{PlayerP = GameObject.Find("Main Character(Clone)");}
		
		//Action Icon Showing
		if(PlayerOn == true && Useable == true)
		{
			if(ActionIcon.activeInHierarchy == false)
				ActionIcon.SetActive(true);
		}
		else
		{
			if(ActionIcon.activeInHierarchy == true)
				ActionIcon.SetActive(false);
		}
		
		//Press the Action Key
		if(PlayerOn == true)
		{
			// Loot takes the chest's x and y with the player's z. Setting Useable false stops the
			// joystick branch below from firing again in the same frame.
			if(Input.GetKeyDown(KeyCode.Return) && Useable == true)
			{
				//CLose Chest
				GetComponent<tk2dSprite>().SetSprite("Chest 2");
				
				//Audio
				audio.PlayOneShot(OpenSounds);
				
				//Loot DropAway
				if(DropsKey == false)
					ObjectPool.Spawn<Component>(DropOrLoot,
					                            new Vector3(this.transform.position.x, this.transform.position.y, PlayerP.transform.position.z));
				
				//Key Drops
				if(DropsKey == true)
				{
					// Writes this chest's pref name, value 0 and SetsPref onto the
					// ItemPickUpScript of DropOrLoot itself before spawning it.
					ItemPickUpScript KeyD = DropOrLoot.GetComponent<ItemPickUpScript>();
					
					KeyD.Preffer.PrefName = PrefGetter;
					KeyD.SetsPref = true;
					KeyD.Preffer.PrefValue = 0;
					
					// Key drops create the pool just before spawning, and they spawn UpDiff higher
					// than plain loot.
					ObjectPool.CreatePool<Component>(DropOrLoot);
					
					ObjectPool.Spawn<Component>(DropOrLoot,
					                            new Vector3(this.transform.position.x, this.transform.position.y
					+ UpDiff, PlayerP.transform.position.z));
				}
				
				//Set Pref
				if(NoPrefSetting == false)
					PlayerPrefs.SetInt(PrefGetter, 0);
				
				//New Useability
				Useable = false;
			}
			
			// Same steps as the Return branch, for the joystick button.
			if(Input.GetButtonDown("joystick button 2") && Useable == true)
			{
				//CLose Chest
				GetComponent<tk2dSprite>().SetSprite("Chest 2");
				
				//Audio
				audio.PlayOneShot(OpenSounds);
				
				//Loot DropAway
				if(DropsKey == false)
					ObjectPool.Spawn<Component>(DropOrLoot,
					                            new Vector3(this.transform.position.x, this.transform.position.y, PlayerP.transform.position.z));
				
				//Key Drops
				if(DropsKey == true)
				{
					ItemPickUpScript KeyD = DropOrLoot.GetComponent<ItemPickUpScript>();
					
					KeyD.Preffer.PrefName = PrefGetter;
					KeyD.SetsPref = true;
					KeyD.Preffer.PrefValue = 0;
					
					ObjectPool.CreatePool<Component>(DropOrLoot);
					
					ObjectPool.Spawn<Component>(DropOrLoot,
					                            new Vector3(this.transform.position.x, this.transform.position.y
					+ UpDiff, PlayerP.transform.position.z));
				}
				
				//Set Pref
				if(NoPrefSetting == false)
					PlayerPrefs.SetInt(PrefGetter, 0);
				
				//New Useability
				Useable = false;
			}
		}
		
		
		//Less Uselessness
		if(Useable == false)
			collider.enabled = false;
	}
}
