/*
 * Animates a four-frame input prompt icon and picks keyboard or controller frames to match the
 * input device the player is using. Awake builds two frame-name arrays from the two base sprite
 * names and shows the first keyboard frame. OnEnable restarts the frame cycle. Each Update first
 * makes sure the player's movement component has been found. After that, only the Old state
 * animates: it advances the frame index every PerSpriteTime seconds and swaps the sprite when its
 * name differs from the wanted frame.
 */
using UnityEngine;
 
public class ActionIconChangerOnInput : MonoBehaviour
{
    private Explore_Movement PlayerInput;
    private tk2dSprite DisplaySprite;
    public string ControllerSprite;
    public string KeyboardSprite;
    private string[] AnimatedControlSprites;
    private string[] AnimatedKeyboardSprites;
    private int CurrPrit;
    private float PerSpriteTime = 0.2f;
    private float MaxTimeHolder;
    public ActionIconChangerOnInput.Staters CurrState;
    private float Tir;
    #region MonoBehaviour Functions
    private void Awake()
    {
        DisplaySprite = GetComponent<tk2dSprite>();
        
        AnimatedControlSprites = new string[4];
        AnimatedKeyboardSprites = new string[4];

        for (int i = 0; i < AnimatedControlSprites.Length; i++)
        {
            // With a base name "Btn" the frames are "Btn 1" to "Btn 4". Both arrays share one
            // index, so CurrPrit picks the same frame in either set.
            AnimatedControlSprites[i] = ControllerSprite + " " + (i+1);
            AnimatedKeyboardSprites[i] = KeyboardSprite + " " + (i + 1);
        }

        DisplaySprite.SetSprite(AnimatedKeyboardSprites[0]);
    }
    private void OnEnable()
    {
        CurrPrit = 0;
        // This is the deadline for the first frame change, counted from the moment the component
        // is enabled.
        MaxTimeHolder = Time.time + PerSpriteTime;
    }
    private void Update()
    {
        UberM();
    }
    #endregion
    #region ModifierFunctions
    private void UberM()
    {
        // The lookup is retried on every Update until it succeeds. Nothing animates on a frame
        // where the lookup runs.
        if(PlayerInput == null)
        {
            PlayerInput = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
        }
        else
        {
            switch(CurrState)
            {
                case Staters.Old:
                    OldIconM();
                    break;
                case Staters.Inactive:
                    break;
                case Staters.Active:
                    break;
            }
        }
    }
    private void InactiveIconM()
    {

    }
    private void OldIconM()
    {
        Tir = Time.time;
        // On a frame where the deadline has passed, only the index moves on. The matching sprite
        // is applied on the next frame, so the visible swap trails the index change by one frame.
        if (Tir > MaxTimeHolder)
        {
            // The index wraps 0,1,2,3,0. The controller array's length also bounds the keyboard
            // array, and this holds because both are created with four entries.
            if (CurrPrit >= AnimatedControlSprites.Length-1)
            {
                CurrPrit = 0;
            }
            else
            {
                CurrPrit = CurrPrit + 1;
            }
            // The next deadline is measured from the current time, so lateness adds up instead of
            // keeping a fixed rhythm.
            MaxTimeHolder = Tir + PerSpriteTime;
        }
        else
        {
            switch (PlayerInput.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    // Comparing names avoids calling SetSprite on every frame. Input types other
                    // than these two leave the sprite unchanged.
                    if (DisplaySprite.CurrentSprite.name != AnimatedKeyboardSprites[CurrPrit])
                    {
                        DisplaySprite.SetSprite(AnimatedKeyboardSprites[CurrPrit]);
                    }
                    break;
                case Explore_Movement.InputType.PcController:
                    if (DisplaySprite.CurrentSprite.name != AnimatedControlSprites[CurrPrit])
                    {
                        DisplaySprite.SetSprite(AnimatedControlSprites[CurrPrit]);
                    }
                    break;
            }
        }
    }
    #endregion
    #region Enums
    public enum Staters
    {
        Old,
        Inactive,
        Active
    }
    #endregion
}
