/*
 * Covers the screen with a random number of splash textures that grow into place, then has the
 * player clear them one at a time with repeated presses before handing control back to combat
 * selection. OnEnable builds the splash list and starts in Splashing, and Update dispatches on
 * CurrState. Splashing grows every splash and switches to Drawing once all reach full size.
 * Drawing wears down the last splash in the list until none remain, then returns the object to the
 * pool. OnGUI draws every splash each frame, faded by presses left, plus an animated button prompt
 * while the player is fighting.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShitOnScreenScr : MonoBehaviour 
{

    /// <summary>
    /// Assigned to GUI.depth in OnGUI, which sets this overlay's draw order among other OnGUI
    /// scripts.
    /// </summary>
    public int GuiDepther;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    public int MinSplashes;
    public int MaxSplashes;
    public float SplashSpeed;
    public Texture2D[] SplashTexs;
    public Texture2D[] ControlTexs;
    public Texture2D[] KeyTexs;
    private int CurrPressTex;
    private Color ColorHolder = Color.white;
    public Texture2D PressTex;
    /// <summary>
    /// Tuning values read by index: 0 to 9 go to every new splash, 10 and 11 time the prompt
    /// animation, 12 and 13 size the prompt, and 14 is the drain per frame outside a fight.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<ScreenShitSplashBuilder> Splashes = new List<ScreenShitSplashBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public enum Staters{Splashing,Drawing};
    public Staters CurrState;
    bool LimitedPress;

	// Use this for initialization
	void OnEnable ()
    {
       // The player lookup happens only while Explorer is unset, so later enables of a pooled
       // instance reuse the cached component.
       if (Explorer == null)
        {
            PlayerS = GameObject.FindGameObjectWithTag("Player");
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        Splashes.Clear();
        // The int overload of Random.Range excludes its upper bound, so MinSplashes 2 and
        // MaxSplashes 5 spawn 2, 3 or 4 splashes.
        int Spawns = Random.Range(MinSplashes,MaxSplashes);
        for (int i = 0; i < Spawns; i++)
        {
            // Splashes share the same ten parameters from Values and differ only in the randomly
            // picked texture.
            Splashes.Add(new ScreenShitSplashBuilder(SplashTexs[Random.Range(0,SplashTexs.Length-1)],Values[0].ParamValue,Values[1].ParamValue,Values[2].ParamValue,Values[3].ParamValue,Values[4].ParamValue,Values[5].ParamValue,Values[6].ParamValue,Values[7].ParamValue,Values[8].ParamValue,Values[9].ParamValue));
        }
        CurrState = Staters.Splashing;
	}
	
	// Update is called once per frame
	void Update () 
    {
        switch(CurrState)
        {
            case Staters.Splashing:
            SplashingM();
            break;

            case Staters.Drawing:
            DrawingM();
            break;
        }
	
	}

    void DrawingM()
    {
        // This is the only exit: fight state goes back to Selecting and the object is returned to
        // the pool.
        if (Splashes.Count <= 0)
        {
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            ObjectPool.Recycle<Transform>(transform);
        }
        else
        {
            // Only the last splash is worked on, and removing it exposes the previous one on the
            // next frame, so splashes clear in reverse order of creation.
            if (Splashes[Splashes.Count - 1].PressesLeft <= 0)
            {
                Splashes.RemoveAt(Splashes.Count -1);
            }
            else
            {
                if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                {
                    CombatSplashM();
                }
                else
                {
                    // Outside a fight the splash drains by Values[14] every frame with no input,
                    // so it depends on frame rate; 10 presses left with a drain of 0.5 clears in
                    // 20 frames.
                    Splashes[Splashes.Count-1].PressesLeft -= Values[14].ParamValue;
                }
            }
       }
    }

    void CombatSplashM()
    {
        // Values[10] holds the time the prompt texture next advances, and it is rescheduled
        // Values[11] seconds later below.
        if(Time.time > Values[10].ParamValue)
        {
            // One index serves both texture arrays and wraps to 0 once it passes the end of the
            // array for the current input type.
            CurrPressTex += 1;
            switch (Explorer.CurrentInput)
            {
               case Explore_Movement.InputType.PcController:
                   if(CurrPressTex > ControlTexs.Length-1)
                   {
                       CurrPressTex = 0;
                   }
                   PressTex = ControlTexs[CurrPressTex];
                  break;
                case Explore_Movement.InputType.MouseAndKey:
                   if(CurrPressTex > KeyTexs.Length-1)
                   {
                       CurrPressTex = 0;
                   }
                   PressTex = KeyTexs[CurrPressTex];               
                break;
            }
            Values[10].ParamValue = Time.time + Values[11].ParamValue;
        }
        // This check runs every frame, so if Fight_States is changed elsewhere, the player is put
        // back into the covered state.
        if(Explorer.Fight_States != Explore_Movement.Fighting_States.OtherFigthing)
        {
            Explorer.CurrOtherCombatState = Explore_Movement.OtherCombatStates.CoveredInShit;
            Explorer.Fight_States = Explore_Movement.Fighting_States.OtherFigthing;
        }
        // GetButtonDown and GetKeyDown fire once per press, so each press removes one from the
        // last splash and holding the button does not repeat.
        switch(Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.PcController:
            if(Input.GetButtonDown("joystick button 0"))
            {
                Splashes[Splashes.Count-1].PressesLeft -=1;
                LimitedPress = true;
            }
            if(Input.GetButtonUp("joystick button 0"))
            {
                LimitedPress = false;
            }
            break;
            case Explore_Movement.InputType.MouseAndKey:
            if(Input.GetKeyDown(KeyCode.UpArrow))
            {
                Splashes[Splashes.Count-1].PressesLeft -=1;
                LimitedPress = true;
            }
            if(Input.GetKeyUp(KeyCode.UpArrow))
            {
                LimitedPress = false;
            }
            break;
        } 
    }

    void SplashingM()
    {
        // Starts true and is cleared by any splash that has not yet reached its size.
        bool AllSplashed = true;
        if(Explorer.Fight_States != Explore_Movement.Fighting_States.OtherFigthing)
        {
            Explorer.CurrOtherCombatState = Explore_Movement.OtherCombatStates.CoveredInShit;
            Explorer.Fight_States = Explore_Movement.Fighting_States.OtherFigthing;
        }
        for (int i = 0; i < Splashes.Count; i++)
        {
            // Position stays at DrawRect while width and height move SplashSpeed of the remaining
            // gap each frame; with SplashSpeed 0.2, a width growing from 0 to 100 goes 20, 36,
            // 48.8 and so on.
            Splashes[i].CurrRect = new Rect(Splashes[i].DrawRect.x,Splashes[i].DrawRect.y,Mathf.Lerp(Splashes[i].CurrRect.width,Splashes[i].DrawRect.width,SplashSpeed),Mathf.Lerp(Splashes[i].CurrRect.height,Splashes[i].DrawRect.height,SplashSpeed));
            // A lerp like this only approaches its target, so the check allows 0.005 of slack;
            // only the width is tested.
            if (Splashes[i].CurrRect.width < Splashes[i].DrawRect.width -0.005f)
            {
                AllSplashed = false;
            }
        }
        if (AllSplashed)
        {
            // Flags the enemy the player touched as BeatableGhost once the splashes are in place.
            Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>().BeatableGhost = true;
            LimitedPress = false;
            CurrState = Staters.Drawing;
        }
        // Presses made during the splash-in already count against the last splash.
        switch(Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.PcController:
            if(Input.GetButtonDown("joystick button 0"))
            {
                Splashes[Splashes.Count-1].PressesLeft -=1;
                LimitedPress = true;
            }
            if(Input.GetButtonUp("joystick button 0"))
            {
                LimitedPress = false;
            }
            break;
            case Explore_Movement.InputType.MouseAndKey:
            if(Input.GetKeyDown(KeyCode.UpArrow))
            {
                Splashes[Splashes.Count-1].PressesLeft -=1;
                LimitedPress = true;
            }
            if(Input.GetKeyUp(KeyCode.UpArrow))
            {
                LimitedPress = false;
            }
            break;
        } 
    }

    void OnGUI()
    {
        // Alpha is reset so each pass starts fully opaque; DrawSplashM then sets its own alpha for
        // each splash.
        ColorHolder.a = 1;
        GUI.color = ColorHolder;
        GUI.depth = GuiDepther;
        // Every rect below is given in the coordinate space that this matrix maps onto the screen.
        GUI.matrix = Trackingtong.ScreenMatrixAdjuster(Matrix4x4.identity);
        if (Splashes.Count > 0)
        {
            for (int i = 0; i < Splashes.Count; i++)
            {
                DrawSplashM(Splashes[i]);
            }
            if(CurrState == Staters.Drawing && Explorer != null)
            {
                if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                {
                    GUI.color = new Color(ColorHolder.r,ColorHolder.g,ColorHolder.b,1);
                    // The prompt is centred on (512,384) in that space and sized Values[12] by
                    // Values[13].
                    GUI.DrawTexture(new Rect(512 - Values[12].ParamValue/2,384 - Values[13].ParamValue/2,Values[12].ParamValue,Values[13].ParamValue),PressTex,ScaleMode.ScaleToFit);
                }
            }
        }
    }

    void DrawSplashM(ScreenShitSplashBuilder Splash)
    {
        // Fades with presses left: MaxPressesOn 10 and PressesLeft 4 give alpha 0.4.
        GUI.color = new Color(ColorHolder.r,ColorHolder.g,ColorHolder.b,Mathf.InverseLerp(0,Splash.MaxPressesOn,Splash.PressesLeft));
        // The rect is centred on half of CurrRect's x and y; x 600 and width 200 give a left edge
        // of 200 centred at 300, so a growing splash expands from its centre.
        GUI.DrawTexture(new Rect((Splash.CurrRect.x)/2 - Splash.CurrRect.width/2,(Splash.CurrRect.y)/2 - Splash.CurrRect.height/2,Splash.CurrRect.width,Splash.CurrRect.height),Splash.SplashTex,ScaleMode.ScaleToFit);
    }
}
