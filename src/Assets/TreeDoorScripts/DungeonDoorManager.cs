/*
 * Drives a locked level exit door through Idle, LockOpening, Opening, Open and Fading, with Update
 * advancing it once per frame after the player object has been found. Using the key stores 0 under
 * DoorPref and starts the golden lock's own opening. Once the lock object is inactive, the door
 * animation plays, and its completion callback moves the door to Open. In Open, a confirm press
 * inside the trigger saves progress and starts a screen fade, after which the next scene loads.
 * Start reads DoorPref so that a door already unlocked loads open.
 */
using UnityEngine;
using System.Collections;

public class DungeonDoorManager : MonoBehaviour {

	//----------------------FancyShit_Start----------------------

	public enum Staters
	{
		Idle,
		LockOpening,
		Opening,
		//In this state the door is open, player may leave the level by pressing enter<br>
		//Triggered by Oppening door animation event when the level is opened with golden key...<br>
		Open,
		//In this state the player has decided to leave the level<br>
		Fading
	}
	
	public Staters CurrState;
	
	//----------------------FancyShit_End----------------------

    private MusicBoxScript.SceneTypes HolderScenert;

	public string NextScene;

	/// <summary>
	/// Set and cleared by the trigger callbacks below. Every input check requires it, so presses
	/// only count while the player stands in the door's trigger.
	/// </summary>
	public bool PlayerOn;
	public bool PlayerHasKey;

    public string DoorPref;
    public string ClosedDoor;
    public string OpenDoor;
    public string DoorAnimation;

	public int IdDeLlave;
	public bool Open;

	public GameObject Door;
	public GameObject PlayerP;
	private Explore_Movement Explorer;

	public AudioClip OpeningSound;
	public AudioClip keyUsingSound;

    /// <summary>
    /// Each flag guards one sound-and-dust burst in SoundingM for one frame of the opening
    /// animation. Start sets all four when the door loads open, so no burst fires.
    /// </summary>
    private bool Play1;
    private bool Play2;
    private bool Play3;
    private bool Play4;

	public GameObject ActionIcon;
	public GameObject EnterIcon;

	public GameObject LeftDust;
	public GameObject RightDust;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private bool Fading;

	public Texture2D BlackFilter;
	public Color GuiColor;
	/// <summary>
	/// Alpha grows by 1/FadeFraction per frame, so 50 gives 0.02 per frame and full black after 50
	/// frames.
	/// </summary>
	public float FadeFraction;

	public float WaitTimer;


	public GameObject GoldenLock;

	//------------
	//Colliders
	
	void OnTriggerEnter(Collider HeIsHere)
	{
		if(HeIsHere.gameObject.tag == "Player")
		{
			PlayerOn = true;
		}
	}
	
	void OnTriggerExit(Collider HeIsHere)
	{
		if(HeIsHere.gameObject.tag == "Player")
		{
			PlayerOn = false;
		}
	}
	
	//-----------------
	//-----------------
	//Prefstuff

	void Start () 
	{
        // PlayerPrefs.GetInt returns 0 for a missing key, so the door starts closed only when
        // DoorPref holds 1. Any other stored value runs neither branch and keeps the inspector
        // state.
        if (PlayerPrefs.GetInt(DoorPref) == 1)
        {
            Door.GetComponent<tk2dSprite>().SetSprite(ClosedDoor);
            Play1 = false;
            Play2 = false;
            Play3 = false;
            Play4 = false;
            Open = false;
        }
        if (PlayerPrefs.GetInt(DoorPref) == 0)
        {
            GoldenLock.SetActive(false);
            Door.GetComponent<tk2dSprite>().SetSprite(OpenDoor);
            Play1 = true;
            Play2 = true;
            Play3 = true;
            Play4 = true;
            Open = true;
            CurrState = Staters.Open;
        }

		GuiColor.a = 0;
		Fading = false;
	}

    /// <summary>
    /// Registered as the door animator's AnimationCompleted callback from OpeningM. It hands the
    /// scene type stored by OpenPressM back to the tracking helper and returns control to the
    /// player, who was set to Interacting when the key was used.
    /// </summary>
    private void OpenedSesame(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        Trackingtong.MakeSceneTypeM(HolderScenert);
        PlayerP.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
        CurrState = Staters.Open;
    }

