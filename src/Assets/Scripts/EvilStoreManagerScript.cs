/*
 * Runs an in-world shop. A trigger collider notes when the player stands nearby, and a confirm
 * button then moves the camera onto the shop, locks player movement and hides the HUD. While the
 * shop is open, Update redraws a 3x3 grid of nine item sprites every frame, highlights the
 * selected one, asks that item's pricing method for a price and writes it with the item's text
 * lines. Each pricing method also performs the purchase when confirm is pressed, updating money,
 * inventory, player stats and PlayerPrefs flags. LimitedAccept is set by a purchase attempt and
 * cleared only on button release, so one press buys at most once.
 */
using UnityEngine;

public class EvilStoreManagerScript : MonoBehaviour {
	
	/// <summary>
	/// Sounds by index: 0 on opening the shop, 1 on closing, 2 on moving the selection, 3 on a
	/// successful purchase and 4 on a refused one, so the list needs at least five entries.
	/// </summary>
	public System.Collections.Generic.List<AudioClipsBuilder> AuClips = new System.Collections.Generic.List<AudioClipsBuilder>();
	/// <summary>
	/// True while the shop screen is open; Update uses it to choose between drawing the items and
	/// hiding them.
	/// </summary>
	private bool ActiveShop;
	/// <summary>
	/// Player movement script, found lazily in Update; it supplies the input type, the player state
	/// and the shield object.
	/// </summary>
	private Explore_Movement Inputter;
	private PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();
	private PlayerPurseScript PlayPurse;
	private PlayerInventory Pinventory;
	public GameObject ObjectToCamera;
	public GameObject TalkIcon;
	/// <summary>
	/// Set by the trigger callbacks; opening the shop needs it, and it drives the talk icon while
	/// the shop is closed.
	/// </summary>
	private bool PlayerHere;
	/// <summary>
	/// Price of the highlighted item for this frame, written by the pricing methods and read by
	/// StoreStringsFillerMethod to pick the text colour.
	/// </summary>
	private int Price;
	/// <summary>
	/// Counted once when the shop opens and increased after each refill, so the refill methods know
	/// how many slots remain without rescanning the inventory.
	/// </summary>
	private int PotionsInInventory;
	private int EscapesInInventory;
	public GameObject PotionReplenish;
	private tk2dSprite PotionReplenishSprite;
	public GameObject PotionUpgrade;
	private tk2dSprite PotionUpgradeSprite;
	
	public GameObject HealthUpgrade;
	private tk2dSprite HealthUpgradeSprite;
	
	public GameObject EscapeReplenish;
	private tk2dSprite EscapeReplenishSprite;
	public GameObject EscapeUpgrade;
	private tk2dSprite EscapeUpgradeSprite;
	
	public GameObject AttackUpgrade;
	private tk2dSprite AttackUpgradeSprite;
	public GameObject ColorItem1;
	private tk2dSprite ColorItem1Sprite;
	public GameObject ColorItem2;
	private tk2dSprite ColorItem2Sprite;
	public GameObject ColorItem3;
	private tk2dSprite ColorItem3Sprite;
	
	public GameObject PriceCoin;
	public GameObject PriceString;
	private TextMesh PriceStringText;
	
	
	public GameObject ItemName;
	private TextMesh ItemNameText;
	
	public GameObject ItemLine1;
	private TextMesh ItemLine1Text;
	
	public GameObject ItemLine2;
	private TextMesh ItemLine2Text;
	
	public GameObject ItemLine3;
	private TextMesh ItemLine3Text;
	
	public GameObject ItemLine4;
	private TextMesh ItemLine4Text;
	
	public GameObject PlayerCoin;
	private tk2dSpriteAnimator PCoinAminator;
	public TextMesh PlayerMoneyN;
	/// <summary>
	/// Items laid out as a 3x3 grid: potion refill, potion upgrade and health upgrade on the first
	/// row, escape refill, escape upgrade and attack upgrade on the second, and the three colour
	/// items on the third.
	/// </summary>
	public enum ObjectSelections{PotionReplenish, PotionUpgrade, HealthUpgrade,
		EscapeReplenish,EscapeUpgrade,
		AttackUpgrade,
		Color1,Color2,Color3};
	public ObjectSelections CurrSelection;
	
	public StoreItemsBuilderScript PotionsReplenishSetting;
	public StoreItemsBuilderScript PotionsUpgradeSetting;
	public StoreItemsBuilderScript HealthUpgradeSetting;
	public StoreItemsBuilderScript EscapeReplenishSetting;
	public StoreItemsBuilderScript EscapeUpgradeSetting;
	public StoreItemsBuilderScript AttackUpgradeSetting;
	
	public StoreItemsBuilderScript Color1Setting;
	public StoreItemsBuilderScript Color2Setting;
	public StoreItemsBuilderScript Color3Setting;
	
	/// <summary>
	/// PlayerPrefs keys, one per upgrade level; a key set to 1 marks that level as bought, and the
	/// array length is the number of levels before the item sells out.
	/// </summary>
	public string [] PotionsPref;
	public string [] EscapePref;
	public string [] HealthPref;
	public string [] AttackPref;
	
	public string SoldOutSpriteName;
	/// <summary>
	/// Tint given to every item sprite that is not selected; the selected one is set to white.
	/// </summary>
	public Color OffSpriteColor;
	
	/// <summary>
	/// Number of units a refill purchase would add, recomputed every frame by PotionRefillMethod or
	/// EscapeRefillMethod.
	/// </summary>
	private int ItemCanBuy;
	
