/*
 * Runs an NPC who wants one particular chilli item and lets the player talk to it once they are
 * standing in its trigger. Each frame, Update runs either the Idle or the Talking handler and then
 * updates the transparent talk icon. In Idle, the talk key calls TalkPressM, which picks one of
 * four dialog sets from the first-talk pref, the player's inventory and the chilli handed over,
 * then enables the DialogScript. The NPC goes back to Idle when that DialogScript disables itself.
 * Giving the wanted chilli stores ClearedPref, and Start then deactivates the NPC on later loads.
 */
using UnityEngine;
using System.Collections.Generic;


public class ChilliNpcScr : MonoBehaviour
{
    /// <summary>
    /// When the stored int for this pref equals PrefValue, Start hides the NPC. TalkPressM writes
    /// it only when the wanted chilli is handed over.
    /// </summary>
    public PrefsBuilderScript ClearedPref;
    public PrefsBuilderScript FirstTalkPref;
    public int IdOfWant;
    /// <summary>
    /// TalkPressM indexes this list directly: 0 is the first talk, 1 is no chilli carried, 2 is a
    /// wrong chilli and 3 is the wanted chilli. It needs at least four entries.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs;
    private DialogScript Dialogger;
    public GameObject TalkIcon;
    public GameObject TransparentTalker;
    public GameObject OverheadHighlight;
    private tk2dSprite ChilliSprite;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public GameObject Blocker;

    bool PlayerHere;
    public GameObject LeaveMaker;