	void Update () 
	{
		//-----------------
		//Search bloc

		if(Explorer == null)
		{
			if(PlayerP == null)
			{
				PlayerP = GameObject.Find("Main Character(Clone)");
			}
			else
			{
				Explorer = PlayerP.GetComponent<Explore_Movement>();
			}
		}
		else
		{
			//-----------------

			SoundingM();

			//------------------
			//Icons
			
			IconsDisablerM();

			//-----------------
			//States bloc

			switch(CurrState)
			{
				case Staters.Idle:
				{
					IdleM ();

					break;
				}
				
				case Staters.LockOpening:
				{
					LockOpeningM();

					break;
				}

				case Staters.Opening:
				{
					OpeningM ();

					break;
				}

				case Staters.Open:
				{
					OpenM ();

					break;
				}

				case Staters.Fading:
				{
					FadingM ();

					break;
				}
			}
		}
	}

	//--------------------
	
	void IconsDisablerM()
	{
		if(CurrState == Staters.Idle)
		{
			if(EnterIcon.activeInHierarchy)
			{
				EnterIcon.SetActive(false);
			}
		}
		
		else if(CurrState == Staters.Open)
		{
			if(ActionIcon.activeInHierarchy)
			{
				ActionIcon.SetActive(false);
			}
		}
		
		else
		{
			if(EnterIcon.activeInHierarchy)
			{
				EnterIcon.SetActive(false);
			}
			
			if(ActionIcon.activeInHierarchy)
			{
				ActionIcon.SetActive(false);
			}
		}
	}

	void FadingM()
	{
		// Alpha only rises after OpenM sets Fading. OnGUI draws the black texture tinted with
		// GuiColor, so this ramps it from transparent to opaque.
		if(Fading)
		{
			if(GuiColor.a < 1)
			{
				GuiColor.a = GuiColor.a + (1/FadeFraction);
			}
			
			if(GuiColor.a >= 1)
			{
				StartCoroutine(LoadWaitTime());
			}
		}
	}

	//

	void SoundingM()
	{
		//----------------------------
		//SOUNDOS

		//Half

		if(Door.GetComponent<tk2dSprite>().CurrentSprite.name == "Tree Door 2" 
            && Play1 == false)
		{
			Play1 = true;
			Trackingtong.PlayOneShotOnSecondary(OpeningSound);
						
			LeftDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust L");
			RightDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust R");
		}

		//Three quarter
		
		if(Door.GetComponent<tk2dSprite>().CurrentSprite.name == "Tree Door 3" 
            && Play2 == false)
		{
			Play2 = true;
			Trackingtong.PlayOneShotOnSecondary(OpeningSound);
						
			LeftDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust L");
			RightDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust R");
		}

		//Almost
		
		if(Door.GetComponent<tk2dSprite>().CurrentSprite.name == "Tree Door 4" 
            && Play3 == false)
		{
			Play3 = true;
			Trackingtong.PlayOneShotOnSecondary(OpeningSound);
						
			LeftDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust L");
			RightDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust R");
		}

		//Fully
		
		if(Door.GetComponent<tk2dSprite>().CurrentSprite.name == "Tree Door 5" 
            && Play4 == false)
		{
			Play4 = true;
			Trackingtong.PlayOneShotOnSecondary(OpeningSound);
						
			LeftDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust L");
			RightDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust R");
		}
	}
	
	//