	/// <summary>
	/// Index 0 is the price text material when the player can pay, index 1 when the price exceeds
	/// their money.
	/// </summary>
	public Material [] LettersMats;
	
	
	/// <summary>
	/// Set when a confirm press has been handled and cleared when the button is released, so
	/// holding the button does not buy repeatedly.
	/// </summary>
	private bool LimitedAccept;
	/// <summary>
	/// Set when the stick leaves the central dead zone and cleared when it returns, so a held stick
	/// moves the selection only one step.
	/// </summary>
	private bool LimitedStick;
	/// <summary>
	/// Caches every sprite, text and animator component, so all inspector references must be
	/// assigned. The closing call restores sold-out sprites from flags saved in earlier sessions.
	/// </summary>
	void Start () {
		ActiveShop=false;
		PlayerHere =false;
		PotionReplenishSprite = PotionReplenish.GetComponent<tk2dSprite>();
		PotionUpgradeSprite = PotionUpgrade.GetComponent<tk2dSprite>();
		
		HealthUpgradeSprite = HealthUpgrade.GetComponent<tk2dSprite>();
		
		EscapeReplenishSprite = EscapeReplenish.GetComponent<tk2dSprite>();
		EscapeUpgradeSprite = EscapeUpgrade.GetComponent<tk2dSprite>();
		
		AttackUpgradeSprite = AttackUpgrade.GetComponent<tk2dSprite>();
		
		ColorItem1Sprite = ColorItem1.GetComponent<tk2dSprite>();
		ColorItem2Sprite = ColorItem2.GetComponent<tk2dSprite>();
		ColorItem3Sprite = ColorItem3.GetComponent<tk2dSprite>();
		PriceStringText = PriceString.GetComponent<TextMesh>();
		ItemNameText = ItemName.GetComponent<TextMesh>();
		ItemLine1Text = ItemLine1.GetComponent<TextMesh>();
		ItemLine2Text = ItemLine2.GetComponent<TextMesh>();
		ItemLine3Text = ItemLine3.GetComponent<TextMesh>();
		ItemLine4Text = ItemLine4.GetComponent<TextMesh>();
		PCoinAminator = PlayerCoin.GetComponent<tk2dSpriteAnimator>();
		
		CheckForSoldOutsMethod();
	}
	/// <summary>
	/// Remembers the player's purse and inventory while the player is inside the trigger; objects
	/// without the Player tag are ignored.
	/// </summary>
	void OnTriggerEnter(Collider Detektor)
	{
		if(Detektor.gameObject.tag =="Player")
		{
			PlayPurse = Detektor.gameObject.GetComponent<PlayerPurseScript>();
			Pinventory = Detektor.gameObject.GetComponent<PlayerInventory>();
			PlayerHere =true;
		}
	}
	/// <summary>
	/// Only the purse and the presence flag are cleared; Update fetches the purse again from the
	/// player object on the next frame.
	/// </summary>
	void OnTriggerExit(Collider Detektor)
	{
		if(Detektor.gameObject.tag =="Player")
		{
			PlayPurse = null;
			PlayerHere =false;
		}
	}
	// Update is called once per frame
	void Update () {
		// Nothing else runs until the player's movement script has been found, because every later
		// step reads it.
		if(Inputter==null)
		{
			Inputter = Trackington.ExploreFiller(Inputter);
		}
		else if(Inputter!=null)
		{
			// Restores the purse after OnTriggerExit clears it, so the money display and the
			// prices always have one to read.
			if(PlayPurse==null)
			{
				PlayPurse = Inputter.gameObject.GetComponent<PlayerPurseScript>();
			}
			// Opening or closing runs first, so on the frame the shop opens, the item display
			// already runs with the new state.
			StoreEnterAndQuitterMethod();
			PlayerMoneyDispM();
			if(ActiveShop==true)
			{	
				Trackington.ActionIconEnabler(TalkIcon,false);
				ActiveStoreItemsDisplayerMethod(CurrSelection);
			}
			else if(ActiveShop == false)
			{
				Trackington.ActionIconEnabler(TalkIcon,PlayerHere);
				InactiveStoreItemsDisablerMethod();
			}
		}
	}
	
