/*
 * Keeps the player's item list and shows it as a tabbed grid menu drawn with Unity's
 * immediate-mode GUI, scaled from a 1024 by 768 layout. Other scripts add, query and remove items
 * through the public methods. Update waits until the slide-in animation has finished and the game
 * is not paused, then reads keyboard or controller input to move the selected slot, switch tabs
 * and use the selected item. OnGUI, while DisplayInventory is set, rebuilds Slots from Inventory
 * whenever CanDrawInv is raised, gathering ID 0 and ID 2 entries into counted stacks at the front,
 * then draws the grid, item details, control guide and money. ItemIndex is set during drawing and
 * is what Update passes to the use method, so the draw pass decides which item the next key press
 * uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerInventory : MonoBehaviour {
	
	///  Functions:
	///  Public Functions
	///  - InventoryAdderMethod(int IdToAdd) - Adds an Item of ID IdToAdd from the ItemDatabase to the Inventory
	///  - InventoryAdderNoLetterMethod(int IdToAdd) - Same as the method above, without Letter Picking at the end
	///  - OverPotionUseM() - Used on the Over Methods, it two uses the 'SmallPotion' Function
	///  - RemoveItem(int Id) - Takes an ID and remove it from the Inventory ONLY ONE (use when removing only 1 Item)
	///  - CheckIfInventoryContains(int Id) - Return 'true' or 'false' depending if the inventory Contains an Item in particular
	///  - CheckIfInvContainsType(ItemAspects.ItemType Type) - Return 'true' or 'false' depending if the Inventory Contains the Type specified
	///  - GetIdOfFirstType(ItemAspects.ItemType Type) - Return the ID of the First Item of the Type specified
	///  - CheckHowManyOfType(ItemAspects.ItemType Type , int Counter) - Return the amount of Items of the Selected Type
	///  - CallFullPotions() - Used on Over Methods, asks the ItemDatabase to spawn the pick of the Item with ID 2
	///
	///  Scripts used:
	///  - ItemDatabase
	///  - PauseMenuScript
	///  - UsingItemFunctions
	///  - PlayerPurseScript
	///  - PlayerHealthScript
	///
	///  Notes: This script uses KeyCode Input, Gamepad Input, Keyboard Input
	///  
	/// Dependencies:
	///  - View Dependency on Item Database for ItemsDatabase, ItemsCompendium
	///
	
	//////// Variables used for Inventory////////
	
	public List<ItemAspects> Inventory = new List<ItemAspects>();
	/// <summary>
	/// Per-cell view of the inventory across all tabs, indexed as tab offset (0, 20 or 40) plus
	/// cell 0 to 19. It is rebuilt by SlotsSetterMethod, so the third tab needs at least 60 entries
	/// here.
	/// </summary>
	public List<ItemAspects> Slots = new List<ItemAspects>();
	public int SlotsX;
	public int SlotsY;
	/// <summary>
	/// Set in Start to SlotsX times SlotsY, for example 5 by 4 gives 20 cells per tab.
	/// </summary>
	private int TabSlots;
	private int TotalSlots;
	public int SlotsTabs;
	public int AmountOfItems;
	public int MaxItemsPosible;
	/// <summary>
	/// Runs the actual item effects. It is created with new rather than fetched as a component, and
	/// the use method calls into it.
	/// </summary>
	private UsingItemFunctions ItemsUser = new UsingItemFunctions();
	public ItemDatabase ItemsDatabase;
	private List<int> IDs = new List<int>();
	
	
	//////// Visual Varaibles ////////
	
	
	public GUISkin BoxesSkin;
	public float WindowX;
	public float WindowY;
	public float WindowSizeX;
	public float WindowSizeY;
	public float BoxesAnchorX;
	public float BoxesAnchorY;
	public float BoxSizesX;
	public float BoxSizesY;
	public float BoxOffsetX;
	public float BoxOffsetY;
	public float HighlightedIconDiff;
	
	//// Start of Variables for Inventory Item Description////
	
	public Rect ItemNameRect;
	public Rect ItemTypeRect;
	public Rect ItemDescRect;
	public Rect ButtonsGuideRect;
	public Rect TabKeysGuideRect;
	public float KeysOffsetX;
	public float KeysOffsetY;
	public Rect TabButtGuideRect;
	public float ButtOffsetX;
	public float ButtOffsetY;
	
	public Rect CoinRect;
	public Rect MoneyRect;
	
	public float ItemDescriptionOffsetX;
	public float ItemDescriptionOffsetY;
	public int CharactersPerLine;
	
	private string ItemNameLine;
	private string ItemTypeLine;
	private string ItemDescLine1;
	private string ItemDescLine2;
	private string ItemDescLine3;
	private string TabDrawCaller;
	
	//// End of Variables for Inventory Item Description ////
	
	private int PotionsCounter;
	private bool CheckedPotion;
	private int RunnersCounter;
	private bool CheckedRunner;
	
	/// <summary>
	/// Master switch for the menu: OnGUI draws the menu and turns on WhiteScreen while this is
	/// true. Update accepts inventory input only while it is true.
	/// </summary>
	public bool DisplayInventory;
	
	public enum InventorySlotTabs{
		InventoryTab1,
		InventoryTab2,
		InventoryTab3
	}
	public InventorySlotTabs CurrentInventoryTab;
	/// <summary>
	/// Names the twenty cells of one tab in row order. Twenty is given the value 20, so the numeric
	/// values skip 19. The methods in this class only switch on the names and use their own 0 to 19
	/// cell counters.
	/// </summary>
	public enum InventorySlots{
		One,
		Two,
		Three,
		Four,
		Five,
		Six,
		Seven,
		Eight,
		Nine,
		Ten,
		Eleven,
		Twelve,
		Thirteen,
		Fourteen,
		Fifteen,
		Sixteen,
		Seventeen,
		Eighteen,
		Nineteen,
		Twenty = 20
	}
	public InventorySlots CurrentSlot;
	/// <summary>
	/// Mirrors the pause state each frame: false while PauseMenuScript is enabled, which blocks
	/// slot movement, tab switching and item use.
	/// </summary>
	private bool CanMove;
	
	public int GuiDepther;
	
	//// Start of Variables to Draw Items Amounts ////
	
	public GUIStyle LettersStyle;
	
	//// End of Variables to Draw Items Amounts ////
	
	//// Private or to Hide Variables From Unity Editor ////
	
	private int ScrWid;
	private int ScreHei;
	/// <summary>
	/// Scale matrix rebuilt every Update and applied in OnGUI, so all rects below are in 1024 by
	/// 768 layout units.
	/// </summary>
	private Matrix4x4 matrix;
	private Explore_Movement ControlTyper;
	public MenuBlackScreenScript WhiteScreen;
	private PlayerCardScript Carder;
	
	public AudioSource AuSource;
	public AudioClip[] InventorySounds;//0 Moved Choice//1 and 2, Selected Inventory Tab//3 Item Used
	
	/// <summary>
	/// When true, the next OnGUI call rebuilds Slots from Inventory and then clears it. The use
	/// method raises it on every accept press, whether or not an item is consumed.
	/// </summary>
	public bool CanDrawInv;
	
	/// <summary>
	/// False while the slide-in animation runs. Update skips all input until it becomes true again.
	/// </summary>
	public bool Bounced;
	public AnimationCurve BounceCurve;
	
	/// <summary>
	/// Bounce parameters indexed as in the note below. Entries 4 (duration) and 5 (offset scale)
	/// are read but never assigned in this class, so they keep whatever values the list was given.
	/// The list needs at least 14 entries or Awake throws.
	/// </summary>
	public List<FloatsBuilder> BounceVals= new List<FloatsBuilder>();
	/*Param pos 0 WindowX, 1 BoxesAnchorX, 2 StartTimer, 3 EndTimer, 4 TimeToEnd, 5 ValueModifier, 6 ItemNameRect, 7 ItemTypeRect, 8 ItemDescRect,
	9 ButtonsGuideRect, 10 CoinRect, 11 MoneyRect, 12 TabKeysGuideRect, 13 TabButtGuideRect*/
	
	private int ItemIndex;
	private int DrawCounterDiff;
	/// <summary>
	/// Number of occupied slots after stacking, set by SlotsSetterMethod. The use method ignores
	/// slot indices at or above it.
	/// </summary>
	private int TempInvSize;
	
	private bool AddedItem;
	private int differ;
	
	private int TabAdder;
	
	/// <summary>
	/// Tab offset plus cell index of the selected cell, kept between calls of
	/// HighlightedIconDrawMethod so cells drawn before the selected one still compare against it.
	/// </summary>
	private int HighlightedIcon;
	public float AmountDiffX;
	public float AmountDiffY;
	public float HighDiffX;
	public float HighDiffY;
	public float HighSizeDiffX;
	public float HighSizeDiffY;
	public float NorDiffX;
	public float NorDiffY;
	public float NorSizeDiffX;
	public float NorSizeDiffY;
	
	private int TempIconCounter;
	
	private int ModToTab;
	/// <summary>
	/// Last value returned by ItemSelectFunction. It persists between calls because the function
	/// only updates it on the selected cell.
	/// </summary>
	private int TabSlotter;
	
	/// <summary>
	/// Latch for the controller bumpers: set when a bumper changes tab and cleared when either
	/// bumper is released, so one press moves exactly one tab.
	/// </summary>
	private bool switcheroo;
	
	private bool AcceptLimiter;
	/// <summary>
	/// Latch for the analog stick: set when a push moves the selection and cleared only when both
	/// axes return inside the plus or minus 0.5 dead zone.
	/// </summary>
	private bool LimitedStick;
	
	//// End of Private or to Hide Variables ////
	
	//// Start of Awake, Start, Update and OnGUI fucntions ////
	
	private void Awake(){//This fucntion stores the resting x positions of the window, boxes and rects for the bounce
		// Captures the inspector x positions as the resting values that the bounce animates away
		// from and settles back to. It runs in Awake so the values are stored before anything can
		// call BounceStarterM and move the rects.
		BounceVals[0].ParamValue = WindowX;
		BounceVals[1].ParamValue = BoxesAnchorX;
		BounceVals[6].ParamValue = ItemNameRect.x;
		BounceVals[7].ParamValue = ItemTypeRect.x;
		BounceVals[8].ParamValue = ItemDescRect.x;
		BounceVals[9].ParamValue = ButtonsGuideRect.x;
		BounceVals[10].ParamValue = CoinRect.x;
		BounceVals[11].ParamValue = MoneyRect.x;
		BounceVals[12].ParamValue = TabKeysGuideRect.x;
		BounceVals[13].ParamValue = TabButtGuideRect.x;
	}
	/// <summary>
	/// Sizes the slot view and looks up the other components this script depends on.
	/// </summary>
	private void Start(){//This function calculates the slots per Tab, fills the Slots and gets the components used
		TabSlots = SlotsX * SlotsY;
		
		// Fills Slots with MaxItemsPosible blank entries. SlotsSetterMethod and the draw methods
		// overwrite entries by index and never add any, so this count fixes the highest usable
		// index.
		for(int Counter = 0;Counter < MaxItemsPosible;Counter++){
			Slots.Add(new ItemAspects());
		}
		
		// Finds the database by its tag, replacing anything assigned in the inspector. If no
		// object carries the tag, this line throws.
		ItemsDatabase = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
		
		ControlTyper = GetComponent<Explore_Movement>();
		
		Purse = GetComponent<PlayerPurseScript>();
		// Starts the coin animation once. The coroutine restarts itself, so it keeps running for
		// the life of this component.
		StartCoroutine(CoinSpinRoutine());
		Carder = GetComponent<PlayerCardScript>();
	}
	/// <summary>
	/// Runs every frame. It rebuilds the GUI scale, tracks pause state, and either advances the
	/// bounce or handles inventory input, never both in the same frame.
	/// </summary>
	private void  Update(){//Calculates the Resolution and Inventory's ammount of Items
		
		ScrWid = Screen.width;
		ScreHei = Screen.height;
		
		float RATIOWID = 1024.0f;
		float RATIOHEI = 768.0f;
		
		// Scales x and y independently, so the layout stretches rather than letterboxes. For
		// example, a 1920 by 1080 screen gives scales of 1.875 and 1.40625.
		matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (ScrWid / RATIOWID, ScreHei / RATIOHEI, 1.0f));
		
		//// Start of Pause Check ////
		
		if(GetComponent<PauseMenuScript>().enabled){
			// Flips CanMove only when it disagrees with the pause state, so it always ends the
			// frame as the opposite of PauseMenuScript.enabled.
			if(CanMove){
				CanMove = !CanMove;
			}
		}else{
			if(!CanMove){
				CanMove = !CanMove;
			}
		}
		
		//// End of Pause Check ////
		
		AmountOfItems = Inventory.Count;
		
		//// Start of the Bounce Method ////
		if(!Bounced){
			// During the bounce, each rect's x is its rest value plus ValueModifier times the
			// curve at the elapsed fraction. For example, with rest 100, modifier 50 and curve
			// values 1, 0.5 and 0, WindowX goes 150, 125, 100.
			if(Time.time <= BounceVals[3].ParamValue){
				// InverseLerp clamps to 0 to 1, so the fraction is 0 at StartTimer and 1 at
				// EndTimer.
				float TimeFraction =  Mathf.InverseLerp(BounceVals[2].ParamValue , BounceVals[3].ParamValue , Time.time);
				WindowX = BounceVals[0].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(TimeFraction);
				BoxesAnchorX = BounceVals[1].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(TimeFraction);
				ItemNameRect.x = BounceVals[6].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(TimeFraction);
				ItemTypeRect.x =  BounceVals[7].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(TimeFraction);
				ItemDescRect.x = BounceVals[8].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(TimeFraction);
				ButtonsGuideRect.x = BounceVals[9].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(TimeFraction);
				CoinRect.x = BounceVals[10].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(TimeFraction);
				MoneyRect.x =  BounceVals[11].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(TimeFraction);
				TabKeysGuideRect.x = BounceVals[12].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(TimeFraction);
				TabButtGuideRect.x = BounceVals[13].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(TimeFraction);
			}else{
				// After EndTimer the rects snap exactly to their rest values, so the layout does
				// not depend on where the curve ends. Setting Bounced then hands Update over to
				// input handling.
				WindowX = BounceVals[0].ParamValue;
				BoxesAnchorX = BounceVals[1].ParamValue;
				ItemNameRect.x = BounceVals[6].ParamValue;
				ItemTypeRect.x =  BounceVals[7].ParamValue;
				ItemDescRect.x = BounceVals[8].ParamValue;
				ButtonsGuideRect.x = BounceVals[9].ParamValue;
				CoinRect.x = BounceVals[10].ParamValue;
				MoneyRect.x =  BounceVals[11].ParamValue;
				TabKeysGuideRect.x = BounceVals[12].ParamValue;
				TabButtGuideRect.x = BounceVals[13].ParamValue;
				Bounced = true;
			}
		}else if(DisplayInventory && CanMove){
			// The use check runs before navigation, so an accept press acts on the ItemIndex
			// computed in the previous OnGUI, which is the slot selected before any arrow press
			// this frame.
			UseItemFromInventoryMethod(ItemIndex);
			TabsSwitcherMethod();
			
			// Each case passes the Left, Right, Down and Up neighbours of the current cell in a 5
			// by 4 grid numbered row by row. Left and right wrap within a row, and down and up
			// wrap between the bottom and top rows. For example, One goes left to Five, down to
			// Six and up to Sixteen, and Twenty goes right to Sixteen and down to Five.
			switch(CurrentSlot){
			case InventorySlots.One:
				SlotSelectorMethod(InventorySlots.Five , InventorySlots.Two , InventorySlots.Six , InventorySlots.Sixteen);
				break;
			case InventorySlots.Two:
				SlotSelectorMethod(InventorySlots.One , InventorySlots.Three , InventorySlots.Seven , InventorySlots.Seventeen);
				break;
			case InventorySlots.Three:
				SlotSelectorMethod(InventorySlots.Two , InventorySlots.Four , InventorySlots.Eight , InventorySlots.Eighteen);
				break;
			case InventorySlots.Four:
				SlotSelectorMethod(InventorySlots.Three , InventorySlots.Five , InventorySlots.Nine , InventorySlots.Nineteen);
				break;
			case InventorySlots.Five:
				SlotSelectorMethod(InventorySlots.Four , InventorySlots.One , InventorySlots.Ten , InventorySlots.Twenty);
				break;
			case InventorySlots.Six:
				SlotSelectorMethod(InventorySlots.Ten , InventorySlots.Seven , InventorySlots.Eleven , InventorySlots.One);
				break;
			case InventorySlots.Seven:
				SlotSelectorMethod(InventorySlots.Six , InventorySlots.Eight , InventorySlots.Twelve , InventorySlots.Two);
				break;
			case InventorySlots.Eight:
				SlotSelectorMethod(InventorySlots.Seven , InventorySlots.Nine , InventorySlots.Thirteen , InventorySlots.Three);
				break;
			case InventorySlots.Nine:
				SlotSelectorMethod(InventorySlots.Eight , InventorySlots.Ten , InventorySlots.Fourteen , InventorySlots.Four);
				break;
			case InventorySlots.Ten:
				SlotSelectorMethod(InventorySlots.Nine , InventorySlots.Six , InventorySlots.Fifteen , InventorySlots.Five);
				break;
			case InventorySlots.Eleven:
				SlotSelectorMethod(InventorySlots.Fifteen , InventorySlots.Twelve , InventorySlots.Sixteen , InventorySlots.Six);
				break;
			case InventorySlots.Twelve:
				SlotSelectorMethod(InventorySlots.Eleven , InventorySlots.Thirteen , InventorySlots.Seventeen , InventorySlots.Seven);
				break;
			case InventorySlots.Thirteen:
				SlotSelectorMethod(InventorySlots.Twelve , InventorySlots.Fourteen , InventorySlots.Eighteen , InventorySlots.Eight);
				break;
			case InventorySlots.Fourteen:
				SlotSelectorMethod(InventorySlots.Thirteen , InventorySlots.Fifteen , InventorySlots.Nineteen , InventorySlots.Nine);
				break;
			case InventorySlots.Fifteen:
				SlotSelectorMethod(InventorySlots.Fourteen , InventorySlots.Eleven , InventorySlots.Twenty , InventorySlots.Ten);
				break;
			case InventorySlots.Sixteen:
				SlotSelectorMethod(InventorySlots.Twenty , InventorySlots.Seventeen , InventorySlots.One , InventorySlots.Eleven);
				break;
			case InventorySlots.Seventeen:
				SlotSelectorMethod(InventorySlots.Sixteen , InventorySlots.Eighteen , InventorySlots.Two , InventorySlots.Twelve);
				break;
			case InventorySlots.Eighteen:
				SlotSelectorMethod(InventorySlots.Seventeen , InventorySlots.Nineteen , InventorySlots.Three , InventorySlots.Thirteen);
				break;
			case InventorySlots.Nineteen:
				SlotSelectorMethod(InventorySlots.Eighteen , InventorySlots.Twenty , InventorySlots.Four , InventorySlots.Fourteen);
				break;
			case InventorySlots.Twenty:
				SlotSelectorMethod(InventorySlots.Nineteen , InventorySlots.Sixteen , InventorySlots.Five , InventorySlots.Fifteen);
				break;
			}
		}
	}
	
	/// <summary>
	/// Applies depth, skin and scale matrix on every GUI event, because GUI state is not kept
	/// between OnGUI calls.
	/// </summary>
	private void  OnGUI(){
		
		//// Start of Inventory Display ////
		
		GUI.depth = GuiDepther;
		GUI.skin = BoxesSkin;
		GUI.matrix = matrix;
		
		switch(DisplayInventory){
			case(false):
				// While the menu is closed, WhiteScreen is turned off unless the card script is
				// drawing, which leaves the overlay on for it.
				if(WhiteScreen.enabled && !Carder.CanDrawCard){
					WhiteScreen.enabled = !WhiteScreen.enabled;
				}
				break;
				
			case(true):
				// While the menu is open, the overlay is turned on before the menu is drawn.
				if(!WhiteScreen.enabled){
					WhiteScreen.enabled = !WhiteScreen.enabled;
				}
				MenuDisplayMethod();
				break;
		}
		
		//// End of Inventory Display ////
		
	}
	
	//// End of Awake, Start, Update and OnGUI fucntions ////
	
	//// Start of selfdescriptive methods ////
	
	public void BounceStarterM(){//Begins Method bounce routine
			// Clearing Bounced makes Update animate again, from now until now plus the duration in
			// entry 4.
			Bounced = false;
			BounceVals[2].ParamValue = Time.time;
			BounceVals[3].ParamValue = BounceVals[2].ParamValue + BounceVals[4].ParamValue;
			// The first eight rects are placed at the curve's start value at once so there is no
			// frame at the rest position. TabKeysGuideRect and TabButtGuideRect are not set here
			// and first move on the next Update.
			WindowX = BounceVals[0].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
			BoxesAnchorX = BounceVals[1].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
			ItemNameRect.x = BounceVals[6].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
			ItemTypeRect.x = BounceVals[7].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
			ItemDescRect.x = BounceVals[8].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
			ButtonsGuideRect.x = BounceVals[9].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
			CoinRect.x = BounceVals[10].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
			MoneyRect.x = BounceVals[11].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
	}
	
	/// <summary>
	/// ItemsCompendium is indexed by item ID, so IdToAdd must be a valid index into it.
	/// SpawnPickIfCan is called with the same ID before the entry is appended. Duplicates are
	/// allowed, and each call adds one more list entry.
	/// </summary>
	public void InventoryAdderMethod(int IdToAdd){//Adds an Item to the inventory based on the given ID
		ItemsDatabase.SpawnPickIfCan(IdToAdd);
		Inventory.Add(ItemsDatabase.ItemsCompendium[IdToAdd]);
	}
	
	/// <summary>
	/// Appends the compendium entry for IdToAdd without calling SpawnPickIfCan.
	/// </summary>
	public void InventoryAdderNoLetterMethod(int IdToAdd){//Adds an Item to the inventory based on the given ID
		Inventory.Add(ItemsDatabase.ItemsCompendium[IdToAdd]);
	}
	
	/// <summary>
	/// Calls SpawnPickIfCan with ID 2 only; the inventory list is not changed.
	/// </summary>
	public void CallFullPotions(){//Asks the database to spawn the pick of the Item with ID 2
		ItemsDatabase.SpawnPickIfCan(2);
	}
	
	/// <summary>
	/// The incoming Counter value is overwritten with zero, so the result depends only on the
	/// inventory. An empty inventory returns 0.
	/// </summary>
	public int CheckHowManyOfType(ItemAspects.ItemType Type , int Counter){//Returns the counter of items of the specified type
		Counter = 0;
		for(int y = 0 ; y < Inventory.Count ; y++){
			if(Inventory[y].TypeOfItem == Type){
				Counter++;
			}
		}
		return Counter;
	}
	
	/// <summary>
	/// Linear scan that stops at the first match, returning false for an empty inventory.
	/// </summary>
	public bool CheckIfInventoryContains(int Id){
		bool resulter = false;//false returns

		for(int i = 0; i < Inventory.Count; i++){
			if(Inventory[i].ItemID == Id){
				resulter = true;
				break;
			}
		}
		return resulter;
	}
	
	/// <summary>
	/// Removes at most one entry per call and does nothing if the ID is absent, so removing several
	/// copies takes one call per copy, as SlotsSetterMethod does with its counters.
	/// </summary>
	public void RemoveItem(int Id){
		for(int i = 0; i < Inventory.Count; i++){
			if(Inventory[i].ItemID == Id){
				Inventory.Remove(Inventory[i]);
				break;
			}
		}
	}
	
	/// <summary>
	/// Same scan as CheckIfInventoryContains, but it matches on item type instead of ID.
	/// </summary>
	public bool CheckIfInvContainsType(ItemAspects.ItemType TypeToCheck){//Checks if the inventory contains the type specified
		bool resulter = false;
		resulter = false;
		for(int i = 0; i < Inventory.Count; i++){
			if(Inventory[i].TypeOfItem == TypeToCheck){
				resulter = true;
				break;
			}
		}
		return resulter;
	}
	
	/// <summary>
	/// Returns the ID of the earliest entry of that type in list order. SlotsSetterMethod reorders
	/// the list, so ID 0 and ID 2 entries come first after a rebuild.
	/// </summary>
	public int GetIdOfFirstType(ItemAspects.ItemType TypeToCheck){//Returns the first Item ID of the type specified
		for(int i = 0; i < Inventory.Count; i++){
			if(Inventory[i].TypeOfItem == TypeToCheck){
				return Inventory[i].ItemID;
			}
		}
		// 0 is returned when no item of the type exists, and 0 is also a real ID handled by the
		// use method. Call CheckIfInvContainsType first when the difference matters.
		return 0;
	}
	
	/// <summary>
	/// Applies the small potion effect only when health is below maximum and reports whether it
	/// did. It does not remove any item, so removal is left to the caller.
	/// </summary>
	public bool OverPotionUseM(){
		bool AddedHealth = false;
		if(GetComponent<PlayerHeatlhScript>().CurrentHealth < GetComponent<PlayerHeatlhScript>().MaxHealth){
			ItemsUser.SmallPotionUseFuntion();
			AddedHealth = true;
		}
		return AddedHealth;
	}
	
	/// <summary>
	/// Called every unpaused frame with ItemIndex, the tab offset plus the selected cell. It acts
	/// only on the frame the accept input is pressed.
	/// </summary>
	private void UseItemFromInventoryMethod(int CurrenSlotsItem){//Feeds item ID to ItemFunctionClass for use
		
		bool InputCheck = false;
		
		// Enter is the accept key for keyboard play and joystick button 0 for controller play.
		// Other input types never accept.
		switch(ControlTyper.CurrentInput){
				case(Explore_Movement.InputType.MouseAndKey):
					if(Input.GetKeyDown(KeyCode.Return)){
						InputCheck = true;
					}
				break;
				
				case(Explore_Movement.InputType.PcController):
					if(Input.GetKeyDown("joystick button 0")){
						InputCheck = true;
					}
				break;
		}
		
		if(InputCheck){
			
			// Raises the rebuild flag on every press so the next OnGUI reflects any removal or
			// reordering.
			CanDrawInv = true;
			// Indices at or above TempInvSize are past the last occupied slot. For example, with 6
			// occupied slots, cell 7 on the first tab does nothing.
			if(CurrenSlotsItem < TempInvSize){
				if(Slots[CurrenSlotsItem].ItemName != string.Empty){
					switch(Slots[CurrenSlotsItem].TypeOfItem){
						case(ItemAspects.ItemType.Consumable):
							switch(Slots[CurrenSlotsItem].ItemID){
								// ID 0 is used only when health is below maximum, so pressing
								// accept at full health keeps the item.
								case(0):
									if(GetComponent<PlayerHeatlhScript>().CurrentHealth < GetComponent<PlayerHeatlhScript>().MaxHealth){
										ItemsUser.SmallPotionUseFuntion();
										RemoveItem(0);
									}
								break;
								// ID 2 is refused while InWater is set. Otherwise one copy is
								// removed, the escape effect runs, and the menu and overlay close
								// at once.
								case(2):
									if(!this.GetComponent<Explore_Movement>().InWater){
										RemoveItem(2);
										ItemsUser.EscapeItemInventoryUse();
										DisplayInventory = false;
										WhiteScreen.GetComponent<MenuBlackScreenScript>().enabled = false;
									}
								break;
								
								// ID 44 is used only while shield durability is below its maximum.
								case(44):
									if(this.GetComponent<Explore_Movement>().Shielder.ShieldDuability < this.GetComponent<Explore_Movement>().Shielder.ShieldMaxDura){
										ItemsUser.MagicAnvilUseM();
										RemoveItem(44);
									}
								break;
								
								// ID 60 is used and removed with no condition.
								case(60):
									ItemsUser.PanaceaUseFuntion();
										RemoveItem(60);
								break;
							}
						break;
						
						// Key items stay in the inventory. Only ID 4 has an effect, which receives
						// this GameObject.
						case(ItemAspects.ItemType.KeyItem):
							switch(Slots[CurrenSlotsItem].ItemID){
								case(4):
									ItemsUser.UseEmployeeCardM(gameObject);
								break;
							}
						break;
						
						// Cocktails, chillies and salsas pass their own ID to the effect and
						// remove one copy of that ID. Cocktails and salsas also return the player
						// to Exploring and close the menu, while chillies leave it open.
						case(ItemAspects.ItemType.Cocktail):
							ItemsUser.DrinkThatDrinkM(Slots[CurrenSlotsItem].ItemID);
							RemoveItem(Slots[CurrenSlotsItem].ItemID);
							GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
							DisplayInventory = false;
						break;
						
						case(ItemAspects.ItemType.Chilli):
							ItemsUser.EatThatChilliM(Slots[CurrenSlotsItem].ItemID);
							RemoveItem(Slots[CurrenSlotsItem].ItemID);
						break;
						
						case(ItemAspects.ItemType.Salsa):
							ItemsUser.ThrowThatSalsaM(Slots[CurrenSlotsItem].ItemID);
							RemoveItem(Slots[CurrenSlotsItem].ItemID);
							GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
							DisplayInventory = false;
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilds Slots from Inventory while CanDrawInv is set. All real work happens on the Cr == 0
	/// pass, which also reorders Inventory itself, so the list order seen by other methods changes
	/// after a rebuild.
	/// </summary>
	private void SlotsSetterMethod(){//Sets item per slot
		
		// The loop runs MaxItemsPosible times. At the first pass Cr may jump ahead to 1 or 2 to
		// leave room for the stacked entries.
		if(CanDrawInv){
			for(int Cr = 0 ; Cr < MaxItemsPosible ; Cr++){
				// Clears every slot and all counters, then puts the first ID 0 entry in slot 0 and
				// counts every ID 0 entry.
				if(Cr == 0){
					for(int y = 0 ; y < Slots.Count ; y++){
						Slots[y] = new ItemAspects();
					}
					for(int y = 0 ; y < IDs.Count ; y++){
						IDs[y] = -1;
					}
					CheckedPotion = false;
					CheckedRunner = false;
					PotionsCounter = 0;
					RunnersCounter = 0;
					differ = 0;
					for(int y = 0 ; y < Inventory.Count ; y++){
							if(Inventory[y].ItemID == 0){
								if(!CheckedPotion){
									Slots[Cr] = Inventory[y];
									CheckedPotion = true;
								}
								PotionsCounter++;
							}
					}
				}
				
				// The first ID 2 entry goes to slot 1 if an ID 0 stack already holds slot 0,
				// otherwise to slot 0. Every ID 2 entry is counted.
				if(Cr == 0){
					for(int y = 0 ; y < Inventory.Count ; y++){
						if(Inventory[y].ItemID == 2){
							if(!CheckedRunner){
								if(CheckedPotion){
									Slots[Cr+1] = Inventory[y];
								}
								if(!CheckedPotion){
									Slots[Cr] = Inventory[y];
								}
								CheckedRunner = true;
							}
							RunnersCounter++;
						}
					}
				}
				
				// Moves all ID 2 entries to the front: it removes them, pads the list back to full
				// length, shifts the rest to the end, then writes ID 2 into the first
				// RunnersCounter positions. For example, [A, 2, B, 2] becomes [A, B], then [A, B,
				// A, B], then [2, 2, A, B].
				if(CheckedRunner && Cr == 0){
					for(int y = 0 ; y < RunnersCounter ; y++){
						RemoveItem(2);
					}
					int Differ = Inventory.Count;
					for(int y = 0 ; y < RunnersCounter ; y++){
						Inventory.Add(ItemsDatabase.ItemsCompendium[0]);
					}
					int Super = Inventory.Count;
					for(int y = 0 ; y < Differ ; y++){
						// The shift copies from the back so no source entry is overwritten before
						// it has been copied.
						Inventory[Super-(y+1)] = Inventory[Differ-(y+1)];
					}
					for(int y = 0 ; y < RunnersCounter ; y++){
						Inventory[y] = ItemsDatabase.ItemsCompendium[2];
					}
				}
				
				// The same move for ID 0 entries runs after the ID 2 move, so ID 0 ends up first,
				// then ID 2, then the rest. For example, [0, A, 2] becomes [2, 0, A] after the ID
				// 2 step and [0, 2, A] after this step.
				if(CheckedPotion && Cr == 0){
					for(int y = 0 ; y < PotionsCounter ; y++){
						RemoveItem(0);
					}
					int Differ = Inventory.Count;
					for(int y = 0 ; y < PotionsCounter ; y++){
						Inventory.Add(ItemsDatabase.ItemsCompendium[2]);
					}
					for(int y = 0 ; y < Differ ; y++){
						// Inventory.Count does not change inside this loop, so it matches the
						// Super value used in the ID 2 block.
						Inventory[Inventory.Count-(y+1)] = Inventory[Differ-(y+1)];
					}
					for(int y = 0 ; y < PotionsCounter ; y++){
						Inventory[y] = ItemsDatabase.ItemsCompendium[0];
					}
				}
				
				// TempInvSize counts each stack as one slot. For example, 3 ID 0 entries, 2 ID 2
				// entries and 4 others give 9 minus 5 plus 2, which is 6. Cr then skips past the
				// stack slots.
				if(Cr == 0){
					if(!CheckedPotion && !CheckedRunner){
						TempInvSize = Inventory.Count;
					}
					if(!CheckedPotion && CheckedRunner || CheckedPotion && !CheckedRunner){
						TempInvSize = Inventory.Count - (PotionsCounter+RunnersCounter) + 1;
						Cr = 1;
					}
					if(CheckedPotion && CheckedRunner){
						TempInvSize = Inventory.Count - (PotionsCounter+RunnersCounter) + 2;
						Cr = 2;
					}
				}
				
				// Temper is the number of stacked entries at the front of Inventory, so Temper
				// plus differ walks the remaining entries in order.
				int Temper = PotionsCounter + RunnersCounter;
				
				// Fills slot Cr with the next entry after the stacks, skipping entries whose ID is
				// 99999. Entries that fall past the end leave the cleared slot in place.
				if((differ < Inventory.Count - Temper)){
					if(Inventory[Temper+differ].ItemID != 99999){
						Slots[Cr] = Inventory[Temper+differ];
					}
				}
				
				
				if(differ >= Inventory.Count){
					Slots[Cr] = new ItemAspects();
				}
				
				differ++;
				// The flag is cleared at the last index, so the rebuild happens once per raise of
				// CanDrawInv rather than every frame.
				if(Cr == MaxItemsPosible-1){
					CanDrawInv = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Draws the whole open menu. The slot rebuild runs first so that every draw below reads the
	/// updated Slots.
	/// </summary>
	private void MenuDisplayMethod(){
		
		//// Calls Methods ////
		
		SlotsSetterMethod();
		
		TabDrawMethod();
		
		ButtonsGuideDrawMethod();
		
		MoneyDrawMethod();
		
		//// Start of Boxes Draw and Anchor Methods ////
		
		int Counter = 0;
		
		// Cells are numbered row by row from 0. This matches the navigation table in Update only
		// when SlotsX is 5 and SlotsY is 4.
		for(int j = 0;j < SlotsY;j++){
			for(int i = 0;i < SlotsX;i++){
				
				// Sets ItemIndex as a side effect, and Update later reads it for item use. Before
				// the loop reaches the selected cell, the call returns the previous value, so
				// after the first frame the index stays on the selected cell.
				ItemIndex = ItemSelectFunction(CurrentInventoryTab , Counter);
				
				// The detail panel is drawn once per cell with the current ItemIndex, so the same
				// text is drawn repeatedly at the same rects in one pass.
				ItemDataDraw(ItemIndex);
				
				// Cell rect from the bouncing anchor plus column and row offsets. For example,
				// anchor x 100 with offset 60 puts column 2 at x 220.
				Rect PosRect = new Rect(BoxesAnchorX + (BoxOffsetX*i),BoxesAnchorY + (j*(BoxOffsetY)),BoxSizesX , BoxSizesY);
				
				// All three tab cases make the same calls. Only the tab value passed to the icon
				// drawer differs.
				switch(CurrentInventoryTab){
					case(InventorySlotTabs.InventoryTab1):
						
						SelectedSlotChangerMethod(PosRect , Counter);
						
						HighlightedIconDrawMethod(Counter , InventorySlotTabs.InventoryTab1 , PosRect);
						
						Counter++;
					break;
					case(InventorySlotTabs.InventoryTab2):
						
						SelectedSlotChangerMethod(PosRect , Counter);
						
						HighlightedIconDrawMethod(Counter , InventorySlotTabs.InventoryTab2 , PosRect);
						
						Counter++;
					break;
					case(InventorySlotTabs.InventoryTab3):
						
						SelectedSlotChangerMethod(PosRect , Counter);
						
						HighlightedIconDrawMethod(Counter , InventorySlotTabs.InventoryTab3 , PosRect);
						
						Counter++;
					break;
				}
				
			}
		}
		
		//// End of Boxes Draw and Anchor Methods ////
		
	}
	
	//// End of Selfdescriptive methods ////
	private void TabDrawMethod(){
		// Custom styles 2, 3 and 4 of BoxesSkin give the window background for tabs 1, 2 and 3, so
		// the skin needs at least five custom styles.
		switch(CurrentInventoryTab){
			case(InventorySlotTabs.InventoryTab1):
				TabDrawCaller = BoxesSkin.customStyles[2].name;
			break;
			
			case(InventorySlotTabs.InventoryTab2):
				TabDrawCaller = BoxesSkin.customStyles[3].name;
			break;
			
			case(InventorySlotTabs.InventoryTab3):
				TabDrawCaller = BoxesSkin.customStyles[4].name;
			break;
		}
		
		GUI.Box(new Rect(WindowX,WindowY,WindowSizeX,WindowSizeY),"",BoxesSkin.GetStyle(TabDrawCaller));

	}
	
	/// <summary>
	/// Draws the icon for one cell, enlarged when it is the selected cell. Slot indices are the
	/// cell index plus 0, 20 or 40 for the current tab.
	/// </summary>
	private void HighlightedIconDrawMethod(int CurrentSelection , InventorySlotTabs CurrentTab , Rect PosRect){
		
		switch(CurrentTab){
			case(InventorySlotTabs.InventoryTab1):
				TabAdder = 0;
			break;
			
			case(InventorySlotTabs.InventoryTab2):
				TabAdder = 20;
			break;
			
			case(InventorySlotTabs.InventoryTab3):
				TabAdder = 40;
			break;
		}
		
		// HighlightedIcon is updated only when this cell is the selected one. Cells drawn earlier
		// in the pass compare against the value left from before.
		switch(CurrentSlot){
			case(InventorySlots.One):
				if(CurrentSelection == 0){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Two):
				if(CurrentSelection == 1){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Three):
				if(CurrentSelection == 2){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Four):
				if(CurrentSelection == 3){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Five):
				if(CurrentSelection == 4){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Six):
				if(CurrentSelection == 5){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Seven):
				if(CurrentSelection == 6){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Eight):
				if(CurrentSelection == 7){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Nine):
				if(CurrentSelection == 8){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Ten):
				if(CurrentSelection == 9){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Eleven):
				if(CurrentSelection == 10){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Twelve):
				if(CurrentSelection == 11){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Thirteen):
				if(CurrentSelection == 12){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Fourteen):
				if(CurrentSelection == 13){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Fifteen):
				if(CurrentSelection == 14){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Sixteen):
				if(CurrentSelection == 15){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Seventeen):
				if(CurrentSelection == 16){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Eighteen):
				if(CurrentSelection == 17){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Nineteen):
				if(CurrentSelection == 18){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Twenty):
				if(CurrentSelection == 19){
					HighlightedIcon = TabAdder + CurrentSelection;
				}
			break;
		}
		
		// Per tab, a cell is drawn with the highlighted offsets when its slot index equals
		// HighlightedIcon, and with the normal offsets otherwise. Slots with a null icon are
		// skipped in both cases.
		switch(CurrentTab){
			case(InventorySlotTabs.InventoryTab1):
				// On the first tab the offset is 0, so CurrentSelection is already the slot index.
				if(Slots[HighlightedIcon].ItemID != 99999){
					if(CurrentSelection == HighlightedIcon){
					if(Slots[CurrentSelection].ItemIcon != null){
							ItemDrawSelectMethod(true , PosRect , Slots[HighlightedIcon].ItemIcon);
						}
					}else if(Slots[HighlightedIcon].ItemID != 99999 && Slots[CurrentSelection + TabAdder].ItemIcon != null){
						ItemDrawSelectMethod(false , PosRect , Slots[CurrentSelection + TabAdder].ItemIcon);
					}
				}else if(Slots[HighlightedIcon].ItemID == 99999 && Slots[CurrentSelection + TabAdder].ItemIcon != null){
					ItemDrawSelectMethod(false , PosRect , Slots[CurrentSelection + TabAdder].ItemIcon);
				}
			break;
			
			case(InventorySlotTabs.InventoryTab2):
				if(Slots[HighlightedIcon].ItemID != 99999){
					if(CurrentSelection + 20 == HighlightedIcon){
					if(Slots[CurrentSelection + 20].ItemIcon != null){
							ItemDrawSelectMethod(true , PosRect , Slots[HighlightedIcon].ItemIcon);
						}
					}else if(Slots[HighlightedIcon].ItemID != 99999 && Slots[CurrentSelection + TabAdder].ItemIcon != null){
						ItemDrawSelectMethod(false , PosRect , Slots[CurrentSelection + TabAdder].ItemIcon);
					}
				}else if(Slots[HighlightedIcon].ItemID == 99999 && Slots[CurrentSelection + TabAdder].ItemIcon != null){
					ItemDrawSelectMethod(false , PosRect , Slots[CurrentSelection + TabAdder].ItemIcon);
				}
			break;
			
			case(InventorySlotTabs.InventoryTab3):
				if(Slots[HighlightedIcon].ItemID != 99999){
					if(CurrentSelection + 40 == HighlightedIcon){
					if(Slots[CurrentSelection + 40].ItemIcon != null){
							ItemDrawSelectMethod(true , PosRect , Slots[HighlightedIcon].ItemIcon);
						}
					}else if(Slots[HighlightedIcon].ItemID != 99999 && Slots[CurrentSelection + TabAdder].ItemIcon != null){
						ItemDrawSelectMethod(false , PosRect , Slots[CurrentSelection + TabAdder].ItemIcon);
					}
				}else if(Slots[HighlightedIcon].ItemID == 99999 && Slots[CurrentSelection + TabAdder].ItemIcon != null){
					ItemDrawSelectMethod(false , PosRect , Slots[CurrentSelection + TabAdder].ItemIcon);
				}
			break;
		}
	}
	
	/// <summary>
	/// Shows the control hints for the active input type next to the window.
	/// </summary>
	private void ButtonsGuideDrawMethod(){
		
		// Fetches the movement component if Start has not yet set it, because OnGUI reads its
		// input type below.
		if(ControlTyper == null){
			ControlTyper = GetComponent<Explore_Movement>();
		}
		
		// For keyboard play, the three tab number keys are stacked at KeysOffsetY steps, and the
		// key of the current tab is pushed right by KeysOffsetX.
		switch(ControlTyper.CurrentInput){
			case(Explore_Movement.InputType.MouseAndKey):
				GUI.Box(ButtonsGuideRect , "" , BoxesSkin.GetStyle("Inv Buttons 2"));
				switch(CurrentInventoryTab){
					case(InventorySlotTabs.InventoryTab1):
						GUI.Box(new Rect(TabKeysGuideRect.x + KeysOffsetX , TabKeysGuideRect.y , TabKeysGuideRect.width , TabKeysGuideRect.height) , "" , BoxesSkin.GetStyle("Number 1"));
						GUI.Box(new Rect(TabKeysGuideRect.x , TabKeysGuideRect.y + KeysOffsetY , TabKeysGuideRect.width , TabKeysGuideRect.height) , "" , BoxesSkin.GetStyle("Number 2"));
						GUI.Box(new Rect(TabKeysGuideRect.x , TabKeysGuideRect.y + (KeysOffsetY*2) , TabKeysGuideRect.width , TabKeysGuideRect.height) , "" , BoxesSkin.GetStyle("Number 3"));
					break;
					
					case(InventorySlotTabs.InventoryTab2):
						GUI.Box(TabKeysGuideRect , "" , BoxesSkin.GetStyle("Number 1"));
						GUI.Box(new Rect(TabKeysGuideRect.x + KeysOffsetX , TabKeysGuideRect.y + KeysOffsetY , TabKeysGuideRect.width , TabKeysGuideRect.height) , "" , BoxesSkin.GetStyle("Number 2"));
						GUI.Box(new Rect(TabKeysGuideRect.x , TabKeysGuideRect.y + (KeysOffsetY*2) , TabKeysGuideRect.width , TabKeysGuideRect.height) , "" , BoxesSkin.GetStyle("Number 3"));
					break;
					
					case(InventorySlotTabs.InventoryTab3):
						GUI.Box(TabKeysGuideRect , "" , BoxesSkin.GetStyle("Number 1"));
						GUI.Box(new Rect(TabKeysGuideRect.x , TabKeysGuideRect.y  + KeysOffsetY, TabKeysGuideRect.width , TabKeysGuideRect.height) , "" , BoxesSkin.GetStyle("Number 2"));
						GUI.Box(new Rect(TabKeysGuideRect.x + KeysOffsetX , TabKeysGuideRect.y + (KeysOffsetY*2) , TabKeysGuideRect.width , TabKeysGuideRect.height) , "" , BoxesSkin.GetStyle("Number 3"));
					break;
				}
			break;
			
			// For controller play, both bumper hints are drawn, with the right one placed at the
			// offset from the left.
			case(Explore_Movement.InputType.PcController):
				GUI.Box(ButtonsGuideRect , "" , BoxesSkin.GetStyle("Inv Buttons"));
				GUI.Box(TabButtGuideRect , "" , BoxesSkin.GetStyle("Left Bump"));
				GUI.Box(new Rect(TabButtGuideRect.x + ButtOffsetX , TabButtGuideRect.y + ButtOffsetY , TabButtGuideRect.width , TabButtGuideRect.height) , "" , BoxesSkin.GetStyle("Right Bump"));
			break;
		}
	}
	
	/// <summary>
	/// Draws an icon with either the highlighted or the normal position and size offsets, and adds
	/// a stack count for the two stackable icons.
	/// </summary>
	private void ItemDrawSelectMethod(bool Highlighted , Rect DrawPos , Texture2D Icon){
		switch(Highlighted){
			case(false):
				GUI.DrawTexture(new Rect(DrawPos.x + NorDiffX,DrawPos.y + NorDiffY,DrawPos.width + NorSizeDiffX , DrawPos.height + NorSizeDiffY) , Icon);
			break;
			case(true):
				GUI.DrawTexture(new Rect(DrawPos.x + HighDiffX,DrawPos.y + HighDiffY,DrawPos.width + HighSizeDiffX , DrawPos.height + HighSizeDiffY) , Icon);
			break;
		}
		// The counter is chosen by the texture's asset name: "Potion" shows PotionsCounter and
		// "Run Away" shows RunnersCounter, so renaming those textures hides the counts.
		if(Icon.name == "Potion" || Icon.name == "Run Away"){
			switch(Icon.name){
				case("Potion"):
					TempIconCounter = PotionsCounter;
				break;
				case("Run Away"):
					TempIconCounter = RunnersCounter;
				break;
			}
			// The 1 by 1 rect relies on the "Items Counter" style to lay out the number beyond its
			// bounds.
			GUI.Label(new Rect(DrawPos.x + AmountDiffX , DrawPos.y + AmountDiffY , 1 , 1),TempIconCounter.ToString() , BoxesSkin.GetStyle("Items Counter"));
		}
		
	}
	
	/// <summary>
	/// Returns the tab offset plus the selected cell index, for example 26 for cell Seven on the
	/// second tab. The CurrentTab parameter is not read, because the tab comes from
	/// CurrentInventoryTab.
	/// </summary>
	private int ItemSelectFunction(InventorySlotTabs CurrentTab , int CurrentSelection){
		
		switch(CurrentInventoryTab){
			case(InventorySlotTabs.InventoryTab1):
				ModToTab = 0;
			break;
			
			case(InventorySlotTabs.InventoryTab2):
				ModToTab = 20;
			break;
			
			case(InventorySlotTabs.InventoryTab3):
				ModToTab = 40;
			break;
		}
		
		// TabSlotter is assigned only when CurrentSelection is the selected cell. Any other call
		// returns the value stored by an earlier call.
		switch(CurrentSlot){
			case(InventorySlots.One):
				if(CurrentSelection == 0){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Two):
				if(CurrentSelection == 1){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Three):
				if(CurrentSelection == 2){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Four):
				if(CurrentSelection == 3){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Five):
				if(CurrentSelection == 4){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Six):
				if(CurrentSelection == 5){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Seven):
				if(CurrentSelection == 6){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Eight):
				if(CurrentSelection == 7){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Nine):
				if(CurrentSelection == 8){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Ten):
				if(CurrentSelection == 9){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Eleven):
				if(CurrentSelection == 10){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Twelve):
				if(CurrentSelection == 11){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Thirteen):
				if(CurrentSelection == 12){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Fourteen):
				if(CurrentSelection == 13){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Fifteen):
				if(CurrentSelection == 14){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Sixteen):
				if(CurrentSelection == 15){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Seventeen):
				if(CurrentSelection == 16){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Eighteen):
				if(CurrentSelection == 17){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Nineteen):
				if(CurrentSelection == 18){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
			
			case(InventorySlots.Twenty):
				if(CurrentSelection == 19){
					TabSlotter = ModToTab + CurrentSelection;
				}
			break;
		}
		
		return TabSlotter;
		
	}
	
	/// <summary>
	/// Fills and draws the name, type and up to three description lines for one slot. Slots whose
	/// ID is 99999 clear the lines and draw nothing.
	/// </summary>
	private void ItemDataDraw(int CurrentItem){
		if(Slots[CurrentItem].ItemID != 99999){
			ItemNameLine = Slots[CurrentItem].ItemName;
			// Only three types have a label. For other types, such as Cocktail, Chilli and Salsa,
			// ItemTypeLine keeps the text from whatever slot was shown before.
			switch(Slots[CurrentItem].TypeOfItem){
				case(ItemAspects.ItemType.Consumable):
					ItemTypeLine = "Consumable";
				break;
				
				case(ItemAspects.ItemType.KeyItem):
					ItemTypeLine = "Key Item";
				break;
				
				case(ItemAspects.ItemType.QuestItem):
					ItemTypeLine = "Quest Item";
				break;
			}
			// ID 43 gets a live description from the player's shield: its level, its durability,
			// and a condition taken from OverState and ShieldState.
			if(Slots[CurrentItem].ItemID == 43){
				
				ItemDescLine1 = string.Empty;
				ItemDescLine2 = string.Empty;
				ItemDescLine3 = string.Empty;
				
				PlayerShieldScr MyShield = ControlTyper.PlayerShield.GetComponent<PlayerShieldScr>();
				
				switch(MyShield.ShieldLevel){
					case(PlayerShieldScr.ShieldLevels.Basic):
						ItemDescLine1 = "Basic Shield";
					break;
					
					case(PlayerShieldScr.ShieldLevels.Sturdy):
						ItemDescLine1 = "Sturdy Shield";
					break;
					
					case(PlayerShieldScr.ShieldLevels.Super):
						ItemDescLine1 = "Super Shield";
					break;
					
					case(PlayerShieldScr.ShieldLevels.Legendary):
						ItemDescLine1 = "Legendary Shield";
					break;
				}
				
				// Negative durability is shown as 0, for example "Shield Endurance 0 / 10".
				if(MyShield.ShieldDuability >= 0){
					ItemDescLine2 = "Shield Endurance " + MyShield.ShieldDuability + " / " + MyShield.ShieldMaxDura;
				}else{
					ItemDescLine2 = "Shield Endurance " + 0 + " / " + MyShield.ShieldMaxDura;
				}
				
				switch(MyShield.OverState){
					case(PlayerShieldScr.OverStates.Useable):
						switch(MyShield.ShieldState){
							case(PlayerShieldScr.ShieldStates.OverHalf):
								ItemDescLine3 = "Excellent Condition";
							break;
							
							case(PlayerShieldScr.ShieldStates.LessHalf):
								ItemDescLine3 = "Not Looking Good";
							break;
							
							case(PlayerShieldScr.ShieldStates.Critical):
								ItemDescLine3 = "Barely Holding On";
							break;
						}
					break;
					
					case(PlayerShieldScr.OverStates.Broken):
						ItemDescLine3 = "Broken";
					break;
				}
			}else if(Slots[CurrentItem].ItemDescription.Length <= CharactersPerLine){
				ItemDescLine1 = Slots[CurrentItem].ItemDescription;
				ItemDescLine2 = string.Empty;
				ItemDescLine3 = string.Empty;
			}else if(Slots[CurrentItem].ItemDescription.Length > CharactersPerLine && Slots[CurrentItem].ItemDescription.Length <= CharactersPerLine*2){
				TwoLinerDescription(Slots[CurrentItem].ItemDescription , Slots[CurrentItem].ItemDescription.Length);
				ItemDescLine3 = string.Empty;
			}else if(Slots[CurrentItem].ItemDescription.Length > CharactersPerLine*2 && Slots[CurrentItem].ItemDescription.Length <= CharactersPerLine*3){
				ThreeLinerDescription(Slots[CurrentItem].ItemDescription , Slots[CurrentItem].ItemDescription.Length);
			}
			
			// The three description lines are stacked ItemDescriptionOffsetY apart under
			// ItemDescRect.
			GUI.Label(ItemNameRect , ItemNameLine , LettersStyle);
			GUI.Label(ItemTypeRect , ItemTypeLine , LettersStyle);
			GUI.Label(ItemDescRect , ItemDescLine1 , LettersStyle);
			GUI.Label(new Rect(ItemDescRect.x , ItemDescRect.y + ItemDescriptionOffsetY , ItemDescRect.width , ItemDescRect.height) , ItemDescLine2 , LettersStyle);
			GUI.Label(new Rect(ItemDescRect.x , ItemDescRect.y + (ItemDescriptionOffsetY*2) , ItemDescRect.width , ItemDescRect.height) , ItemDescLine3 , LettersStyle);
		}else{
			ItemNameLine = string.Empty;
			ItemTypeLine = string.Empty;
			ItemDescLine1 = string.Empty;
			ItemDescLine2 = string.Empty;
			ItemDescLine3 = string.Empty;
		}
	}
	
	/// <summary>
	/// Remove keeps the first CharactersPerLine characters and Substring keeps the rest, splitting
	/// without regard to word boundaries.
	/// </summary>
	private void TwoLinerDescription(string ItemDescription , int LineLenght){//Divides the Item Description String at 'CharactersPerLine'
		ItemDescLine1 = ItemDescription.Remove(CharactersPerLine);
		ItemDescLine2 = ItemDescription.Substring(CharactersPerLine);
	}
	
	/// <summary>
	/// For example, with 20 characters per line and a 50-character text, this produces characters 0
	/// to 19, 20 to 39 and 40 to 49.
	/// </summary>
	private void ThreeLinerDescription(string ItemDescription , int LineLenght){
		ItemDescLine1 = ItemDescription.Remove(CharactersPerLine);
		
		ItemDescLine2 = ItemDescription.Substring(CharactersPerLine);
		// Trims the remainder to its first CharactersPerLine characters, which form the middle
		// line.
		ItemDescLine2 = ItemDescLine2.Remove(CharactersPerLine);
		
		ItemDescLine3 = ItemDescription.Substring(CharactersPerLine*2);
	}
	
	/// <summary>
	/// Changes the shown tab. Keyboard keys pick a tab directly, while the controller bumpers cycle
	/// through the tabs.
	/// </summary>
	private void TabsSwitcherMethod(){
		
		switch(ControlTyper.CurrentInput){
			
			case(Explore_Movement.InputType.MouseAndKey):
				// The top-row and keypad keys for 1, 2 and 3 each select their tab, and each one
				// plays the tab sound.
				if(Input.GetKeyDown(KeyCode.Keypad1) || Input.GetKeyDown(KeyCode.Alpha1)){
					AuSource.PlayOneShot(InventorySounds[1]);
					CurrentInventoryTab = InventorySlotTabs.InventoryTab1;
				}
				
				if(Input.GetKeyDown(KeyCode.Keypad2) || Input.GetKeyDown(KeyCode.Alpha2)){
					AuSource.PlayOneShot(InventorySounds[1]);
					CurrentInventoryTab = InventorySlotTabs.InventoryTab2;
				}	
				
				if(Input.GetKeyDown(KeyCode.Keypad3) || Input.GetKeyDown(KeyCode.Alpha3)){
					AuSource.PlayOneShot(InventorySounds[1]);
					CurrentInventoryTab = InventorySlotTabs.InventoryTab3;
				}
			break;
			
			case(Explore_Movement.InputType.PcController):
				
				// Releasing either bumper clears the latch, so the next press can move again.
				if(Input.GetButtonUp("joystick button 5") || Input.GetButtonUp("joystick button 4")){
					switcheroo = false;
				}
				
				// Joystick button 5 cycles forward through 1, 2, 3 and back to 1, and button 4
				// cycles backward. The latch also stops a second bumper in the same frame from
				// undoing the first move.
				switch(CurrentInventoryTab){
					
					case(InventorySlotTabs.InventoryTab1):
					
						if(Input.GetButtonDown("joystick button 5") && !switcheroo){
							switcheroo = true;
							AuSource.PlayOneShot(InventorySounds[1]);
							CurrentInventoryTab = InventorySlotTabs.InventoryTab2;
						}
						
						if(Input.GetButtonDown("joystick button 4") && !switcheroo){
							switcheroo = true;
							AuSource.PlayOneShot(InventorySounds[1]);
							CurrentInventoryTab = InventorySlotTabs.InventoryTab3;
						}
						
					break;
					case(InventorySlotTabs.InventoryTab2):
					
						if(Input.GetButtonDown("joystick button 5") && !switcheroo){
							switcheroo = true;
							AuSource.PlayOneShot(InventorySounds[1]);
							CurrentInventoryTab = InventorySlotTabs.InventoryTab3;
						}
						
						if(Input.GetButtonDown("joystick button 4") && !switcheroo){
							switcheroo = true;
							AuSource.PlayOneShot(InventorySounds[1]);
							CurrentInventoryTab = InventorySlotTabs.InventoryTab1;
						}
						
					break;
					
					case(InventorySlotTabs.InventoryTab3):
						
						if(Input.GetButtonDown("joystick button 5") && !switcheroo){
							switcheroo = true;
							AuSource.PlayOneShot(InventorySounds[1]);
							CurrentInventoryTab = InventorySlotTabs.InventoryTab1;
						}
						
						if(Input.GetButtonDown("joystick button 4")  && !switcheroo){
							switcheroo = true;
							AuSource.PlayOneShot(InventorySounds[1]);
							CurrentInventoryTab = InventorySlotTabs.InventoryTab2;
						}
						
					break;
				}
			break;
		}
	}
	
	/// <summary>
	/// Moves the selected cell to one of the four neighbours given by Update's table, playing the
	/// move sound on each change.
	/// </summary>
	private void SlotSelectorMethod(InventorySlots Left , InventorySlots Right , InventorySlots Down , InventorySlots Up){
		
		switch(ControlTyper.CurrentInput){
			case(Explore_Movement.InputType.MouseAndKey):
				if(Input.GetKeyDown(KeyCode.Return) && !AcceptLimiter){
					AcceptLimiter = true;	
				}
				
				if(Input.GetKeyUp(KeyCode.Return)){
					AcceptLimiter = false;
				}
				
				// Arrow keys are ignored while LimitedStick is set, and only the controller branch
				// clears it.
				if(Input.GetKeyDown(KeyCode.LeftArrow) && !LimitedStick){
					AuSource.PlayOneShot(InventorySounds[0]);
					CurrentSlot = Left;
				}
				
				if(Input.GetKeyDown(KeyCode.RightArrow) && !LimitedStick){
					AuSource.PlayOneShot(InventorySounds[0]);
					CurrentSlot = Right;
				}
				
				if(Input.GetKeyDown(KeyCode.DownArrow) && !LimitedStick){
					AuSource.PlayOneShot(InventorySounds[0]);
					CurrentSlot = Down;
				}
				
				if(Input.GetKeyDown(KeyCode.UpArrow) && !LimitedStick){
					AuSource.PlayOneShot(InventorySounds[0]);
					CurrentSlot = Up;
				}
			break;
			
			case(Explore_Movement.InputType.PcController):
				
				// Inside the dead zone on both axes the stick latch resets, so holding the stick
				// moves only one cell until it is released.
				if(Input.GetAxis("Y axis") < 0.5f && Input.GetAxis("Y axis") > -0.5f && Input.GetAxis("X axis") < 0.5f && Input.GetAxis("X axis") > -0.5f){
					LimitedStick = false;
				}
				
				if(Input.GetButtonDown("joystick button 0")){
					AcceptLimiter = true;	
				}
				
				if(Input.GetButtonUp("joystick button 0")){
					AcceptLimiter = false;
				}
				
				// The vertical axis is checked before the horizontal one. A diagonal push
				// therefore moves up or down, and the latch then blocks the sideways move.
				if(Input.GetAxis("Y axis") <= -0.5f && !LimitedStick){
					LimitedStick = true;
					AuSource.PlayOneShot(InventorySounds[0]);
					CurrentSlot = Down;
				}
				
				if(Input.GetAxis("Y axis") >= 0.5f && !LimitedStick){
					LimitedStick = true;
					AuSource.PlayOneShot(InventorySounds[0]);
					CurrentSlot = Up;
				}
				
				if(Input.GetAxis("X axis") <= -0.5f && !LimitedStick){
					LimitedStick = true;
					AuSource.PlayOneShot(InventorySounds[0]);
					CurrentSlot = Left;
				}
				
				if(Input.GetAxis("X axis") >= 0.5f && !LimitedStick){
					LimitedStick = true;
					AuSource.PlayOneShot(InventorySounds[0]);
					CurrentSlot = Right;
				}
				
			break;
		}
	}
	
	/// <summary>
	/// Draws each cell frame with the "SelectedSlot" style if its 0 to 19 index matches
	/// CurrentSlot, and the "Slot" style otherwise. The selected frame therefore stays in the same
	/// position when the tab changes.
	/// </summary>
	private void SelectedSlotChangerMethod(Rect DrawPosition , int CurrentSelection){
		switch(CurrentSlot){
			case(InventorySlots.One):
				if(CurrentSelection == 0){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Two):
				if(CurrentSelection == 1){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Three):
				if(CurrentSelection == 2){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Four):
				if(CurrentSelection == 3){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Five):
				if(CurrentSelection == 4){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Six):
				if(CurrentSelection == 5){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Seven):
				if(CurrentSelection == 6){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Eight):
				if(CurrentSelection == 7){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Nine):
				if(CurrentSelection == 8){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Ten):
				if(CurrentSelection == 9){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Eleven):
				if(CurrentSelection == 10){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Twelve):
				if(CurrentSelection == 11){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Thirteen):
				if(CurrentSelection == 12){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Fourteen):
				if(CurrentSelection == 13){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Fifteen):
				if(CurrentSelection == 14){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Sixteen):
				if(CurrentSelection == 15){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Seventeen):
				if(CurrentSelection == 16){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Eighteen):
				if(CurrentSelection == 17){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Nineteen):
				if(CurrentSelection == 18){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
			
			case(InventorySlots.Twenty):
				if(CurrentSelection == 19){
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("SelectedSlot"));
				}else{
					GUI.Box(DrawPosition , "" , BoxesSkin.GetStyle("Slot"));
				}
			break;
		}
	}
	
	/// <summary>
	/// Fetched in Start; MoneyDrawMethod reads PlayerMoney from it on every draw.
	/// </summary>
	private PlayerPurseScript Purse;
	
	public Texture2D Coin1;
	public Texture2D Coin2;
	public Texture2D Coin3;
	public Texture2D Coin4;
	private Texture2D DisplayCoin;
	/// <summary>
	/// Draws the current coin frame and the money amount. Amounts up to 9999 are shown as numbers,
	/// so for example 10000 shows the text "Way too much" instead.
	/// </summary>
	private void MoneyDrawMethod(){
		GUI.DrawTexture(CoinRect , DisplayCoin);
		if(Purse.PlayerMoney <= 9999){
			GUI.Label(MoneyRect , Purse.PlayerMoney.ToString() , BoxesSkin.GetStyle("Money Style"));
		}else if(Purse.PlayerMoney > 9999){
			GUI.Label(MoneyRect , "Way too much" , BoxesSkin.GetStyle("Money Style"));
		}
	}
	
	/// <summary>
	/// Shows each of the four coin textures for 0.15 seconds, a full turn every 0.6 seconds.
	/// </summary>
	private IEnumerator CoinSpinRoutine(){
		DisplayCoin = Coin1;
		yield return new WaitForSeconds(0.15f);
		DisplayCoin = Coin2;
		yield return new WaitForSeconds(0.15f);
		DisplayCoin = Coin3;
		yield return new WaitForSeconds(0.15f);
		DisplayCoin = Coin4;
		yield return new WaitForSeconds(0.15f);
		// Starts a fresh copy of this routine as the current one ends, which keeps the animation
		// looping.
		StartCoroutine(CoinSpinRoutine());
	}
}
