/*
 * Runs a drink-mixing station. Once the player stands in its trigger and interacts, it takes over
 * input and shows a grid menu where they pick up to three ingredients. It then shakes the mix,
 * shows the matching cocktail, adds that cocktail item to their inventory and starts its dialog.
 * Update drives a state machine through CurrKitchenState, and OnGUI redraws the menu every frame
 * from the same fields (Mix, CurrSelection, FinalDrinkNumb and the Values timers and offsets), so
 * logic and drawing stay in step without extra messages. Every state except Talking pauses while
 * the player already holds MaxAllowedDrinks cocktails. Sounds, textures and rects are picked by
 * fixed indexes into inspector-filled arrays and lists, so their order and lengths must match the
 * code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KitchenDrinksMixScript : MonoBehaviour
{
    /// <summary>
    /// Loads each cocktail's icon from Resources at "Item Icons/" plus its Cocktail string, so each
    /// Cocktail value doubles as a texture path; Resources.Load returns null when no asset has that
    /// path. The station then starts Inactive.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < Cocktails.Count; i++)
        {
            Cocktails[i].DrinkIcon = Resources.Load<Texture2D>("Item Icons/" + Cocktails[i].Cocktail);
        }

        CurrKitchenState = KitchenStates.Inactive;
    }

    #region Definition&Initialization

    /// <summary>
    /// States run in this order for one drink: Inactive, Active (menu open), Mixing (shake),
    /// MixLeaving (mixer slides away), DrinkEntering (drink slides in), DrinkHolding (drink shown),
    /// Talking (item given, dialog started), then back to Inactive.
    /// </summary>
    public enum KitchenStates { Inactive, Active, Mixing, Talking, MixLeaving, DrinkEntering, DrinkHolding }

    /// <summary>
    /// The numeric values act as hidden indexes. Rum through Cola are 1 to 8 and map to
    /// ItemsStrings, ButtonsRects and SlotRects at value minus one, and to GuiElements at value
    /// plus three; for example Salt (5) uses SlotRects1[4] and GuiElements[8]. Reordering this enum
    /// therefore shifts every drawing table. None is 0, the default value of new Mix entries.
    /// </summary>
    public enum KitchenItems { None, Rum, Vodka, Tequila, Beer, Salt, Lime, OrangeJuice, Cola, Mix }

    /// <summary>
    /// Index into Cocktails of the drink chosen by DrinkMixingMethod; the draw methods read it for
    /// the drink icon and name.
    /// </summary>
    private int FinalDrinkNumb;

    //Public state variables
    public KitchenStates CurrKitchenState;
    public KitchenItems CurrSelection;
    /// <summary>
    /// Chosen ingredients in the order they were added. The code reads indexes 0 to 2 directly, so
    /// the array needs at least three entries. Slot 0 only ever receives a base (Rum, Vodka,
    /// Tequila or Beer), because MixAdderMethod refuses anything else there.
    /// </summary>
    public KitchenItems[] Mix;

    /// <summary>
    /// Text buffers filled by ItemStringsDrawMethod for the current selection; Orange Juice writes
    /// ItemNamer[1], so ItemNamer needs at least two entries.
    /// </summary>
    public string[] ItemNamer;
    public string[] ItemDescr;
    /// <summary>
    /// Entry 0 styles one-line ingredient names; entry 1 styles the two halves of the split Orange
    /// Juice label.
    /// </summary>
    public GUIStyle[] LetterStyles;

    /// <summary>
    /// Fixed roles by index: 0 is drawn first at BaseGuiRects[0], 1 behind each filled slot, 2
    /// behind the selected ingredient, 3 over the mix slots while Mix is selected, 4 to 11 are the
    /// ingredient icons in enum order, 12 covers the whole screen, and 13 and 14 are the prompt for
    /// controller and keyboard input.
    /// </summary>
    public Texture2D[] GuiElements;

    /// <summary>
    /// Index 0 is the base panel, 1 to 3 the slot frames, 4 the Mix highlight, 5 to 12 the eight
    /// ingredient icons in enum order, and 13 and 14 the prompt position when Mix or an ingredient
    /// is selected.
    /// </summary>
    public Rect[] BaseGuiRects;
    /// <summary>
    /// One highlight rect per ingredient, indexed by enum value minus one.
    /// </summary>
    public Rect[] ButtonsRects;
    /// <summary>
    /// Each slot has its own rect for each ingredient (eight entries, enum value minus one), so an
    /// icon can sit differently depending on which ingredient fills slot 0.
    /// </summary>
    public Rect[] SlotRects1;
    public Rect[] SlotRects2;
    public Rect[] SlotRects3;
    /// <summary>
    /// Nine entries rather than eight, because Orange Juice takes indexes 6 and 7 for its two-line
    /// name, which pushes Cola to 8.
    /// </summary>
    public Rect[] StringRects;

    /// <summary>
    /// Sampled over the mixing time normalised to 0..1 and scaled by Values[3] to give the vertical
    /// shake offset.
    /// </summary>
    public AnimationCurve ShakeCurve;

    /// <summary>
    /// Position and texture of the mixer; the drink icon and its name label reuse its rect as their
    /// anchor.
    /// </summary>
    public IconAndRectBuild GuiMixer;

    public List<StringsBuilder> ItemsStrings = new List<StringsBuilder>();

    public List<CocktailsBuilder> Cocktails = new List<CocktailsBuilder>();

    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    public GUIStyle DrinkNameStyle;

    /// <summary>
    /// Number of cocktails the player may carry; at or above it the whole menu and state machine
    /// stay idle.
    /// </summary>
    private int MaxAllowedDrinks = 1;
    //Private scrits and gameobjects for music and tracking
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private Explore_Movement Explorer;
    private PlayerInventory Pinventory;

    private tk2dSpriteAnimator Amminator;
    private GameObject PlayerS;
    public GameObject ActionIcon;

    public string MixingAnim;

    /// <summary>
    /// True while a collider tagged Player is inside this object's trigger.
    /// </summary>
    private bool PlayerHere;

    /// <summary>
    /// Scale matrix refreshed each GUI pass by ScreenMatrixAdjuster and applied to everything
    /// except the full-screen overlay.
    /// </summary>
    private Matrix4x4 Matrixt;
    /// <summary>
    /// Item id of the chosen cocktail; TalkingKitchenMethod adds it to the inventory and also
    /// derives the dialog index from it.
    /// </summary>
    private int IdToAdd;
    private int PlayerHasDrinks;
    /// <summary>
    /// Marks that the mixing animation and sound have started, so they fire once per drink;
    /// TalkingKitchenMethod clears it for the next drink.
    /// </summary>
    private bool Mixed;
    /// <summary>
    /// Press latches. LimitedDel is set on a Backspace press and cleared on release; LimitedAccept
    /// is cleared on release of Enter and blocks Enter while true; LimitedStick stops a held stick
    /// from moving the selection again until it returns to centre.
    /// </summary>
    private bool LimitedDel;
    private bool LimitedAccept;
    private bool LimitedStick;
    /// <summary>
    /// Remember which ingredient the selection came from before it moved to Mix. Lefter is true for
    /// the base column and Dupper splits each column into pairs, so Up and Down from Mix can return
    /// to that pair.
    /// </summary>
    private bool Lefter;
    private bool Dupper;

    [HideInInspector]
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    /// <summary>
    /// Shared timers and offsets by index: 0 end time, 1 start time, 2 current time, 3 shake scale,
    /// 4 shake offset, 5 mixing duration, 6 slide offset, 7 slide step per frame, 8 hold duration,
    /// 9 slide distance for the mixer, 10 name label offset, 11 alpha of locked mixers, 12 extra
    /// drink icon width.
    /// </summary>
    [HideInInspector]
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    /// <summary>
    /// Upward shift, in GUI matrix units, of the selected ingredient icon.
    /// </summary>
    private float SelectUpper = 3.0f;

    #endregion

    #region Triggers

    /// <summary>
    /// Only colliders tagged Player set the flag; any other collider entering is ignored.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && !PlayerHere)
        {
            PlayerHere = true;
        }
    }

    //OnTriggerEnter and OnTriggerStay are absolutely different in one situation - 
    //ONE. If we collide or try to collide with a collider, which is already existed nearby, 
    //there will be no OnTriggerEnter, but OnTriggerStay, which should be added to correct it
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && !PlayerHere)
        {
            PlayerHere = true;
        }
    }

    /// <summary>
    /// Clears the flag so the action icon hides and InactiveKitchenMethod stops accepting
    /// interaction.
    /// </summary>
    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && PlayerHere)
        {
            PlayerHere = false;
        }
    }

    #endregion


    #region MainSystemThings

    /// <summary>
    /// Until the player object has been found, each frame only retries the lookup (Explorer first,
    /// then PlayerS), so no kitchen logic runs without a player.
    /// </summary>
    void Update()
    {
        if (PlayerS == null)
        {
            Explorer = Trackingtong.ExploreFiller(Explorer);

            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            OverControlMethod();
        }
    }

    /// <summary>
    /// Unity may call OnGUI several times per frame; each call redraws the whole menu from current
    /// state, so drawing has no side effects beyond the helper matrix and text buffers.
    /// </summary>
    void OnGUI()
    {
        GuiOverMethod();
    }

    /// <summary>
    /// The first frame after the player is found only caches the animator and inventory; the state
    /// machine starts on the next frame.
    /// </summary>
    void OverControlMethod()
    {
        if (Pinventory == null)
        {
            Amminator = PlayerS.GetComponent<tk2dSpriteAnimator>();

            Pinventory = PlayerS.GetComponent<PlayerInventory>();
        }
        else
        {
            // Talking is handled before the drink count check, so the reward and dialog are
            // delivered even though that same step gives the player a cocktail.
            if (CurrKitchenState == KitchenStates.Talking) 
            {
                TalkingKitchenMethod(); 
            }

            // After TalkingKitchenMethod adds a drink, this count reaches MaxAllowedDrinks (1), so
            // the next branch hides the action icon and the station stays idle until the drink
            // count drops.
            PlayerHasDrinks = Pinventory.CheckHowManyOfType(ItemAspects.ItemType.Cocktail, PlayerHasDrinks);

            if (PlayerHasDrinks < MaxAllowedDrinks)
            {
                switch (CurrKitchenState)
                {
                    case KitchenStates.Inactive:
                        InactiveKitchenMethod();
                        break;
                    case KitchenStates.Active:
                        ActiveKitchenMethod();
                        break;
                    case KitchenStates.Mixing:
                        MixingStateMethod();
                        break;
                    case KitchenStates.MixLeaving:
                        MixerLeavingM();
                        break;
                    case KitchenStates.DrinkEntering:
                        DrinkEnteringM();
                        break;
                    case KitchenStates.DrinkHolding:
                        DrinkHoldingM();
                        break;
                }
            }
            else
            {
                Trackingtong.ActionIconEnabler(ActionIcon, false);
            }
        }
    }

    /// <summary>
    /// Hands the dialog for the made drink to the DialogScript on this object, empties the mix,
    /// gives the cocktail item and returns to Inactive in a single frame.
    /// </summary>
    void TalkingKitchenMethod()
    {
        // Dialogs is indexed by item id minus 12; for example an IdToAdd of 14 selects Dialogs[2].
        // An id below 12 or past the end of Dialogs gives an index out of range.
        int DialogNumber = IdToAdd - 12;

        // The dialog fields are set before the component is enabled, so the script starts with
        // this drink's lines.
        GetComponent<DialogScript>().CombatDialog = false;
        GetComponent<DialogScript>().Dialogs = Dialogs[DialogNumber].Dialogs;
        GetComponent<DialogScript>().enabled = true;

        Mixed = false;

        for (int i = 0; i < Mix.Length; i++)
        {
            Mix[i] = KitchenItems.None;
        }

        // The item is added after the mix is cleared, and the state drops to Inactive, which also
        // resets CurrSelection on its next run.
        Pinventory.InventoryAdderMethod(IdToAdd);

        CurrKitchenState = KitchenStates.Inactive;
    }

    /// <summary>
    /// Waits until the current time passes the end time set in DrinkEnteringM, then moves to
    /// Talking.
    /// </summary>
    void DrinkHoldingM()
    {
        Values[2].ParamValue = Time.time;

        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            CurrKitchenState = KitchenStates.Talking;
        }
    }

    /// <summary>
    /// Moves the drink icon back by Values[7] each frame until the offset is no longer positive.
    /// For example, from an offset of 100 with a step of 7 it takes 15 frames and ends at -5. Only
    /// then does it start the hold timer, with end time equal to now plus Values[8].
    /// </summary>
    void DrinkEnteringM()
    {
        if (Values[6].ParamValue > 0.0f)
        {
            Values[6].ParamValue -= Values[7].ParamValue;
        }
        else
        {
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[8].ParamValue;

            CurrKitchenState = KitchenStates.DrinkHolding;
        }
    }

    /// <summary>
    /// Pushes the mixer away by Values[7] per Update call, not per second, until the offset reaches
    /// Values[9]; with a step of 5 and a distance of 100 that takes 20 frames. DrinkEnteringM then
    /// reuses the same Values[6] offset for the drink.
    /// </summary>
    void MixerLeavingM()
    {

        if (Values[6].ParamValue < Values[9].ParamValue)
        {
            Values[6].ParamValue += Values[7].ParamValue;
        }
        else
        {
            CurrKitchenState = KitchenStates.DrinkEntering;
        }
    }

    /// <summary>
    /// Idle state: clears any leftover selection and, when the player is in range and the helper
    /// allows interaction, freezes them and opens the menu.
    /// </summary>
    void InactiveKitchenMethod()
    {
        if (CurrSelection != KitchenItems.None) 
        { 
            CurrSelection = KitchenItems.None; 
        }
        if (Mix.Length > 0)
        {
            Mix.Initialize();   
        }

        // The movement vector and rigidbody velocity are zeroed before the player state is
        // switched, so the character does not drift while the menu is open.
        if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
        {
            Explorer.MovementVector = Vector3.zero;
            PlayerS.rigidbody.velocity = Vector3.zero;

            Explorer.Over_State = Explore_Movement.Player_States.Other;

            CurrKitchenState = KitchenStates.Active;
            Trackingtong.PlayOneShotOnSpecific(audio, AuClips[0].Clip);
        }

        // Shows the action icon whenever the player is in range, including the frame the menu
        // opens; ActiveKitchenMethod hides it again next frame.
        Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
    }

    /// <summary>
    /// Navigation runs before the Enter and Backspace handling, so a move and a press in the same
    /// frame act on the new selection.
    /// </summary>
    void ActiveKitchenMethod()
    {
        Trackingtong.ActionIconEnabler(ActionIcon, false);

        SelectionMethod();
        ItemsSelectionMethod();
    }

    /// <summary>
    /// Handles Backspace (remove the last ingredient, or leave the menu when the mix is empty) and
    /// Enter (add the selected ingredient or mix) for the open menu.
    /// </summary>
    void ItemsSelectionMethod()
    {
        // Mix can stay selected after Backspace empties the mix, so the selection is dropped to
        // None, which has nothing to confirm.
        if(CurrSelection == KitchenItems.Mix && Mix[0] == KitchenItems.None)
        { CurrSelection = KitchenItems.None; }

        // Releasing the buttons clears the latches; the presses below only act while their latch
        // is clear.
        if (Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("joystick button 0"))
        {
            if (LimitedAccept)
            { LimitedAccept = false; }
        }

        if (Input.GetKeyUp(KeyCode.Backspace) || Input.GetButtonUp("joystick button 1"))
        {
            if (LimitedDel)
            { LimitedDel = false; }
        }

        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetButtonDown("joystick button 1"))
        {
            if(!LimitedDel)
            {
                LimitedDel = true;

                if (Mix[0] != KitchenItems.None)
                {
                    // Scans from slot 2 down and clears only the highest filled slot, so one press
                    // undoes one ingredient.
                    for (int i = 2; i >= 0; i--)
                    {
                        if (Mix[i] != KitchenItems.None)
                        {
                            Mix[i] = KitchenItems.None;

                            // Emptying slot 0 locks the mixers again; a selection on Lime or Salt
                            // moves to Vodka and one on Orange Juice or Cola moves to Beer, so it
                            // rests on a base that can still be chosen.
                            if (i == 0)
                            {
                                if (CurrSelection == KitchenItems.Lime
                                   || CurrSelection == KitchenItems.Salt)
                                {
                                    CurrSelection = KitchenItems.Vodka;
                                }
                                else if (CurrSelection == KitchenItems.OrangeJuice
                                   || CurrSelection == KitchenItems.Cola)
                                {
                                    CurrSelection = KitchenItems.Beer;
                                }
                            }

                            break;
                        }
                    }
                }
                else
                {
                    // With nothing in the mix, Backspace closes the menu, gives the player back
                    // exploring control and plays the close sound.
                    Explorer.Over_State = Explore_Movement.Player_States.Exploring;

                    CurrKitchenState = KitchenStates.Inactive;
                    Trackingtong.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0")) 
        {
            if(!LimitedAccept)
            {
                // None does nothing, each ingredient goes to MixAdderMethod, and Mix starts mixing
                // with whatever slots are filled; empty slots stay None and take part in the
                // recipe match.
                switch (CurrSelection)
                {
                    case KitchenItems.None:
                        break;
                    case KitchenItems.Rum:
                        MixAdderMethod(KitchenItems.Rum);
                        break;
                    case KitchenItems.Vodka:
                        MixAdderMethod(KitchenItems.Vodka);
                        break;
                    case KitchenItems.Tequila:
                        MixAdderMethod(KitchenItems.Tequila);
                        break;
                    case KitchenItems.Beer:
                        MixAdderMethod(KitchenItems.Beer);
                        break;
                    case KitchenItems.Salt:
                        MixAdderMethod(KitchenItems.Salt);
                        break;
                    case KitchenItems.Lime:
                        MixAdderMethod(KitchenItems.Lime);
                        break;
                    case KitchenItems.OrangeJuice:
                        MixAdderMethod(KitchenItems.OrangeJuice);
                        break;
                    case KitchenItems.Cola:
                        MixAdderMethod(KitchenItems.Cola);
                        break;
                    case KitchenItems.Mix:
                        DrinkMixingMethod();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Starts the shake timer (start now, end after Values[5] seconds) and picks the cocktail by
    /// comparing all three slots to each recipe in list order; the first match wins.
    /// </summary>
    void DrinkMixingMethod()
    {
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;

        CurrKitchenState = KitchenStates.Mixing;

        for (int i = 0; i < Cocktails.Count; i++)
        {
            // The last Cocktails entry is never compared and acts as the result for any mix that
            // matches nothing. For example, with four cocktails, a mix that matches entry 1 gives
            // FinalDrinkNumb 1, and a mix that matches none gives 3.
            if (i == Cocktails.Count - 1)
            {
                FinalDrinkNumb = i;
                IdToAdd = Cocktails[i].ItemId;
                break;
            }
            else
            {
                // Recipe needs at least three entries; None in the recipe only matches an empty
                // slot, so order and slot count both matter.
                if (Mix[0] == Cocktails[i].Recipe[0] && Mix[1] == Cocktails[i].Recipe[1] && Mix[2] == Cocktails[i].Recipe[2])
                {
                    FinalDrinkNumb = i;
                    IdToAdd = Cocktails[i].ItemId;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The first Mixing frame only starts the animation and sound; later frames update the shake
    /// offset until the end time passes, then reset the slide offset and hand over to MixLeaving.
    /// </summary>
    void MixingStateMethod()
    {
        if (!Mixed)
        {
            Mixed = true;
            Amminator.Play(MixingAnim);
            Trackingtong.PlayOneShotOnSpecific(audio, AuClips[11].Clip);
        }
        else
        {
            Values[2].ParamValue = Time.time;

            if ((Values[2].ParamValue > Values[0].ParamValue))
            {
                Values[6].ParamValue = 0.0f;

                CurrKitchenState = KitchenStates.MixLeaving;
            }
            else
            {
                // InverseLerp turns the elapsed time into 0..1; for example start 10, end 12 and
                // now 11 give 0.5, so the offset is Values[3] times ShakeCurve at 0.5.
                Values[4].ParamValue = Values[3].ParamValue * ShakeCurve.Evaluate(Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue));
            }
        }
    }

    /// <summary>
    /// When run as a coroutine, it logs once and after 1.8 seconds jumps straight to Talking,
    /// bypassing the slide and hold states.
    /// </summary>
    System.Collections.IEnumerator WaitToMix()
    {
        Debug.Log("Delegated");

        yield return new WaitForSeconds(1.8f);

        CurrKitchenState = KitchenStates.Talking;
    }

    /// <summary>
    /// Puts the ingredient into the first empty slot among 0 to 2 and plays its sound; a full mix
    /// is left unchanged.
    /// </summary>
    void MixAdderMethod(KitchenItems ToAdd) 
    {
        if (Mix.Length < 4)
        {
            for (int i = 0; i < 3; i++)
            {
                if (Mix[i] == KitchenItems.None)
                {
                    // An empty slot 0 only accepts a base; a mixer chosen first hits break and
                    // nothing is added.
                    if (i == 0 &&
                        ToAdd != KitchenItems.Rum &&
                        ToAdd != KitchenItems.Vodka &&
                        ToAdd != KitchenItems.Tequila &&
                        ToAdd != KitchenItems.Beer)
                    {
                        break;
                    }
                    else
                    {
                        // The loop breaks right after filling one slot, so each press adds at most
                        // one ingredient.
                        Mix[i] = ToAdd;

                        switch (ToAdd)
                        {
                            case KitchenItems.Beer:
                                Trackingtong.PlayOneShotOnSpecific(audio, AuClips[3].Clip);
                                break;
                            case KitchenItems.Rum:
                                Trackingtong.PlayOneShotOnSpecific(audio, AuClips[4].Clip);
                                break;
                            case KitchenItems.Vodka:
                                Trackingtong.PlayOneShotOnSpecific(audio, AuClips[5].Clip);
                                break;
                            case KitchenItems.Tequila:
                                Trackingtong.PlayOneShotOnSpecific(audio, AuClips[6].Clip);
                                break;
                            case KitchenItems.Salt:
                                Trackingtong.PlayOneShotOnSpecific(audio, AuClips[7].Clip);
                                break;
                            case KitchenItems.Lime:
                                Trackingtong.PlayOneShotOnSpecific(audio, AuClips[8].Clip);
                                break;
                            case KitchenItems.Cola:
                                Trackingtong.PlayOneShotOnSpecific(audio, AuClips[9].Clip);
                                break;
                            case KitchenItems.OrangeJuice:
                                Trackingtong.PlayOneShotOnSpecific(audio, AuClips[10].Clip);
                                break;
                        }

                        break;
                    }    
                }
            }

            // Filling the third slot moves the selection to Mix, so the next Enter starts mixing.
            if (Mix[2] != KitchenItems.None)
            {
                CurrSelection = KitchenItems.Mix;
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Clears the stick latch, records the column and row of the current ingredient, then applies
    /// the navigation table for the current selection.
    /// </summary>
    void SelectionMethod()
    {
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.PcController:
                // The stick must return inside the ±0.5 dead zone on both axes before it can move
                // the selection again; with mouse and keyboard the latch is cleared every frame.
                if(Input.GetAxis("X axis") <= 0.5f && Input.GetAxis("X axis") >= -0.5f 
                    && Input.GetAxis("Y axis") <= 0.5f && Input.GetAxis("Y axis") >= -0.5f)
                {
                    if (LimitedStick)
                    { LimitedStick = false; }
                }
                break;
            case Explore_Movement.InputType.MouseAndKey:
                if (LimitedStick)
                { LimitedStick = false; }
                break;
        }

        #region VariablesReassingment

        // None and Mix match no branch here, so both flags keep the values from the last
        // ingredient that was selected.
        if (CurrSelection == KitchenItems.Vodka || CurrSelection == KitchenItems.Beer)
        {
            Lefter = true;
            Dupper = false;
        }
        else if (CurrSelection == KitchenItems.Rum || CurrSelection == KitchenItems.Tequila)
        {
            Lefter = true;
            Dupper = true;
        }

        if (CurrSelection == KitchenItems.Salt || CurrSelection == KitchenItems.OrangeJuice)
        {
            Lefter = false;
            Dupper = false;
        }
        else if (CurrSelection == KitchenItems.Lime || CurrSelection == KitchenItems.Cola)
        {
            Lefter = false;
            Dupper = true;
        }

        #endregion

        // Each case gives the targets for Right, Left, Up and Down. With an empty mix the bases
        // only lead to other bases, so the mixers cannot be reached until slot 0 holds a base. For
        // example, from Vodka with an empty mix Right goes to Rum, while with a started mix Right
        // goes to Salt and Up goes to Mix.
        switch (CurrSelection)
        {
            case KitchenItems.None:
                SelectionSwitcherMethod(KitchenItems.Rum, KitchenItems.Vodka, KitchenItems.Vodka, KitchenItems.Beer);
                break;
            case KitchenItems.Vodka:
                if (Mix[0] == KitchenItems.None)
                {
                    SelectionSwitcherMethod(KitchenItems.Rum, KitchenItems.Rum, KitchenItems.Beer, KitchenItems.Beer);
                }
                else
                {
                    SelectionSwitcherMethod(KitchenItems.Salt, KitchenItems.Rum, KitchenItems.Mix, KitchenItems.Beer);
                }
                break;
            case KitchenItems.Rum:
                if (Mix[0] == KitchenItems.None)
                {
                    SelectionSwitcherMethod(KitchenItems.Vodka, KitchenItems.Vodka, KitchenItems.Tequila, KitchenItems.Tequila);
                }
                else
                {
                    SelectionSwitcherMethod(KitchenItems.Vodka, KitchenItems.Lime, KitchenItems.Mix, KitchenItems.Tequila);
                }
                break;
            case KitchenItems.Tequila:
                if (Mix[0] == KitchenItems.None)
                {
                    SelectionSwitcherMethod(KitchenItems.Beer, KitchenItems.Beer, KitchenItems.Rum, KitchenItems.Rum);
                }
                else
                {
                    SelectionSwitcherMethod(KitchenItems.Beer, KitchenItems.Cola, KitchenItems.Rum, KitchenItems.Mix);
                }
                break;
            case KitchenItems.Beer:
                if (Mix[0] == KitchenItems.None)
                {
                    SelectionSwitcherMethod(KitchenItems.Tequila, KitchenItems.Tequila, KitchenItems.Vodka, KitchenItems.Vodka);
                }
                else
                {
                    SelectionSwitcherMethod(KitchenItems.OrangeJuice, KitchenItems.Tequila, KitchenItems.Vodka, KitchenItems.Mix);
                }
                break;
            case KitchenItems.Salt:
                if (Mix[0] == KitchenItems.None)
                {
                    SelectionSwitcherMethod(KitchenItems.Lime, KitchenItems.Vodka, KitchenItems.OrangeJuice, KitchenItems.OrangeJuice);
                }
                else
                {
                    SelectionSwitcherMethod(KitchenItems.Lime, KitchenItems.Vodka, KitchenItems.Mix, KitchenItems.OrangeJuice);
                }
                break;
            case KitchenItems.Lime:
                if (Mix[0] == KitchenItems.None)
                {
                    SelectionSwitcherMethod(KitchenItems.Rum, KitchenItems.Salt, KitchenItems.Cola, KitchenItems.Cola);
                }
                else
                {
                    SelectionSwitcherMethod(KitchenItems.Rum, KitchenItems.Salt, KitchenItems.Mix, KitchenItems.Cola);
                }
                break;
            case KitchenItems.OrangeJuice:
                if (Mix[0] == KitchenItems.None)
                {
                    SelectionSwitcherMethod(KitchenItems.Cola, KitchenItems.Beer, KitchenItems.Salt, KitchenItems.Salt);
                }
                else
                {
                    SelectionSwitcherMethod(KitchenItems.Cola, KitchenItems.Beer, KitchenItems.Salt, KitchenItems.Mix);
                }
                break;
            case KitchenItems.Cola:
                if (Mix[0] == KitchenItems.None)
                {
                    SelectionSwitcherMethod(KitchenItems.Tequila, KitchenItems.OrangeJuice, KitchenItems.Lime, KitchenItems.Lime);
                }
                else
                {
                    SelectionSwitcherMethod(KitchenItems.Tequila, KitchenItems.OrangeJuice, KitchenItems.Lime, KitchenItems.Mix);
                }
                break;
            // From Mix, Right always goes to Orange Juice and Left to Beer, while Up and Down
            // return to the pair recorded in Lefter and Dupper. For example, after Vodka or Beer
            // (Lefter true, Dupper false) Up goes to Beer and Down to Vodka.
            case KitchenItems.Mix:
                if (Lefter)
                {
                    if (!Dupper)
                    {
                        SelectionSwitcherMethod(KitchenItems.OrangeJuice, KitchenItems.Beer, KitchenItems.Beer, KitchenItems.Vodka);
                    }
                    else
                    {
                        SelectionSwitcherMethod(KitchenItems.OrangeJuice, KitchenItems.Beer, KitchenItems.Tequila, KitchenItems.Rum);
                    }
                }
                else
                {
                    if (!Dupper)
                    {
                        SelectionSwitcherMethod(KitchenItems.OrangeJuice, KitchenItems.Beer, KitchenItems.OrangeJuice, KitchenItems.Salt);
                    }
                    else
                    {
                        SelectionSwitcherMethod(KitchenItems.OrangeJuice, KitchenItems.Beer, KitchenItems.Cola, KitchenItems.Lime);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Checks Right, Left, Up and Down in that order, so only the first matching direction applies
    /// in a frame, and each move plays the same navigation sound.
    /// </summary>
    void SelectionSwitcherMethod(KitchenItems Right, KitchenItems Left, KitchenItems Up, KitchenItems Down)
    {
        // Because && binds tighter than ||, an arrow key press always counts, while a stick push
        // counts only when LimitedStick is clear; any move then sets the latch.
        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetAxis("X axis") > 0.5f && !LimitedStick)
        {
            if(!LimitedStick)
            { LimitedStick = true; }

            CurrSelection = Right;

            Trackingtong.PlayOneShotOnSpecific(audio, AuClips[2].Clip);
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetAxis("X axis") < -0.5f  && !LimitedStick)
        {
            if (!LimitedStick)
            { LimitedStick = true; }

            CurrSelection = Left;

            Trackingtong.PlayOneShotOnSpecific(audio, AuClips[2].Clip);
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetAxis("Y axis") > 0.5f  && !LimitedStick)
        {
            if (!LimitedStick)
            { LimitedStick = true; }

            CurrSelection = Up;

            Trackingtong.PlayOneShotOnSpecific(audio, AuClips[2].Clip);
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetAxis("Y axis") < -0.5f  && !LimitedStick)
        {
            if (!LimitedStick)
            { LimitedStick = true; }

            CurrSelection = Down;

            Trackingtong.PlayOneShotOnSpecific(audio, AuClips[2].Clip);
        }
    }

    #endregion

    #region DrawnFunctions
    /// <summary>
    /// Inactive and Talking draw nothing; every other state draws the base menu first and then its
    /// own layer on top.
    /// </summary>
    void GuiOverMethod()
    {
        switch (CurrKitchenState)
        {
            case KitchenStates.Active:

                OverDrawingM();

                break;

            case KitchenStates.Mixing:

                OverDrawingM();
                MixingDrawM();

                break;

            case KitchenStates.MixLeaving:

                OverDrawingM();
                MixLeaveDrawM();

                break;

            case KitchenStates.DrinkEntering:
                OverDrawingM();
                DrinkEnterDrawM();

                break;

            case KitchenStates.DrinkHolding:
                OverDrawingM();
                DrinkHoldingDrawM();
                break;
        }
    }

    /// <summary>
    /// Draws the drink icon, then its name at the same horizontal spread, lowered by Values[10]
    /// below the icon's anchor.
    /// </summary>
    void DrinkHoldingDrawM()
    {
        DrinkEnterDrawM();
        GUI.Label
            (new Rect(GuiMixer.Recter.x - Values[12].ParamValue * 0.5f, GuiMixer.Recter.y + Values[10].ParamValue,
            GuiMixer.Recter.width + Values[12].ParamValue, GuiMixer.Recter.height), Cocktails[FinalDrinkNumb].Cocktail, DrinkNameStyle);
    }

    /// <summary>
    /// The icon is widened by Values[12] and shifted left by half of it so it stays centred; for
    /// example Values[12] of 40 moves x by 20 and adds 40 to the width. Its vertical position
    /// follows the slide offset Values[6].
    /// </summary>
    void DrinkEnterDrawM()
    {
        GUI.DrawTexture(new Rect(GuiMixer.Recter.x - Values[12].ParamValue * 0.5f, GuiMixer.Recter.y + Values[6].ParamValue,
            GuiMixer.Recter.width + Values[12].ParamValue, GuiMixer.Recter.height), Cocktails[FinalDrinkNumb].DrinkIcon);
    }

    /// <summary>
    /// Draws the mixer moved down by the slide offset that MixerLeavingM increases, since GUI y
    /// grows downward.
    /// </summary>
    void MixLeaveDrawM()
    {
        GUI.DrawTexture(new Rect(GuiMixer.Recter.x, GuiMixer.Recter.y + Values[6].ParamValue,
            GuiMixer.Recter.width, GuiMixer.Recter.height), GuiMixer.Texturer);
    }

    /// <summary>
    /// Draws the mixer moved by the shake offset computed each frame in MixingStateMethod.
    /// </summary>
    void MixingDrawM()
    {
        GUI.DrawTexture(new Rect(GuiMixer.Recter.x, GuiMixer.Recter.y + Values[4].ParamValue,
            GuiMixer.Recter.width, GuiMixer.Recter.height), GuiMixer.Texturer);
    }

    #region Drawn_Methods

    /// <summary>
    /// Later draws appear on top, so the order is: full-screen overlay, panel, slot frames,
    /// selection highlight, ingredient icons, slot contents and names.
    /// </summary>
    void OverDrawingM()
    {
        GUI.depth = 2;

        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);

        // The overlay uses the identity matrix so it covers the real screen size; the scaled
        // matrix is applied only afterwards, for the menu.
        GUI.matrix = Matrix4x4.identity;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GuiElements[12]);
        GUI.matrix = Matrixt;

        GUI.DrawTexture(BaseGuiRects[0], GuiElements[0]);

        GuiMixSlotsPainter();

        ButtonsDrawMethod();

        ItemsDrawMethod(CurrSelection);

        GuiMixSlotsFiller1();
        GuiMixSlotsFiller2();
        GuiMixSlotsFiller3();

        ItemStringsDrawMethod();
        
    }

    /// <summary>
    /// Fills the name and description buffers for the selected ingredient and draws only its name;
    /// None and Mix clear the buffers and draw no text.
    /// </summary>
    void ItemStringsDrawMethod()
    {
        switch (CurrSelection)
        {
            case KitchenItems.None:

                for (int i = 0; i < ItemNamer.Length; i++)
                {
                    ItemNamer[i] = string.Empty;
                }

                for (int i = 0; i < ItemDescr.Length; i++)
                {
                    ItemDescr[i] = string.Empty;
                }

                break;

            case KitchenItems.Mix:

                for (int i = 0; i < ItemNamer.Length; i++)
                {
                    ItemNamer[i] = string.Empty;
                }

                for (int i = 0; i < ItemDescr.Length; i++)
                {
                    ItemDescr[i] = string.Empty;
                }
                break;

            case KitchenItems.Rum:
                ItemNamer[0] = ItemsStrings[0].Title;
                ItemDescr[0] = ItemsStrings[0].Text;
                GUI.Label(StringRects[0], ItemNamer[0], LetterStyles[0]);
                break;
            case KitchenItems.Vodka:
                ItemNamer[0] = ItemsStrings[1].Title;
                ItemDescr[0] = ItemsStrings[1].Text;
                GUI.Label(StringRects[1], ItemNamer[0], LetterStyles[0]);
                break;
            case KitchenItems.Tequila:
                ItemNamer[0] = ItemsStrings[2].Title;
                ItemDescr[0] = ItemsStrings[2].Text;
                GUI.Label(StringRects[2], ItemNamer[0], LetterStyles[0]);
                break;
            case KitchenItems.Beer:
                ItemNamer[0] = ItemsStrings[3].Title;
                ItemDescr[0] = ItemsStrings[3].Text;
                GUI.Label(StringRects[3], ItemNamer[0], LetterStyles[0]);
                break;
            case KitchenItems.Salt:
                ItemNamer[0] = ItemsStrings[4].Title;
                ItemDescr[0] = ItemsStrings[4].Text;
                GUI.Label(StringRects[4], ItemNamer[0], LetterStyles[0]);
                break;
            case KitchenItems.Lime:
                ItemNamer[0] = ItemsStrings[5].Title;
                ItemDescr[0] = ItemsStrings[5].Text;
                GUI.Label(StringRects[5], ItemNamer[0], LetterStyles[0]);
                break;
            // Orange Juice is written as two fixed words with the smaller style in two rects
            // instead of its ItemsStrings title.
            case KitchenItems.OrangeJuice:
                ItemNamer[0] = "Orange";
                ItemNamer[1] = "Juice";
                ItemDescr[0] = ItemsStrings[6].Text;
                GUI.Label(StringRects[6], ItemNamer[0], LetterStyles[1]);
                GUI.Label(StringRects[7], ItemNamer[1], LetterStyles[1]);
                break;
            // Cola uses StringRects[8] because Orange Juice took two rects.
            case KitchenItems.Cola:
                ItemNamer[0] = ItemsStrings[7].Title;
                ItemDescr[0] = ItemsStrings[7].Text;
                GUI.Label(StringRects[8], ItemNamer[0], LetterStyles[0]);
                break;
        }
    }


    /// <summary>
    /// Draws slot 0's ingredient with that ingredient's own rect in SlotRects1 and its icon in
    /// GuiElements; an empty slot draws nothing.
    /// </summary>
    void GuiMixSlotsFiller1()
    {
        switch (Mix[0])
        {
            case KitchenItems.None:
                break;
            case KitchenItems.Rum:
                GUI.DrawTexture(SlotRects1[0], GuiElements[4]);
                break;
            case KitchenItems.Vodka:
                GUI.DrawTexture(SlotRects1[1], GuiElements[5]);
                break;
            case KitchenItems.Tequila:
                GUI.DrawTexture(SlotRects1[2], GuiElements[6]);
                break;
            case KitchenItems.Beer:
                GUI.DrawTexture(SlotRects1[3], GuiElements[7]);
                break;
            case KitchenItems.Salt:
                GUI.DrawTexture(SlotRects1[4], GuiElements[8]);
                break;
            case KitchenItems.Lime:
                GUI.DrawTexture(SlotRects1[5], GuiElements[9]);
                break;
            case KitchenItems.OrangeJuice:
                GUI.DrawTexture(SlotRects1[6], GuiElements[10]);
                break;
            case KitchenItems.Cola:
                GUI.DrawTexture(SlotRects1[7], GuiElements[11]);
                break;
        }
    }

    /// <summary>
    /// Same mapping as slot 0, using SlotRects2 for slot 1.
    /// </summary>
    void GuiMixSlotsFiller2()
    {
        switch (Mix[1])
        {
            case KitchenItems.None:
                break;
            case KitchenItems.Rum:
                GUI.DrawTexture(SlotRects2[0], GuiElements[4]);
                break;
            case KitchenItems.Vodka:
                GUI.DrawTexture(SlotRects2[1], GuiElements[5]);
                break;
            case KitchenItems.Tequila:
                GUI.DrawTexture(SlotRects2[2], GuiElements[6]);
                break;
            case KitchenItems.Beer:
                GUI.DrawTexture(SlotRects2[3], GuiElements[7]);
                break;
            case KitchenItems.Salt:
                GUI.DrawTexture(SlotRects2[4], GuiElements[8]);
                break;
            case KitchenItems.Lime:
                GUI.DrawTexture(SlotRects2[5], GuiElements[9]);
                break;
            case KitchenItems.OrangeJuice:
                GUI.DrawTexture(SlotRects2[6], GuiElements[10]);
                break;
            case KitchenItems.Cola:
                GUI.DrawTexture(SlotRects2[7], GuiElements[11]);
                break;
        }
    }

    /// <summary>
    /// Same mapping as slot 0, using SlotRects3 for slot 2.
    /// </summary>
    void GuiMixSlotsFiller3()
    {
        switch (Mix[2])
        {
            case KitchenItems.None:
                break;
            case KitchenItems.Rum:
                GUI.DrawTexture(SlotRects3[0], GuiElements[4]);
                break;
            case KitchenItems.Vodka:
                GUI.DrawTexture(SlotRects3[1], GuiElements[5]);
                break;
            case KitchenItems.Tequila:
                GUI.DrawTexture(SlotRects3[2], GuiElements[6]);
                break;
            case KitchenItems.Beer:
                GUI.DrawTexture(SlotRects3[3], GuiElements[7]);
                break;
            case KitchenItems.Salt:
                GUI.DrawTexture(SlotRects3[4], GuiElements[8]);
                break;
            case KitchenItems.Lime:
                GUI.DrawTexture(SlotRects3[5], GuiElements[9]);
                break;
            case KitchenItems.OrangeJuice:
                GUI.DrawTexture(SlotRects3[6], GuiElements[10]);
                break;
            case KitchenItems.Cola:
                GUI.DrawTexture(SlotRects3[7], GuiElements[11]);
                break;
        }
    }

    /// <summary>
    /// Draws a frame behind each filled slot using GuiElements[1].
    /// </summary>
    void GuiMixSlotsPainter()
    {
        if (Mix.Length > 0)
        {
            if (Mix[0] != KitchenItems.None)
            {
                GUI.DrawTexture(BaseGuiRects[1], GuiElements[1]);
            }

            if (Mix[1] != KitchenItems.None)
            {
                GUI.DrawTexture(BaseGuiRects[2], GuiElements[1]);
            }

            if (Mix[2] != KitchenItems.None)
            {
                GUI.DrawTexture(BaseGuiRects[3], GuiElements[1]);
            }

            // The Mix highlight only appears when Mix is selected and slot 0 is filled.
            if(Mix[0] != KitchenItems.None && CurrSelection == KitchenItems.Mix)
            {
                GUI.DrawTexture(BaseGuiRects[4], GuiElements[3]);
            }
        }
    }

    /// <summary>
    /// Draws the selection highlight behind the selected ingredient at ButtonsRects indexed by enum
    /// value minus one; None and Mix have no highlight.
    /// </summary>
    void ButtonsDrawMethod()
    {
        #region buttons

        switch (CurrSelection)
        {
            case KitchenItems.None:
                break;
            case KitchenItems.Mix:
                break;
            case KitchenItems.Rum:
                GUI.DrawTexture(ButtonsRects[0], GuiElements[2]);
                break;
            case KitchenItems.Vodka:
                GUI.DrawTexture(ButtonsRects[1], GuiElements[2]);
                break;
            case KitchenItems.Tequila:
                GUI.DrawTexture(ButtonsRects[2], GuiElements[2]);
                break;
            case KitchenItems.Beer:
                GUI.DrawTexture(ButtonsRects[3], GuiElements[2]);
                break;
            case KitchenItems.Salt:
                GUI.DrawTexture(ButtonsRects[4], GuiElements[2]);
                break;
            case KitchenItems.Lime:
                GUI.DrawTexture(ButtonsRects[5], GuiElements[2]);
                break;
            case KitchenItems.OrangeJuice:
                GUI.DrawTexture(ButtonsRects[6], GuiElements[2]);
                break;
            case KitchenItems.Cola:
                GUI.DrawTexture(ButtonsRects[7], GuiElements[2]);
                break;
        }
        #endregion
    }

    /// <summary>
    /// Always draws all eight ingredient icons, raising the selected one by SelectUpper, then adds
    /// the confirm prompt that fits the input device.
    /// </summary>
    void ItemsDrawMethod(KitchenItems CurrSelect)
    {
        #region Base_and_Items

        switch (CurrSelect)
        {
            case KitchenItems.None:

                GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);

                // While slot 0 is empty the four mixer icons are drawn with their alpha replaced
                // by Values[11], because they cannot be added yet.
                if (Mix[0] == KitchenItems.None)
                {
                    Color TempColor = GUI.color;

                    GUI.color = new Color(TempColor.r, TempColor.g, TempColor.b, Values[11].ParamValue);
                    GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                    GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                    GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                    GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);

                    // GUI.color is global, so it is restored after the mixers to keep later draws
                    // at their normal colour.
                    GUI.color = TempColor;
                }
                else
                {
                    GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                    GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                    GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                    GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                }

                break;

            case KitchenItems.Mix:
                
                GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);

                if (Mix[0] == KitchenItems.None)
                {
                    Color TempColor = GUI.color;

                    GUI.color = new Color(TempColor.r, TempColor.g, TempColor.b, Values[11].ParamValue);
                    GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                    GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                    GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                    GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);

                    GUI.color = TempColor;
                }
                else
                {
                    GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                    GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                    GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                    GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                }

                break;

            case KitchenItems.Rum:

                // The selected icon is drawn in a copy of its rect moved up by SelectUpper,
                // leaving BaseGuiRects unchanged.
                GUI.DrawTexture(new Rect(BaseGuiRects[5].x, BaseGuiRects[5].y - SelectUpper, BaseGuiRects[5].width, BaseGuiRects[5].height), GuiElements[4]);
                GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);

                if (Mix[0] == KitchenItems.None)
                {
                    Color TempColor = GUI.color;

                    GUI.color = new Color(TempColor.r, TempColor.g, TempColor.b, Values[11].ParamValue);
                    GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                    GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                    GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                    GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);

                    GUI.color = TempColor;
                }
                else
                {
                    GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                    GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                    GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                    GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                }
                break;

            case KitchenItems.Vodka:

                GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                GUI.DrawTexture(new Rect(BaseGuiRects[6].x, BaseGuiRects[6].y - SelectUpper, BaseGuiRects[6].width, BaseGuiRects[6].height), GuiElements[5]);
                GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);

                if (Mix[0] == KitchenItems.None)
                {
                    Color TempColor = GUI.color;

                    GUI.color = new Color(TempColor.r, TempColor.g, TempColor.b, Values[11].ParamValue);
                    GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                    GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                    GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                    GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);

                    GUI.color = TempColor;
                }
                else
                {
                    GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                    GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                    GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                    GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                }

                break;

            case KitchenItems.Tequila:

                GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                GUI.DrawTexture(new Rect(BaseGuiRects[7].x, BaseGuiRects[7].y - SelectUpper, BaseGuiRects[7].width, BaseGuiRects[7].height), GuiElements[6]);
                GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);

                if (Mix[0] == KitchenItems.None)
                {
                    Color TempColor = GUI.color;

                    GUI.color = new Color(TempColor.r, TempColor.g, TempColor.b, Values[11].ParamValue);
                    GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                    GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                    GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                    GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);

                    GUI.color = TempColor;
                }
                else
                {
                    GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                    GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                    GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                    GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                }

                break;

            case KitchenItems.Beer:

                GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                GUI.DrawTexture(new Rect(BaseGuiRects[8].x, BaseGuiRects[8].y - SelectUpper, BaseGuiRects[8].width, BaseGuiRects[8].height), GuiElements[7]);

                if (Mix[0] == KitchenItems.None)
                {
                    Color TempColor = GUI.color;

                    GUI.color = new Color(TempColor.r, TempColor.g, TempColor.b, Values[11].ParamValue);
                    GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                    GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                    GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                    GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);

                    GUI.color = TempColor;
                }
                else
                {
                    GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                    GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                    GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                    GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                }

                break;

            // With a mixer selected the mixer icons are drawn at full GUI colour, with no alpha
            // branch.
            case KitchenItems.Salt:

                GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);
                GUI.DrawTexture(new Rect(BaseGuiRects[9].x, BaseGuiRects[9].y - SelectUpper, BaseGuiRects[9].width, BaseGuiRects[9].height), GuiElements[8]);
                GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);

                break;

            case KitchenItems.Lime:

                GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);
                GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                GUI.DrawTexture(new Rect(BaseGuiRects[10].x, BaseGuiRects[10].y - SelectUpper, BaseGuiRects[10].width, BaseGuiRects[10].height), GuiElements[9]);
                GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);

                break;

            case KitchenItems.OrangeJuice:

                GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);
                GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                GUI.DrawTexture(new Rect(BaseGuiRects[11].x, BaseGuiRects[11].y - SelectUpper, BaseGuiRects[11].width, BaseGuiRects[11].height), GuiElements[10]);
                GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);

                break;

            case KitchenItems.Cola:

                GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);
                GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                GUI.DrawTexture(new Rect(BaseGuiRects[12].x, BaseGuiRects[12].y - SelectUpper, BaseGuiRects[12].width, BaseGuiRects[12].height), GuiElements[11]);

                break;
        }

        #endregion

        // The prompt is hidden with nothing selected and during Mixing; Mix uses BaseGuiRects[13]
        // and any ingredient uses BaseGuiRects[14], with GuiElements[13] for controller input and
        // [14] for mouse and keyboard.
        if(CurrSelect != KitchenItems.None && CurrKitchenState != KitchenStates.Mixing)
        {
            if (CurrSelect == KitchenItems.Mix)
            {
                switch (Explorer.CurrentInput)
                {
                    case Explore_Movement.InputType.PcController:
                        GUI.DrawTexture(BaseGuiRects[13], GuiElements[13]);
                        break;
                    case Explore_Movement.InputType.MouseAndKey:
                        GUI.DrawTexture(BaseGuiRects[13], GuiElements[14]);
                        break;
                }
            }
            else
            {
                switch (Explorer.CurrentInput)
                {
                    case Explore_Movement.InputType.PcController:
                        GUI.DrawTexture(BaseGuiRects[14], GuiElements[13]);
                        break;
                    case Explore_Movement.InputType.MouseAndKey:
                        GUI.DrawTexture(BaseGuiRects[14], GuiElements[14]);
                        break;
                }
            }
        }
    }

    #endregion

    #endregion
}