    GameObject PlayerS;
    Explore_Movement Explorer;
    public enum Staters { Idle, Talking, Animated }
    /// <summary>
    /// Update has no case for Animated, so in that state only TransTalkManagerM runs.
    /// </summary>
    public Staters CurrState;

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // The player object and its Explore_Movement are cached from the first player collider
            // seen and not looked up again.
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }
    private void OnTriggerStay(Collider Detektor)
    {
        // Repeats the enter logic on every physics step the player stays inside, so PlayerHere is
        // true whenever they overlap.
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }
    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {

            PlayerHere = false;
        }
    }

    void Start()
    {
        if (PlayerPrefs.GetInt(ClearedPref.PrefName) == ClearedPref.PrefValue)
        {
            // A cleared NPC is turned off before Dialogger is fetched, so none of its handlers
            // ever run.
            gameObject.SetActive(false);
        }
        else
        {
            Dialogger = GetComponent<DialogScript>();
        }
    }
    void Update()
    {
    switch (CurrState)
        {
            case Staters.Idle:
                IdleM();
                break;
            case Staters.Talking:
                TalkingM();
                break;

        }
        // This runs after the state handler, so it sees the TalkIcon state set this frame.
        TransTalkManagerM();
    }

    void TransTalkManagerM()
    {
        // In Idle the two icons take turns: the transparent one shows only while the real talk
        // icon is hidden, for example when the player is out of range.
        if (CurrState == Staters.Idle)
        {
            if (TalkIcon.activeInHierarchy)
            {
                Trackingtong.ActionIconEnabler(TransparentTalker, false);
            }
            else
            {
                Trackingtong.ActionIconEnabler(TransparentTalker, true);
            }
        }
        else
        {
           Trackingtong.ActionIconEnabler(TransparentTalker, false);
        }
    
    
    }

    void TalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);      
        // The dialog component switching itself off marks the end of the conversation.
        if (!Dialogger.enabled)
        {
            CurrState = Staters.Idle;
        }
    }

    void IdleM()
    {
        if (PlayerHere)
        {
            
            Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
            if (Explorer != null)
            {

                // The talk key depends on the input mode: Return for mouse and keyboard, joystick
                // button 2 for a controller. Any other mode gives no way to talk.
                switch (Explorer.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        if(Input.GetKeyDown(KeyCode.Return)&& PlayerHere){
                               TalkPressM();
                        }
                        break;
                    case Explore_Movement.InputType.PcController:
                        if (Input.GetButtonDown("joystick button 2") && PlayerHere)
                        {
                            TalkPressM();
                        }
                        break;
                }
            }
            
        }
        else
        {
            Trackingtong.ActionIconEnabler(TalkIcon, false);
        }
    }
    void TalkPressM()
    {
        // Talking is only possible while the player is exploring and standing on the ground, so a
        // press in mid-air or during another interaction is ignored.
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring &&   Explorer.Exp_State  == Explore_Movement.Exploring_States.Grounded)
        {
            // The first conversation always uses Dialogs[0], whatever the inventory holds, and
            // then marks the first talk as done.
            if (PlayerPrefs.GetInt(FirstTalkPref.PrefName) != FirstTalkPref.PrefValue)
            {
                Dialogger.Dialogs = Dialogs[0].Dialogs;
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                // Sets the player's facing flags to right for the conversation.
                Explorer.left = false; Explorer.right = true;
                Dialogger.enabled = true;
                PlayerPrefs.SetInt(FirstTalkPref.PrefName, FirstTalkPref.PrefValue);

                Trackingtong.ActionIconEnabler(TalkIcon, false);
                CurrState = Staters.Talking;
            }
            else
            {
                PlayerInventory Inventorypy = Explorer.GetComponent<PlayerInventory>();
                // With no chilli-type item, Dialogs[1] plays and nothing is taken from the
                // inventory.
                if (!Inventorypy.CheckIfInvContainsType(ItemAspects.ItemType.Chilli))
                {
                    Dialogger.Dialogs = Dialogs[1].Dialogs;
                    Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                    Explorer.left = false; Explorer.right = true;
                    Dialogger.enabled = true;

                    Trackingtong.ActionIconEnabler(TalkIcon, false);
                    CurrState = Staters.Talking;
                }
                else
                {
                    // The first chilli-type item is taken out before its id is checked, so a wrong
                    // chilli is used up too. For example, with IdOfWant 5 and a first chilli of id
                    // 3, item 3 is removed, Dialogs[2] plays and item 3 is shown overhead.
                    int ItemIdAway = Inventorypy.GetIdOfFirstType(ItemAspects.ItemType.Chilli);
                    Inventorypy.RemoveItem(ItemIdAway);
                    if (ItemIdAway != IdOfWant)
                    {
                        Dialogger.Dialogs = Dialogs[2].Dialogs;
                        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                        Explorer.left = false; Explorer.right = true;
                        Dialogger.enabled = true;
                        Trackingtong.ActionIconEnabler(TalkIcon, false);
                        SetOverheadSprite(ItemIdAway);

                        CurrState = Staters.Talking;
                    }
                    else
                    {
                        Dialogger.Dialogs = Dialogs[3].Dialogs;
                        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                        Explorer.left = false; Explorer.right = true;
                        Dialogger.enabled = true;
                        // Storing ClearedPref makes Start hide the NPC on later loads. The blocker
                        // and this trigger are switched off now.
                        PlayerPrefs.SetInt(ClearedPref.PrefName, ClearedPref.PrefValue);
                        Blocker.SetActive(false);
                        collider.enabled = false;
                        // PlayerHere is cleared here because the trigger has just been turned off,
                        // so IdleM stops showing the talk icon.
                        PlayerHere = false;
                        LeaveMaker.SetActive(true);
                        Trackingtong.ActionIconEnabler(TalkIcon, false);
                        SetOverheadSprite(ItemIdAway);
                        CurrState = Staters.Talking;
                    }
                }
            }
        }
    }

    void SetOverheadSprite(int Id)
    {
        // The item's name from the database is used as the sprite name, so the overhead sprite
        // collection needs a sprite named after every chilli item.
        OverheadHighlight.GetComponent<tk2dSprite>().SetSprite(Explorer.GetComponent<PlayerInventory>().ItemsDatabase.ItemsCompendium[Id].ItemName);
        OverheadHighlight.SetActive(true);
    
    }
}
