/*
 * Handles the player's collisions with pickups, sorted by tag, by adding item ids to the sibling
 * PlayerInventory and showing the picked item on OverheadSprite. Potion and Run Away pickups are
 * capped per kind by counting the matching ids already held. Every path that takes a pickup plays
 * PickUpSound and deactivates it. Start must run first, since it fills PInventory and the
 * ItemsDatabase that SetOverheadSprite reads.
 */
using UnityEngine;

public class PotionHandlerScript : MonoBehaviour {
	public PlayerInventory PInventory;
	private ItemDatabase ItemsDatabase;
	public int MaxPotions;
	public int MaxRunners;
	
	public AudioClip PickUpSound;
	public AudioSource SecondaryAudio;
	private int Counter;
	private bool CanAdd;
	public GameObject OverheadSprite;
	void OnCollisionEnter(Collision Picker) {
		if(Picker.gameObject.tag == "Potion") {
			// In the Fighting, Interacting or Other states the potion is consumed with its sound,
			// but nothing is added to the inventory.
			if(GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting ||
			   GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Interacting ||
			   GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Other) {
				SecondaryAudio.PlayOneShot(PickUpSound);
				Picker.gameObject.SetActive(false);
			}else{
				// Counter is reset on each pickup and then holds how many id 0 entries the
				// inventory has. For example, ids [0, 5, 0] give 2, which is added only if
				// MaxPotions is 3 or more. CanAdd becomes true whenever the list is empty or the
				// loop reaches its last index.
				Counter = 0;
				if(PInventory.Inventory.Count > 0) {
					for(int i = 0; i < PInventory.Inventory.Count; i ++) {
						if(PInventory.Inventory[i].ItemID == 0) {
							Counter ++;
						}
						if(i == PInventory.Inventory.Count - 1) {
							CanAdd = true;
						}
					}
				}else if(PInventory.Inventory.Count == 0) {
					CanAdd = true;
				}
				if(Counter < MaxPotions && CanAdd) {
					TestAddItemMethod(0);
					CanAdd = false;
					SetOverheadSprite(0);
					SecondaryAudio.PlayOneShot(PickUpSound);
					Picker.gameObject.SetActive(false);
				}else{
					// At the cap the pickup stays in the world unless OverPotionUseM returns true.
					PInventory.CallFullPotions();
					if(PInventory.OverPotionUseM()) {
						SecondaryAudio.PlayOneShot(PickUpSound);
						Picker.gameObject.SetActive(false);
					}
				}
			}
		}
		if(Picker.gameObject.tag == "Run Away") {
			Counter = 0;
			if(PInventory.Inventory.Count > 0) {
				for(int i = 0; i < PInventory.Inventory.Count; i ++) {
					if(PInventory.Inventory[i].ItemID == 2) {
						Counter ++;
					}
					if(i == PInventory.Inventory.Count - 1) {
						CanAdd = true;
					}
				}
			}else if(PInventory.Inventory.Count == 0) {
				CanAdd = true;
			}
			if(Counter < MaxRunners && CanAdd) {
				TestAddItemMethod(2);
				CanAdd = false;
				SetOverheadSprite(2);
			}
			// Unlike a potion, a run-away pickup is deactivated even when it was not added.
			SecondaryAudio.PlayOneShot(PickUpSound);
			Picker.gameObject.SetActive(false);
		}
		if(Picker.gameObject.tag == "Silver Key" && PInventory.Inventory.Count < PInventory.MaxItemsPosible) {
			TestAddItemMethod(1);
			SecondaryAudio.PlayOneShot(PickUpSound);
			Picker.gameObject.SetActive(false);
			SetOverheadSprite(1);
		}
		if(Picker.gameObject.tag == "Key Item" && PInventory.Inventory.Count < PInventory.MaxItemsPosible) {
			// The id comes from the picked object, and the overhead shows that object's own
			// current sprite at the smaller 0.05 scale.
			TestAddItemMethod(Picker.gameObject.GetComponent<ItemIdHolderScript>().ItemId);
			OverheadSprite.GetComponent<tk2dSprite>().SetSprite(Picker.gameObject.GetComponent<tk2dSprite>().CurrentSprite.name);
			OverheadSprite.GetComponent<tk2dSprite>().scale = new Vector3(0.05f, 0.05f, 0.05f);
			OverheadSprite.SetActive(true);
			SecondaryAudio.PlayOneShot(PickUpSound);
			Picker.gameObject.SetActive(false);
		}
	}
	
	// Use this for initialization
	void Start () {
		PInventory = GetComponent<PlayerInventory>();
		ItemsDatabase = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
	}
	/// <summary>
	/// Does nothing when the inventory is at MaxItemsPosible, but callers still show the sprite and
	/// remove the pickup afterwards.
	/// </summary>
	void TestAddItemMethod(int Id) {
		if(PInventory.Inventory.Count < PInventory.MaxItemsPosible) {
			PInventory.InventoryAdderMethod(Id);
		}
	}
	
	public void SetOverheadSprite(int Id) {
		// The sprite is looked up by the item's ItemName, so the sprite collection needs an entry
		// with exactly that name for each id used.
		OverheadSprite.GetComponent<tk2dSprite>().SetSprite(ItemsDatabase.ItemsCompendium[Id].ItemName);
		OverheadSprite.GetComponent<tk2dSprite>().scale = new Vector3(0.2f, 0.2f, 0.05f);
		OverheadSprite.SetActive(true);
	}
	public void SetOverheadSprite() {
		OverheadSprite.GetComponent<tk2dSprite>().SetSprite("Forest Stone");
		OverheadSprite.GetComponent<tk2dSprite>().scale = new Vector3(0.2f, 0.2f, 0.05f);
		OverheadSprite.SetActive(true);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
