/*
 * Drives a one-time pickup whose state lives in two PlayerPrefs ints. PickUpPref at 0 means the
 * item is already taken, and Start deactivates this trigger object. ObjectPref decides whether
 * SceneObject shows: 1 shows it and 0 hides it. Update finds the player and its movement component
 * on demand, shows the action icon and runs a small state machine. PressAndPick collects the item
 * on a key press. PressAndTalk first enables DialogScript and moves to Talking, and Talking
 * collects the item once that script has disabled itself. PickUpMethod records the pickup, hands
 * over the item and deactivates this object.
 */
using UnityEngine;

public class SceneItemPickUp : MonoBehaviour
{
    public GameObject SceneObject;

    public string PickUpPref;

    public string ObjectPref;

    public bool Disappears;
    public bool Enables;

    public int ItemID;

    GameObject PlayerS;
    Explore_Movement ExplorerP;

    public GameObject ActionIcon;

    bool PlayerHere;

    public GameObject[] ObjectsToEnable;

    public AudioClip PickUpSound;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public TypesAndStates TypeStater;

    public enum TypesAndStates
    {
        PressAndPick, PressAndTalk, Talking
    }

    void OnTriggerEnter(Collider Detektor)
    {
        // Until Update has found the player, PlayerS is null and no collider matches.
        // OnTriggerStay repeats the same test, so a player who was already inside still sets the
        // flag on a later physics step.
        if (Detektor.gameObject == PlayerS)
        {
            if (PlayerHere == false)
            {
                PlayerHere = true;
            }
        }
    }

    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            if (PlayerHere == false)
            {
                PlayerHere = true;
            }
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            if (PlayerHere == true)
            {
                PlayerHere = false;
            }
        }
    }

    void Start()
    {
        // GetInt returns 0 for a missing key, so an unset PickUpPref hides the pickup from the
        // start. An ObjectPref value other than 0 or 1 leaves SceneObject as it was authored.
        int Open = PlayerPrefs.GetInt(PickUpPref);
        int ObjectIsHere = PlayerPrefs.GetInt(ObjectPref);

        if (ObjectIsHere == 1)
        {
            if (!SceneObject.activeInHierarchy)
            {
                SceneObject.SetActive(true);
            }
        }

        else if (ObjectIsHere == 0)
        {
            if (SceneObject.activeInHierarchy)
            {
                SceneObject.SetActive(false);
            }
        }

        if (Open == 0)
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }

        if (ExplorerP == null)
        {
            ExplorerP = Trackingtong.ExploreFiller(ExplorerP);
        }

        if (TypeStater == TypesAndStates.PressAndPick)
        {
            Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
        }
        else if (TypeStater == TypesAndStates.PressAndTalk)
        {
            Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
        }
        else
        {
            // During Talking the icon is always hidden, whether or not the player is in range.
            Trackingtong.ActionIconEnabler(ActionIcon, false);
        }

        if (ExplorerP != null && PlayerS != null)
        {
            switch (TypeStater)
            { 
                case TypesAndStates.PressAndPick:
                    if (PlayerHere == true)
                    {
                        if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown ("joystick button 2"))
                        {
                            // The press counts only while the player is both Exploring and
                            // Grounded, so a press in mid-air or during another interaction is
                            // ignored.
                            if (ExplorerP.Over_State == Explore_Movement.Player_States.Exploring && ExplorerP.Exp_State == Explore_Movement.Exploring_States.Grounded)
                            {
                                PickUpMethod();
                            }
                        }
                    }
                break;

                case TypesAndStates.PressAndTalk:
                    if (PlayerHere == true)
                    {
                        if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown ("joystick button 2"))
                        {
                            if (ExplorerP.Over_State == Explore_Movement.Player_States.Exploring && ExplorerP.Exp_State == Explore_Movement.Exploring_States.Grounded)
                            {
                                ExplorerP.Over_State = Explore_Movement.Player_States.Interacting;

                                GetComponent<DialogScript>().enabled = true;
                            
                                TypeStater = TypesAndStates.Talking;
                            }
                        }
                    }
                break;

                case TypesAndStates.Talking:
                // The only sign that the dialog has finished is DialogScript turning its own
                // enabled flag off.
                if (GetComponent<DialogScript>().enabled == false)
                {
                    PickUpMethod();

                    // Control goes back to the player after the pickup; PickUpMethod has already
                    // deactivated this object, so this state does not run again.
                    ExplorerP.Over_State = Explore_Movement.Player_States.Exploring;
                }

                break;
            }
        }
    }

    void PickUpMethod()
    {
        // Storing 0 makes Start deactivate this pickup on every later load of the scene.
        PlayerPrefs.SetInt(PickUpPref, 0);

        if (Disappears == true)
        {
            PlayerPrefs.SetInt(ObjectPref, 0);
            SceneObject.SetActive(false);
        }

        // The player object must carry both PlayerInventory and PotionHandlerScript, because both
        // are read without a null check.
        PlayerS.GetComponent<PlayerInventory>().InventoryAdderMethod(ItemID);

        PlayerS.GetComponent<PotionHandlerScript>().SetOverheadSprite(ItemID);

        if (Enables == true)
        {
            
            // The sound call sits inside the loop, so it plays once per array entry, null entries
            // included; an empty array plays no sound.
            for (int i = 0; i < ObjectsToEnable.Length; i++)
            {
                Trackingtong.PlayOneShotOnSecondary(PickUpSound);

                if (ObjectsToEnable[i] != null)
                {
                    ObjectsToEnable[i].SetActive(true);
                }
            }
        }

        gameObject.SetActive(false);
    }
}
