/*
 * Draws a boss health bar with IMGUI. The bar slides up into view, fills from empty to the current
 * health, tracks health, then slides back down and disables itself when the boss's HP reaches
 * zero. Update refreshes the GUI matrix through the tracking helper and runs the step for the
 * current state. OnGUI draws according to the same state, with that matrix applied. Icons[0] is
 * the frame and Icons[1] is the fill, whose width is recomputed from a health fraction.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class AlexandriaHealthGuiScr : MonoBehaviour
{
    #region Objts
    private BossHealthPointsScript BossLife;
    public Rect BaseRect;
    public Matrix4x4 Matrixt;
    public AlexandriaHealthGuiScr.Staters CurrState;

    /// <summary>
    /// Read by index: [3] hidden y, [4] slide step per Update, [5] shown y, [6] animated fill
    /// fraction, [7] actual health fraction, [8] fill step per Update, [9] width multiplier, [10]
    /// x-offset scale.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<IconAndRectBuild> Icons = new List<IconAndRectBuild>();

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    #endregion
    #region BaseFunctions
    private void Start()
    {
        BossLife = GetComponent<BossHealthPointsScript>();
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        // Recording the starting y lets FallingM return the bar to exactly where it started.
        Values[3].ParamValue = BaseRect.y;
        CurrState = Staters.Rising;
    }
    private void Update()
    {
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        switch (CurrState)
        {
            case Staters.Rising:
                RisingM();
                break;
            case Staters.Starting:
                StartingM();
                break;
            case Staters.Active:
                ActiveM();
                break;
            case Staters.Falling:
                FallingM();
                break;
        }
    }
    private void OnGUI()
    {
        GUI.matrix = Matrixt;
        switch (CurrState)
        {
            case Staters.Rising:
                // (int)Staters.Rising is 0, so this draws the frame only.
                DrawMeM(Icons[(int)Staters.Rising]);
                break;
            case Staters.Starting:
                // The fill is drawn first so the frame is painted over it.
                DrawMeM2(Icons[1]);
                DrawMeM(Icons[0]);
                break;
            case Staters.Active:
                DrawMeM2(Icons[1]);
                DrawMeM(Icons[0]);
                break;
            case Staters.Falling:
                DrawMeM(Icons[0]);
                break;
        }
        }
    #endregion
    #region ModifierFunctions
    private void DrawMeM2(IconAndRectBuild ToDraw)
    {
        Rect DrawingRect = new Rect(BaseRect.x + ToDraw.Recter.x, BaseRect.y + ToDraw.Recter.y, BaseRect.width + ToDraw.Recter.width, BaseRect.height + ToDraw.Recter.height);
        // The fill's x moves right by Values[10]*(1-fraction). With [10]=100 and fraction 0.25, x
        // moves 75. Its y is halved and centred the same way as DrawMeM, but its x is not halved.
        GUI.DrawTexture(new Rect(DrawingRect.x + Values[10].ParamValue * (1 - ((CurrState == Staters.Active) ? Values[7].ParamValue : Values[6].ParamValue)), DrawingRect.y / 2 - DrawingRect.height / 2, DrawingRect.width, DrawingRect.height), ToDraw.Texturer);

    }
    private void DrawMeM(IconAndRectBuild ToDraw)
    {
        Rect DrawingRect = new Rect(BaseRect.x + ToDraw.Recter.x, BaseRect.y + ToDraw.Recter.y, BaseRect.width + ToDraw.Recter.width, BaseRect.height + ToDraw.Recter.height);
        // x is halved and then centred on the width. For example, x 800 and width 200 give 300.
        GUI.DrawTexture(new Rect(DrawingRect.x / 2 - DrawingRect.width / 2, DrawingRect.y / 2 - DrawingRect.height / 2, DrawingRect.width, DrawingRect.height), ToDraw.Texturer);
    }
    private void FallingM()
    {
        if (BaseRect.y >= Values[3].ParamValue)
        {
            // Disabling the component stops both Update and OnGUI, which hides the bar.
            enabled = false;
        }
        else
        {
            // The bar moves a fixed amount per Update call, not per second.
            BaseRect.y += Values[4].ParamValue;
        }
    }
    private void ActiveM()
    {
        // InverseLerp clamps to 0..1. For example, 30 of 120 HP gives 0.25.
        Values[7].ParamValue = Mathf.InverseLerp(0, BossLife.MaxHp, BossLife.CurrentHp);
        if(BossLife.CurrentHp <= 0)
        {
            CurrState = Staters.Falling;
        }

        Icons[1].Recter.width = Icons[(int)Staters.Rising].Recter.width * Values[7].ParamValue * Values[9].ParamValue;
    }
    private void StartingM()
    {
        Values[7].ParamValue = Mathf.InverseLerp(0, BossLife.MaxHp, BossLife.CurrentHp);
        // Once the animated fill reaches the real fraction, it snaps to that value so it never
        // overshoots. With [8]=0.02, filling from 0 to 1 takes 50 Updates.
        if(Values[6].ParamValue >= Values[7].ParamValue)
        {
            Values[6].ParamValue = Values[7].ParamValue;
            CurrState = Staters.Active;
        }
        else
        {
            Values[6].ParamValue += Values[8].ParamValue;
        }
        Icons[1].Recter.width = Icons[(int)Staters.Rising].Recter.width * Values[6].ParamValue * Values[9].ParamValue;
    }
    private void RisingM()
    {
        // GUI y grows downward, so subtracting moves the bar up until it reaches the shown y. The
        // fill then restarts from 0.
        if (BaseRect.y <= Values[5].ParamValue)
        {
            Values[6].ParamValue = 0;
            CurrState = Staters.Starting;
        }
        else
        {
            BaseRect.y -= Values[4].ParamValue;
        }
    }
    #endregion
    #region Enums
    public enum Staters
    {
        Rising,
        Starting,
        Active,
        Ending,
        Falling
    }
    #endregion
}