	/// <summary>
	/// Animates the coin and shows the current money only while the shop is open; the text is
	/// written only when it changes.
	/// </summary>
	void PlayerMoneyDispM()
	{	
		if(ActiveShop==false)
		{
			PCoinAminator.Stop();
			if(PlayerMoneyN.text != string.Empty)
			{
				PlayerMoneyN.text=string.Empty;
			}
		}
		else if(ActiveShop==true)
		{
			PCoinAminator.Play();
			if(PlayerMoneyN.text !=PlayPurse.PlayerMoney.ToString())
			{
				PlayerMoneyN.text =  PlayPurse.PlayerMoney.ToString();
			}
		}
	}
	/// <summary>
	/// Every frame, all items are dimmed to OffSpriteColor and set to scale 1 first, and only then
	/// is the selected item made white and scaled up, so the previous highlight never lingers. The
	/// selected case then prices the item, which may also buy it, fills the texts and reads
	/// navigation input.
	/// </summary>
	void ActiveStoreItemsDisplayerMethod(ObjectSelections WhiteObject)
	{
		Trackington.ObjectCheckEnabler(PriceCoin);
		Trackington.ObjectCheckEnabler(PriceString);
		Trackington.ObjectCheckEnabler(ItemName);
		Trackington.ObjectCheckEnabler(ItemLine1);
		Trackington.ObjectCheckEnabler(ItemLine2);
		Trackington.ObjectCheckEnabler(ItemLine3);
		Trackington.ObjectCheckEnabler(ItemLine4);
		PotionReplenishSprite.color = OffColorMethod(PotionReplenishSprite.color);
		PotionUpgradeSprite.color = OffColorMethod(PotionUpgradeSprite.color);
		HealthUpgradeSprite.color = OffColorMethod(HealthUpgradeSprite.color);
		EscapeReplenishSprite.color = OffColorMethod(EscapeReplenishSprite.color);
		EscapeUpgradeSprite.color = OffColorMethod(EscapeUpgradeSprite.color);
		AttackUpgradeSprite.color = OffColorMethod(AttackUpgradeSprite.color);
		ColorItem1Sprite.color = OffColorMethod(ColorItem1Sprite.color);
		ColorItem2Sprite.color = OffColorMethod(ColorItem2Sprite.color);
		ColorItem3Sprite.color = OffColorMethod(ColorItem3Sprite.color);
		AllNormalReSizer();
		// Each case passes its grid neighbours as up, down, left and right, wrapping at the edges:
		// from PotionReplenish, left wraps to HealthUpgrade and up wraps to Color1.
		switch(WhiteObject)
		{
		case ObjectSelections.PotionReplenish:
			SelectedObjectUpScaler(PotionReplenish);
			
			PotionReplenishSprite.color = Color.white;
			// The pricing call runs before SelectionSwitcherMethod, so a confirm press is handled
			// here before that method clears LimitedAccept on release.
			Price = PotionRefillMethod(PotionsReplenishSetting.BasePrice,0);
			StoreStringsFillerMethod(PotionsReplenishSetting, Price);
			
			//Simbolos
			SelectionSwitcherMethod(ObjectSelections.Color1, ObjectSelections.EscapeReplenish, ObjectSelections.HealthUpgrade, ObjectSelections.PotionUpgrade);
			break;
		case ObjectSelections.PotionUpgrade:
			SelectedObjectUpScaler(PotionUpgrade);
			
			PotionUpgradeSprite.color = Color.white;
			Price = ItemUpgradeMethod(PotionsUpgradeSetting.BasePrice,0, PotionsPref);
			StoreStringsFillerMethod(PotionsUpgradeSetting, Price);
			
			//Simbolos
			SelectionSwitcherMethod(ObjectSelections.Color2, ObjectSelections.EscapeUpgrade, ObjectSelections.PotionReplenish, ObjectSelections.HealthUpgrade);
			break;
		case ObjectSelections.HealthUpgrade:
			SelectedObjectUpScaler(HealthUpgrade);
			
			HealthUpgradeSprite.color = Color.white;
			Price = ItemUpgradeMethod(HealthUpgradeSetting.BasePrice,0, HealthPref);
			StoreStringsFillerMethod(HealthUpgradeSetting, Price);
			
			//Simbolos
			SelectionSwitcherMethod(ObjectSelections.Color3, ObjectSelections.AttackUpgrade, ObjectSelections.PotionUpgrade, ObjectSelections.PotionReplenish);
			break;
		case ObjectSelections.EscapeReplenish:
			SelectedObjectUpScaler(EscapeReplenish);
			
			EscapeReplenishSprite.color = Color.white;
			Price = EscapeRefillMethod(EscapeReplenishSetting.BasePrice,0);
			StoreStringsFillerMethod(EscapeReplenishSetting, Price);
			
			//Simbolos!
			SelectionSwitcherMethod(ObjectSelections.PotionReplenish, ObjectSelections.Color1, ObjectSelections.AttackUpgrade, ObjectSelections.EscapeUpgrade);
			break;
		case ObjectSelections.EscapeUpgrade:
			SelectedObjectUpScaler(EscapeUpgrade);
			
			EscapeUpgradeSprite.color = Color.white;
			Price = ItemUpgradeMethod(EscapeUpgradeSetting.BasePrice,0, EscapePref);
			StoreStringsFillerMethod(EscapeUpgradeSetting, Price);
			
			//Simbolos
			SelectionSwitcherMethod(ObjectSelections.PotionUpgrade, ObjectSelections.Color2, ObjectSelections.EscapeReplenish, ObjectSelections.AttackUpgrade);
			break;
		case ObjectSelections.AttackUpgrade:
			SelectedObjectUpScaler(AttackUpgrade);
			
			AttackUpgradeSprite.color = Color.white;
			Price = ItemUpgradeMethod(AttackUpgradeSetting.BasePrice,0, AttackPref);
			StoreStringsFillerMethod(AttackUpgradeSetting, Price);
			
			//Simbolos
			SelectionSwitcherMethod(ObjectSelections.HealthUpgrade, ObjectSelections.Color3, ObjectSelections.EscapeUpgrade, ObjectSelections.EscapeReplenish);
			break;
		case ObjectSelections.Color1:
			SelectedObjectUpScaler(ColorItem1);
			
			ColorItem1Sprite.color = Color.white;
			// The current Price is passed in, but ShieldFixingM assigns its result on every path,
			// so the incoming value does not matter.
			Price = ShieldFixingM(Color1Setting.BasePrice, Price);
			StoreStringsFillerMethod(Color1Setting, Price);
			
			//Simbolos
			SelectionSwitcherMethod(ObjectSelections.EscapeReplenish, ObjectSelections.PotionReplenish, ObjectSelections.Color3, ObjectSelections.Color2);
			break;
		case ObjectSelections.Color2:
			SelectedObjectUpScaler(ColorItem2);
			
			ColorItem2Sprite.color = Color.white;
			Price = ShieldUpgradeM(Color2Setting.BasePrice, Price);
			StoreStringsFillerMethod(Color2Setting, Price);
			
			//Simbolos
			SelectionSwitcherMethod(ObjectSelections.EscapeUpgrade, ObjectSelections.PotionUpgrade, ObjectSelections.Color1, ObjectSelections.Color3);
			break;
		case ObjectSelections.Color3:
			SelectedObjectUpScaler(ColorItem3);
			
			ColorItem3Sprite.color = Color.white;
			Price = AnvilBuyingM(Color3Setting.BasePrice, Price);
			StoreStringsFillerMethod(Color3Setting, Price);
			
			//Simbolos
			SelectionSwitcherMethod(ObjectSelections.AttackUpgrade, ObjectSelections.HealthUpgrade, ObjectSelections.Color2, ObjectSelections.Color1);
			break;
		}
	}
	/// <summary>
	/// Prices a colour by the SoldColor flag for its number: 0 if the flag is 1, BasePrice
	/// otherwise. On confirm it plays the success sound if the player has more money than the price
	/// and the failure sound otherwise; it changes neither money nor flags.
	/// </summary>
	int ColorBuyingMethod(int BasePrice,int Returner,int NumberOfColor)
	{
		bool ItemIsLimited=false;
		if(PlayerPrefs.GetInt("SoldColor"+NumberOfColor)==1)
		{
			Returner=0;
			ItemIsLimited=true;
		}
		else if(ItemIsLimited==false)
		{
			Returner=BasePrice;
		}
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0"))
		{
			if(LimitedAccept==false)
			{
				LimitedAccept=true;
				if(ItemIsLimited==false)
				{
					if(PlayPurse.PlayerMoney > Returner)
					{
						Trackington.PlayOneShotOnSpecific(audio, AuClips[3].Clip);
					}
					else
					{
						Trackington.PlayOneShotOnSpecific(audio, AuClips[4].Clip);
					}
				}
			}
		}
		return Returner;
	}
	/// <summary>
	/// Priced at BasePrice until the player's inventory holds item 44, then 0 and no longer
	/// buyable. Ownership is checked in Pinventory from the trigger, while the item is added
	/// through the inventory on the movement script's object.
	/// </summary>
	int AnvilBuyingM(int BasePrice,int Returner)
	{
		bool ItemIsLimited=false;
		PlayerInventory Inventory = Inputter.gameObject.GetComponent<PlayerInventory>();
		if(Pinventory.CheckIfInventoryContains(44))
		{
			Returner=0;
			ItemIsLimited=true;
		}
		else if(ItemIsLimited==false)
		{
			Returner=BasePrice;
		}
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0"))
		{
			if(LimitedAccept==false)
			{
				LimitedAccept=true;
				if(ItemIsLimited==false)
				{
					// A purchase needs more money than the price, not merely an equal amount.
					if(PlayPurse.PlayerMoney > Returner)
					{
						Inventory.InventoryAdderMethod(44);
						PlayPurse.PlayerMoney-= Returner;
						Trackington.PlayOneShotOnSpecific(audio, AuClips[3].Clip);
					}
					else
					{
						Trackington.PlayOneShotOnSpecific(audio, AuClips[4].Clip);
					}
				}
			}
		}
		return Returner;
	}
	int ShieldUpgradeM(int BasePrice,int Returner)
	{
		bool ItemIsLimited=false;
		// Counts the CanUseShield1 to CanUseShield4 flags; with all four set, every shield level
		// is owned, and the item costs 0 and is refused.
		int AmountOfShieldsAble=0;
		for(int count=1;count<=4;count++)
		{
			if(PlayerPrefs.GetInt("CanUseShield"+count)==1)
			{
				AmountOfShieldsAble++;
			}
		}
		if(AmountOfShieldsAble>=4)
		{
			Returner=0;
			ItemIsLimited=true;
		}
		else 
		{
			// The price grows with the levels owned: with BasePrice 100 and two flags set it is
			// 200. With no flag set the price is 0.
			Returner=BasePrice*AmountOfShieldsAble;
		}
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0"))
		{
			if(LimitedAccept==false)
			{
				LimitedAccept=true;
				if(ItemIsLimited==false)
				{
					if(PlayPurse.PlayerMoney > Returner)
					{
						// The owned count doubles as the next flag number and the durability
						// index: with two levels owned, CanUseShield3 is set and
						// ShieldLevelsDarability[2] becomes the new maximum. This relies on the
						// flags having been set in order from 1.
						PlayerPrefs.SetInt("CanUseShield"+(AmountOfShieldsAble+1),1);
						
						Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura=Mathf.RoundToInt(Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldLevelsDarability[AmountOfShieldsAble].ParamValue);
						// The shield is refilled to the new maximum and made usable, and the same
						// state is saved to PlayerPrefs.
						Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability=Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura;
						Inputter.PlayerShield.GetComponent<PlayerShieldScr>().OverState=PlayerShieldScr.OverStates.Useable;
						PlayerPrefs.SetInt("UnbrokenShield",1);
						PlayerPrefs.SetInt("TempShieldDurability",Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura);
						
						PlayPurse.PlayerMoney-= Returner;
						Trackington.PlayOneShotOnSpecific(audio, AuClips[3].Clip);
					}
					else
					{
						Trackington.PlayOneShotOnSpecific(audio, AuClips[4].Clip);
					}
				}
			}
		}
		return Returner;
	}
	/// <summary>
	/// Levels owned are the keys in ItemToCheck set to 1. With all of them owned, the price is 0, a
	/// SoldAll flag is saved and the sold-out sprite is shown. Otherwise the price is BasePrice
	/// times the next level, so BasePrice 50 with one of three levels owned costs 100.
	/// </summary>
	int ItemUpgradeMethod(int BasePrice,int Returner,string [] ItemToCheck)
	{
		
		int HolderNumero=0;
		bool ItemIsLimited=false;
		for(int count=0;count<ItemToCheck.Length;count++)
		{
			if(PlayerPrefs.GetInt(ItemToCheck[count])==1)
			{
				HolderNumero++;
			}
		}
		if(HolderNumero>=ItemToCheck.Length)
		{
			Returner=0;
			ItemIsLimited=true;
			// The array is matched by reference against the four inspector arrays, so ItemToCheck
			// must be one of those exact arrays for the sold-out flag and the stat change to
			// apply.
			if(ItemToCheck==PotionsPref)
			{
				if(PlayerPrefs.GetInt("SoldAllPotions")!=1)
				{
					PlayerPrefs.SetInt("SoldAllPotions",1);
				}
				
				SoldOutSpriteSetter(PotionUpgradeSprite);
			}
			else if(ItemToCheck==HealthPref)
			{
				if(PlayerPrefs.GetInt("SoldAllHealth")!=1)
				{
					PlayerPrefs.SetInt("SoldAllHealth",1);
				}
				SoldOutSpriteSetter(HealthUpgradeSprite);
			}
			else if(ItemToCheck==EscapePref)
			{
				if(PlayerPrefs.GetInt("SoldAllEscapes")!=1)
				{
					PlayerPrefs.SetInt("SoldAllEscapes",1);
				}
				SoldOutSpriteSetter(EscapeUpgradeSprite);
			}
			else if(ItemToCheck==AttackPref)
			{
				if(PlayerPrefs.GetInt("SoldAllAttack")!=1)
				{
					PlayerPrefs.SetInt("SoldAllAttack",1);
				}
				SoldOutSpriteSetter(AttackUpgradeSprite);
			}
		}
		else if (HolderNumero< ItemToCheck.Length && ItemIsLimited==false)
		{
			Returner=BasePrice* (HolderNumero+1);
		}
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0"))
		{
			if(LimitedAccept==false)
			{
				LimitedAccept=true;
				if(ItemIsLimited==false)
				{
					if(PlayPurse.PlayerMoney > Returner)
					{
						// Buys the first key still at 0, in array order, applies its stat change,
						// stores the new stat in a Temp PlayerPrefs key and takes the money; the
						// break limits each press to one level.
						for (int count=0;count<ItemToCheck.Length;count++)
						{
							if(PlayerPrefs.GetInt(ItemToCheck[count])==0)
							{
								PlayerPrefs.SetInt(ItemToCheck[count],1);
								GameObject PlayerRef = Trackington.PlayerFindingMethod3();
								int HolderChecker;
								if(ItemToCheck==AttackPref)
								{
									PlayerRef.GetComponent<Explore_Movement>().PlayerPower++;
									HolderChecker= PlayerRef.GetComponent<Explore_Movement>().PlayerPower;
									PlayerPrefs.SetInt("TempPlayerPower",HolderChecker);
								}
								else if (ItemToCheck==HealthPref)
								{
									// Health upgrades raise both maximum and current health by 5,
									// so the gain is usable at once.
									PlayerRef.GetComponent<PlayerHeatlhScript>().MaxHealth+=5;
									PlayerRef.GetComponent<PlayerHeatlhScript>().CurrentHealth+=5;
									HolderChecker= PlayerRef.GetComponent<PlayerHeatlhScript>().MaxHealth;
									PlayerPrefs.SetInt("TempMaxHealth",HolderChecker);
								}
								else if (ItemToCheck==PotionsPref)
								{
									PlayerRef.GetComponent<PotionHandlerScript>().MaxPotions++;
									HolderChecker= PlayerRef.GetComponent<PotionHandlerScript>().MaxPotions;
									PlayerPrefs.SetInt("TempMaxPotions",HolderChecker);
									
								}
								else if (ItemToCheck==EscapePref)
								{
									PlayerRef.GetComponent<PotionHandlerScript>().MaxRunners++;
									HolderChecker= PlayerRef.GetComponent<PotionHandlerScript>().MaxRunners;
									PlayerPrefs.SetInt("TempMaxRunners",HolderChecker);
								}
								
								PlayPurse.PlayerMoney-= Returner;
								Debug.Log("Pref "+ItemToCheck[count]+" setted to 1");
								break;
							}
						}
						Trackington.PlayOneShotOnSpecific(audio, AuClips[3].Clip);
					}
					else
					{
						Trackington.PlayOneShotOnSpecific(audio, AuClips[4].Clip);
					}
				}
			}
		}
		return Returner;
	}
	/// <summary>
	/// Switches the sprite to SoldOutSpriteName unless that name is empty; it is called every frame
	/// while an upgrade is shown sold out, and once per flag from Start.
	/// </summary>
	void SoldOutSpriteSetter(tk2dSprite TargetSprite)
	{
		if(SoldOutSpriteName!= string.Empty && TargetSprite.name !=SoldOutSpriteName)
		{
			TargetSprite.SetSprite(SoldOutSpriteName);
		}
	}
	/// <summary>
	/// Free and refused while durability is at its maximum. Otherwise it costs BasePrice for each
	/// CanUseShield flag set, so three owned levels at BasePrice 20 cost 60.
	/// </summary>
	int ShieldFixingM(int BasePrice,int Returner)
	{
		bool ItemIsLimited=false;
		int ShieldDura= Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability;
		int MaxDura= Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura;
		if(ShieldDura >=MaxDura)
		{
			Returner=0;
			ItemIsLimited=true;
		}
		else 
		{
			Returner=0;
			for(int count=1;count<=4;count++)
			{
				if(PlayerPrefs.GetInt("CanUseShield"+count)==1)
				{
					Returner+=BasePrice;
				}
			}
		}
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0"))
		{
			if(LimitedAccept==false)
			{
				LimitedAccept=true;
				if(ItemIsLimited==false)
				{
					if(PlayPurse.PlayerMoney > Returner)
					{
						Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability=Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura;
						Inputter.PlayerShield.GetComponent<PlayerShieldScr>().OverState=PlayerShieldScr.OverStates.Useable;
						PlayerPrefs.SetInt("UnbrokenShield",1);
						PlayerPrefs.SetInt("TempShieldDurability",Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura);
						
						PlayPurse.PlayerMoney-= Returner;
						Trackington.PlayOneShotOnSpecific(audio, AuClips[3].Clip);
					}
					else
					{
						Trackington.PlayOneShotOnSpecific(audio, AuClips[4].Clip);
					}
				}
			}
		}
		return Returner;
	}
	/// <summary>
	/// Remaining slots are TempMaxRunners minus the escapes held. Price and ItemCanBuy cover as
	/// many slots as the money pays for: BasePrice 10, three slots and 25 money give two items for
	/// 20. With less money than BasePrice, the price shows BasePrice but ItemCanBuy stays 0, so
	/// confirm plays the failure sound.
	/// </summary>
	int EscapeRefillMethod(int BasePrice, int Returner)
	{
		bool ItemIsLimited=false;
		ItemCanBuy=0;
		int HoldEsca=PlayerPrefs.GetInt("TempMaxRunners");
		
		int EscaRestants = HoldEsca - EscapesInInventory;
		if(EscaRestants <=0)
		{
			Returner=0;
			ItemIsLimited=true;
			ItemCanBuy=0;
		}
		else if(EscaRestants >0 && ItemIsLimited==false)
		{
			if(PlayPurse.PlayerMoney >= BasePrice* EscaRestants)
			{
				Returner=  BasePrice* EscaRestants;
				ItemCanBuy=EscaRestants;
			}
			else if(PlayPurse.PlayerMoney >= BasePrice && PlayPurse.PlayerMoney < BasePrice*EscaRestants)
			{
				// Walks up one unit at a time and stops at the first count the money cannot cover,
				// leaving the largest affordable count.
				for(int count=1;count<=EscaRestants;count++)
				{
					if (PlayPurse.PlayerMoney >= BasePrice*count)
					{
						ItemCanBuy=count;
						Returner=BasePrice *count;
					}
					else
					{
						break;
					}
				}
			}
			else if(PlayPurse.PlayerMoney < BasePrice)
			{
				Returner= BasePrice;
			}
		}
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0"))
		{
			if(LimitedAccept==false)
			{
				LimitedAccept=true;
				if(ItemIsLimited==false)
				{
					if(PlayPurse.PlayerMoney >= Returner && ItemCanBuy > 0)
					{
						// Adds one inventory entry with ID 2 per unit and raises the local count
						// to match, keeping the remaining slots right for the next frame.
						for (int count=0;count<ItemCanBuy;count++)
						{
							Pinventory.InventoryAdderMethod(2);
						}
						EscapesInInventory+=ItemCanBuy;
						PlayPurse.PlayerMoney-= Returner;
						Trackington.PlayOneShotOnSpecific(audio, AuClips[3].Clip);
					}
					else
					{
						Trackington.PlayOneShotOnSpecific(audio, AuClips[4].Clip);
					}
				}
			}
		}
		return Returner;
	}
	/// <summary>
	/// Works like EscapeRefillMethod but uses TempMaxPotions, the potion count and inventory ID 0:
	/// with TempMaxPotions 5, two potions held and BasePrice 10, a full refill costs 30.
	/// </summary>
	int PotionRefillMethod(int BasePrice, int Returner)
	{
		bool ItemIsLimited=false;
		ItemCanBuy=0;
		int HoldPot=PlayerPrefs.GetInt("TempMaxPotions");
		int PotRestants = HoldPot - PotionsInInventory;
		if(PotRestants <=0)
		{
			Returner=0;
			ItemIsLimited=true;
			ItemCanBuy=0;
		}
		else if(PotRestants >0 && ItemIsLimited==false)
		{
			if(PlayPurse.PlayerMoney >= BasePrice* PotRestants)
			{
				Returner=  BasePrice* PotRestants;
				ItemCanBuy=PotRestants;
			}
			else if(PlayPurse.PlayerMoney >= BasePrice && PlayPurse.PlayerMoney < BasePrice*PotRestants)
			{
				for(int count=1;count<=PotRestants;count++)
				{
					if (PlayPurse.PlayerMoney >= BasePrice*count)
					{
						ItemCanBuy=count;
						Returner=BasePrice *count;
					}
					else
					{
						break;
					}
				}
			}
			else if(PlayPurse.PlayerMoney < BasePrice)
			{
				Returner= BasePrice;
			}
		}
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0"))
		{
			if(LimitedAccept==false)
			{
				LimitedAccept=true;
				if(ItemIsLimited==false)
				{
					if(PlayPurse.PlayerMoney >= Returner && ItemCanBuy > 0)
					{
						for (int count=0;count<ItemCanBuy;count++)
						{
							Pinventory.InventoryAdderMethod(0);
						}
						PotionsInInventory+=ItemCanBuy;
						PlayPurse.PlayerMoney-= Returner;
						Trackington.PlayOneShotOnSpecific(audio, AuClips[3].Clip);
					}
					else
					{
						Trackington.PlayOneShotOnSpecific(audio, AuClips[4].Clip);
					}
				}
			}
		}
		return Returner;
	}
	/// <summary>
	/// The colour is chosen from the Price field rather than PriceDisp; every caller assigns Price
	/// just before, so both hold the same value.
	/// </summary>
	void StoreStringsFillerMethod(StoreItemsBuilderScript Item, int PriceDisp)
	{
		PriceStringText.text = PriceDisp.ToString();
		if(Price > PlayPurse.PlayerMoney)
		{
			PriceStringText.renderer.material = LettersMats[1];
		}
		else
		{
			PriceStringText.renderer.material = LettersMats[0];
		}
		ItemNameText.text = Item.ItemName;
		ItemLine1Text.text = Item.ItemLine1;
		ItemLine2Text.text = Item.ItemLine2;
		ItemLine3Text.text =Item.ItemLine3;
		ItemLine4Text.text = Item.ItemLine4;
	}
	/// <summary>
	/// With the keyboard, each arrow key press moves once. With a controller, a stick pushed past
	/// 0.5 on an axis moves once and must return inside the dead zone before the next move. When
	/// both axes pass 0.5 in one frame, the X axis wins because it is checked first and sets
	/// LimitedStick.
	/// </summary>
	void SelectionSwitcherMethod(ObjectSelections Up, ObjectSelections Down,ObjectSelections Left, ObjectSelections Right)
	{
		switch(Inputter.CurrentInput)
		{
		case Explore_Movement.InputType.MouseAndKey:
			// Releasing confirm here is what re-arms LimitedAccept for the next purchase.
			if(Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("joystick button 0"))
			{
				LimitedAccept=false;
			}
			if(Input.GetKeyDown(KeyCode.UpArrow))
			{
				CurrSelection=Up;
				Trackington.PlayOneShotOnSpecific(audio, AuClips[2].Clip);
			}
			if(Input.GetKeyDown(KeyCode.DownArrow))
			{
				CurrSelection=Down;
				Trackington.PlayOneShotOnSpecific(audio, AuClips[2].Clip);
			}
			if(Input.GetKeyDown(KeyCode.LeftArrow))
			{
				CurrSelection=Left;
				Trackington.PlayOneShotOnSpecific(audio, AuClips[2].Clip);
			}
			if(Input.GetKeyDown(KeyCode.RightArrow))
			{
				CurrSelection=Right;
				Trackington.PlayOneShotOnSpecific(audio, AuClips[2].Clip);
			}
			break;
		case Explore_Movement.InputType.PcController:
			if(Input.GetButtonUp("joystick button 0"))
			{
				LimitedAccept=false;
			}
			if((Input.GetAxis("X axis")>=-0.5f && Input.GetAxis("X axis") <=0.5f) &&
			   (Input.GetAxis("Y axis")>=-0.5f && Input.GetAxis("Y axis") <=0.5f))
			{
				LimitedStick=false;
			}
			if(Input.GetAxis("X axis")< -0.5f && LimitedStick==false)
			{
				LimitedStick=true;
				CurrSelection=Left;
				Trackington.PlayOneShotOnSpecific(audio, AuClips[2].Clip);
			}
			if(Input.GetAxis("X axis")> 0.5f && LimitedStick==false)
			{
				LimitedStick=true;
				CurrSelection=Right;
				Trackington.PlayOneShotOnSpecific(audio, AuClips[2].Clip);
			}
			if(Input.GetAxis("Y axis")< -0.5f && LimitedStick==false)
			{
				LimitedStick=true;
				CurrSelection=Down;
				Trackington.PlayOneShotOnSpecific(audio, AuClips[2].Clip);
			}
			if(Input.GetAxis("Y axis")> 0.5f && LimitedStick==false)
			{
				LimitedStick=true;
				CurrSelection=Up;
				Trackington.PlayOneShotOnSpecific(audio, AuClips[2].Clip);
			}
			break;
		}
	}
	/// <summary>
	/// Runs every frame while the shop is closed, dimming all items and hiding the price and
	/// description objects.
	/// </summary>
	void InactiveStoreItemsDisablerMethod()
	{
		PotionReplenishSprite.color = OffColorMethod(PotionReplenishSprite.color);
		PotionUpgradeSprite.color = OffColorMethod(PotionUpgradeSprite.color);
		
		HealthUpgradeSprite.color = OffColorMethod(HealthUpgradeSprite.color);
		
		EscapeReplenishSprite.color = OffColorMethod(EscapeReplenishSprite.color);
		EscapeUpgradeSprite.color = OffColorMethod(EscapeUpgradeSprite.color);
		
		AttackUpgradeSprite.color = OffColorMethod(AttackUpgradeSprite.color);
		ColorItem1Sprite.color = OffColorMethod(ColorItem1Sprite.color);
		ColorItem2Sprite.color = OffColorMethod(ColorItem2Sprite.color);
		ColorItem3Sprite.color = OffColorMethod(ColorItem3Sprite.color);
		Trackington.ObjectCheckDisabler(PriceCoin);
		Trackington.ObjectCheckDisabler(PriceString);
		Trackington.ObjectCheckDisabler(ItemName);
		Trackington.ObjectCheckDisabler(ItemLine1);
		Trackington.ObjectCheckDisabler(ItemLine2);
		Trackington.ObjectCheckDisabler(ItemLine3);
		Trackington.ObjectCheckDisabler(ItemLine4);
	}
	/// <summary>
	/// Always returns OffSpriteColor; the comparison only skips a redundant assignment.
	/// </summary>
	Color OffColorMethod(Color SpriteColor)
	{
		if(SpriteColor!=OffSpriteColor)
		{
			SpriteColor = OffSpriteColor;
		}
		return SpriteColor;	
	}
	void AllNormalReSizer()
	{
		PotionReplenish.transform.localScale = Vector3.one;
		PotionUpgrade.transform.localScale = Vector3.one;
		
		HealthUpgrade.transform.localScale = Vector3.one;
		
		EscapeReplenish.transform.localScale = Vector3.one;
		EscapeUpgrade.transform.localScale = Vector3.one;
		
		AttackUpgrade.transform.localScale = Vector3.one;
		ColorItem1.transform.localScale = Vector3.one;
		ColorItem2.transform.localScale = Vector3.one;
		ColorItem3.transform.localScale = Vector3.one;
	}
	void SelectedObjectUpScaler(GameObject ToScale)
	{
		ToScale.transform.localScale = new Vector3(1.15f,1.15f,1.15f);
	}
	/// <summary>
	/// Opening needs the player inside the trigger and in the Exploring state. Return or joystick
	/// button 2 opens the shop, and Backspace or joystick button 1 closes it. Both directions hand
	/// the camera over, switch the player state, toggle the HUD, play the idle animation and zero
	/// the velocity.
	/// </summary>
	void StoreEnterAndQuitterMethod()
	{
		if(ActiveShop==false)
		{
			if(PlayerHere==true)
			{
				switch(Inputter.CurrentInput)
				{
				case(Explore_Movement.InputType.MouseAndKey):
					if(Input.GetKeyDown(KeyCode.Return)&& Inputter.Over_State==Explore_Movement.Player_States.Exploring)
					{
						// The Return press that opens the shop also reads as a confirm in the
						// pricing method later this frame; setting the flag stops it from buying.
						LimitedAccept=true;
						
						// Counts are taken only on opening, so refills priced while the shop is
						// open rely on this snapshot plus their own increments.
						AmountOfRefillablesGetter(Pinventory);
						
						Character_Follow MainCamRef = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
						MainCamRef.OtherToFollow =ObjectToCamera;
						MainCamRef.CurrentStates = Character_Follow.CameraStates.FollowingOther;
						
						
						ActiveShop=true;
						Inputter.Over_State = Explore_Movement.Player_States.Other;
						
						HudAbler(false);
						
						Inputter.gameObject.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
						Inputter.gameObject.rigidbody.velocity = Vector3.zero;
						
						Trackington.PlayOneShotOnSpecific(audio,AuClips[0].Clip);
					}
					
					break;
				case(Explore_Movement.InputType.PcController):
					if(Input.GetButtonDown("joystick button 2")&& Inputter.Over_State==Explore_Movement.Player_States.Exploring)
					{
						// Controller entry uses button 2, not the confirm button 0, so confirm is
						// left armed.
						LimitedAccept=false;
						
						AmountOfRefillablesGetter(Pinventory);
						
						Character_Follow MainCamRef = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
						MainCamRef.OtherToFollow =ObjectToCamera;
						MainCamRef.CurrentStates = Character_Follow.CameraStates.FollowingOther;
						
						
						ActiveShop=true;
						Inputter.Over_State = Explore_Movement.Player_States.Other;
						
						HudAbler(false);
						
						Inputter.gameObject.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
						Inputter.gameObject.rigidbody.velocity = Vector3.zero;
						
						Trackington.PlayOneShotOnSpecific(audio,AuClips[0].Clip);
					}
				break;
				}
			}
		}
		else if(ActiveShop == true)
		{
			switch(Inputter.CurrentInput)
			{
				case(Explore_Movement.InputType.MouseAndKey):
					if(Input.GetKeyDown(KeyCode.Backspace))
					{
						Character_Follow MainCamRef = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
						MainCamRef.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
						MainCamRef.OtherToFollow = null;
						
						ActiveShop=false;
						Inputter.Over_State = Explore_Movement.Player_States.Exploring;
						
						HudAbler(true);
						
						Inputter.gameObject.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
						Inputter.gameObject.rigidbody.velocity = Vector3.zero;
						
						Trackington.PlayOneShotOnSpecific(audio,AuClips[1].Clip);
					}
					
				break;
				case(Explore_Movement.InputType.PcController):
					if(Input.GetButtonDown("joystick button 1"))
					{
						Character_Follow MainCamRef = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
						MainCamRef.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
						MainCamRef.OtherToFollow = null;
						
						ActiveShop=false;
						Inputter.Over_State = Explore_Movement.Player_States.Exploring;
						
						HudAbler(true);
						
						Inputter.gameObject.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
						Inputter.gameObject.rigidbody.velocity = Vector3.zero;
						
						Trackington.PlayOneShotOnSpecific(audio,AuClips[1].Clip);
					}
				break;
			}
		}
	}
	/// <summary>
	/// Resets both counts to zero, then counts entries with ItemID 0 into PotionsInInventory and
	/// entries with ItemID 2 into EscapesInInventory.
	/// </summary>
	void AmountOfRefillablesGetter(PlayerInventory Inventory)
	{
		PotionsInInventory=0;
		EscapesInInventory=0;
		for(int count=0;count<Inventory.Inventory.Count;count++)
		{
			if(Inventory.Inventory[count].ItemID==0)
			{
				PotionsInInventory++;
			}
		}
		for(int count=0;count<Inventory.Inventory.Count;count++)
		{
			if(Inventory.Inventory[count].ItemID==2)
			{
				EscapesInInventory++;
			}
		}
	}
	/// <summary>
	/// Restores the sold-out sprites of upgrades whose SoldAll flag was saved earlier, before the
	/// shop is ever opened.
	/// </summary>
	void CheckForSoldOutsMethod()
	{
		if(PlayerPrefs.GetInt("SoldAllPotions")==1)
		{
			SoldOutSpriteSetter(PotionUpgradeSprite);
		}
		if(PlayerPrefs.GetInt("SoldAllHealth")==1)
		{
			SoldOutSpriteSetter(HealthUpgradeSprite);
		}
		if(PlayerPrefs.GetInt("SoldAllEscapes")==1)
		{
			SoldOutSpriteSetter(EscapeUpgradeSprite);
		}
		if(PlayerPrefs.GetInt("SoldAllAttack")==1)
		{
			SoldOutSpriteSetter(AttackUpgradeSprite);
		}
	}
	/// <summary>
	/// Enables or disables the player's three GUI components; called with false on opening and with
	/// true on closing.
	/// </summary>
	void HudAbler(bool ToMake)
	{
		GameObject PlayerTodo = Inputter.gameObject;
		PlayerTodo.GetComponent<GuiCharacterElements>().enabled=ToMake;
		PlayerTodo.GetComponent<GuiCharacterElements2>().enabled=ToMake;
		PlayerTodo.GetComponent<GuiCharacterElements3>().enabled=ToMake;
	}
}