	void OpenM()
	{
		//ICON SHIT//		
		if(Open)
		{
			if(PlayerOn)
			{
				if(!EnterIcon.activeInHierarchy)
				{
					EnterIcon.SetActive(true);
				}
			}
			
			else
			{
				if(EnterIcon.activeInHierarchy)
				{
					EnterIcon.SetActive(false);
				}
			}
		}
		
		else
		{
			if(EnterIcon.activeInHierarchy)
			{
				EnterIcon.SetActive(false);
			}
		}
		
		
		if(PlayerOn)
		{
			// Accepts the Up arrow as well as Return and joystick button 2, while IdleM only takes
			// the latter two.
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetButtonDown("joystick button 2") || Input.GetKeyDown(KeyCode.Return))
			{
				// The Exploring check keeps a press from leaving while the player is still held in
				// another interaction, such as before OpenedSesame has run.
				if(Open && PlayerP.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
				{
					PlayerPrefs.SetString("PastScene", Application.loadedLevelName);

					GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;

					PlayerTempprefSaver.PrefSaver();

					Fading = true;
					CurrState = Staters.Fading;
				}
			}
		}
	}

	void OpeningM()
	{
		// Plain assignment replaces any previous handler, so repeating it every frame still leaves
		// a single callback.
		Door.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = OpenedSesame;
	}

	void IdleM()
	{
		//ICON SHIT//
		if(!Open)
		{
			if(PlayerOn)
			{
				if(!ActionIcon.activeInHierarchy)
				{
					ActionIcon.SetActive(true);
				}
			}
			
			else
			{
				if(ActionIcon.activeInHierarchy)
				{
					ActionIcon.SetActive(false);
				}
			}
		}
		
		else
		{
			if(ActionIcon.activeInHierarchy)
			{
				ActionIcon.SetActive(false);
			}
		}

		if(PlayerOn)
		{
            if (Input.GetKeyDown(KeyCode.Return))
            {
                if (!Open)
                {
                    OpenPressM();
                }
            }

            if (Input.GetButtonDown("joystick button 2"))
            {
                if (!Open)
                {
                    OpenPressM();
                }
            }
		}
	}
	
	//

	void LockOpeningM()
	{
		// Waits for the golden lock, told to open by OpenPressM, to deactivate itself before the
		// door animation starts.
		if(!GoldenLock.activeInHierarchy)
		{
			Door.GetComponent<tk2dSpriteAnimator>().Play(DoorAnimation);
			
			Open = true;			
			CurrState = Staters.Opening;
		}
	}

    /// <summary>
    /// Scans the inventory for an item whose ItemID equals IdDeLlave. With a match, the key is
    /// removed, DoorPref is saved as 0 so later loads start open, and the lock is started. Without
    /// one, the player is frozen and the attached DialogScript is enabled instead.
    /// </summary>
    private void OpenPressM()
    {
        //-----------------------
        //IsPresent

        for (int i = 0; i < PlayerP.GetComponent<PlayerInventory>().Inventory.Count; i++)
        {
            if (PlayerP.GetComponent<PlayerInventory>().Inventory[i].ItemID == IdDeLlave)
            {
                PlayerHasKey = true;
            }
        }
        if (PlayerHasKey)
        {
            HolderScenert = Trackingtong.MakeSceneType2M(MusicBoxScript.SceneTypes.LowerNormal);
        }
        //----------------------

        if (PlayerHasKey == true)
        {
            PlayerP.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;

            Trackingtong.PlayOneShotOnSecondary(keyUsingSound);

            PlayerPrefs.SetInt(DoorPref, 0);

            for (int i = 0; i < PlayerP.GetComponent<PlayerInventory>().Inventory.Count; i++)
            {
                if (PlayerP.GetComponent<PlayerInventory>().Inventory[i].ItemID == IdDeLlave)
                {
                    PlayerP.GetComponent<PlayerInventory>().Inventory.Remove(PlayerP.GetComponent<PlayerInventory>().Inventory[i]);
                }
            }

            GoldenLock.GetComponent<GoldenLockScr>().CurrState = GoldenLockScr.Staters.Opening;
            CurrState = Staters.LockOpening;
        }

        if (PlayerHasKey == false)
        {
            PlayerP.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
            GetComponent<DialogScript>().enabled = true;
        }
    }

	//

	IEnumerator LoadWaitTime () 
	{
		yield return new WaitForSeconds(WaitTimer);
		
		Application.LoadLevel(NextScene);
	}

	//
	
	void OnGUI()
	{	
		GUI.color = GuiColor;
		
		if(Fading)
		{	
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), BlackFilter);
		}
	}
	//
}
