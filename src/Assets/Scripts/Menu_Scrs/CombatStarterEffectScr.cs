/*
 * Plays a one-shot intro banner. On enable it picks a random word and splits it into an upper and
 * a lower texture strip. The strips slide in from opposite sides, hold at LettersCenterRect, then
 * slide out, while tiled bars slide in from the top and bottom in step with the letters. Update
 * advances a state machine (SlidingIn, Holding, SlidingOut) and OnGUI draws the current frame. All
 * timing and geometry sit in Values by index: 0 and 1 are the current phase's end and start times,
 * 2 is the current time, and the others hold speeds, offsets and durations. The component disables
 * itself after the slide-out, so re-enabling replays it.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class CombatStarterEffectScr : MonoBehaviour {
    public int GuiDepther;
    public enum Staters {
        Starting,
        SlidingIn,
        Holding,
        SlidingOut,
        Done
    }
    private Matrix4x4 Matrixt;

    // GUI Stuff
    private Color GuiColor = Color.white;

    public Rect LettersCenterRect;
    public Rect TopHalfLettersRect;
    public Rect LowerHalfLettersRect;

    public Texture2D LetterBox1;
    public Texture2D LetterBox2;

    public Rect UpperLetterBoxRect;
    public Rect LowerLetterBoxRect;

    private int SelectedWord;
    private int CurrTexture;

    public Staters CurrState;

    public List<Textures2DListBuilder> WordsArray = new List<Textures2DListBuilder>();

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private bool Doner;

    private void OnEnable() {
        Doner = false;
        CurrState = Staters.Starting;
        // Index into WordsArray; OnGUI and the state methods read with it every frame, so the
        // helper's result must lie in 0..Count-1.
        SelectedWord = Trackingtong.RandomizerMethod(WordsArray.Count, 0, WordsArray.Count * 1000, 0);
        CurrTexture = 0;

        // The halves start Values[9] apart horizontally and Values[10] vertically on opposite
        // sides of the centre, upper to the left and above, lower to the right and below, so their
        // slides mirror each other.
        TopHalfLettersRect = new Rect(LettersCenterRect.x - Values[9].ParamValue, LettersCenterRect.y - Values[10].ParamValue, WordsArray[SelectedWord].WordSizeRect.width, WordsArray[SelectedWord].WordSizeRect.height);
        LowerHalfLettersRect = new Rect(LettersCenterRect.x + Values[9].ParamValue, LettersCenterRect.y + Values[10].ParamValue, WordsArray[SelectedWord].WordSizeRect.width, WordsArray[SelectedWord].WordSizeRect.height);

        // Bars start Values[15] outside y 0 and y 768; MakeLetterBoxersM later lerps them to
        // Values[14] inside those lines.
        UpperLetterBoxRect = new Rect(0, 0 - Values[15].ParamValue, UpperLetterBoxRect.width, UpperLetterBoxRect.height);
        LowerLetterBoxRect = new Rect(0, 768 + Values[15].ParamValue, LowerLetterBoxRect.width, -UpperLetterBoxRect.height);

        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);

        // The phase starts now and ends Values[3] seconds later; SlidingInM reads these as its
        // easing window.
        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
        CurrState = Staters.SlidingIn;

    }

    private void Update() {

        // Sampled once, before the state step, so every method compares against the same time this
        // frame.
        Values[2].ParamValue = Time.time;
        switch (CurrState) {
            case Staters.SlidingIn:
                SlidingInM();
                break;
            case Staters.Holding:
                CheckIfAnimatedTextM();
                HoldingM();
                break;
            case Staters.SlidingOut:
                SlidingOutM();
                break;
        }

        // Runs after the state step so the bars follow this frame's letter position.
        LetterBoxingM();
    }

    private void OnGUI() {
        GUI.color = GuiColor;
        GUI.depth = GuiDepther;
        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
        GUI.matrix = Matrixt;
        GUI.DrawTexture(TopHalfLettersRect, WordsArray[SelectedWord].UpperTextures[CurrTexture]);
        GUI.DrawTexture(LowerHalfLettersRect, WordsArray[SelectedWord].LowerTextures[CurrTexture]);

        LetterBoxersDrawM();
    }

    private void LetterBoxersDrawM() {
        // Draws round(Values[16]) copies of each bar side by side, each shifted by one bar width.
        for (int B = Mathf.RoundToInt(Values[16].ParamValue), I = 0; I < B; I++) {
            GUI.DrawTexture(new Rect(UpperLetterBoxRect.x + (UpperLetterBoxRect.width * I), UpperLetterBoxRect.y, UpperLetterBoxRect.width, UpperLetterBoxRect.height), LetterBox1);
            GUI.DrawTexture(new Rect(LowerLetterBoxRect.x + (LowerLetterBoxRect.width * I), LowerLetterBoxRect.y, LowerLetterBoxRect.width, LowerLetterBoxRect.height), LetterBox2);
        }
    }

    private void LetterBoxingM() {
        switch (CurrState) {
            case Staters.SlidingIn:
                MakeLetterBoxersM(LettersCenterRect.x - Values[9].ParamValue, LettersCenterRect.x);
                break;
            case Staters.Holding:
                break;
            case Staters.SlidingOut:
                MakeLetterBoxersM(LettersCenterRect.x + Values[9].ParamValue, LettersCenterRect.x);
                break;
        }
    }

    private void MakeLetterBoxersM(float From, float To) {
        // R is the letters' progress between From and To. Example: centre x 400 and Values[9] 200,
        // sliding in with the top half at x 300, give From 200, To 400 and R 0.5, so the upper bar
        // sits halfway between -Values[15] and Values[14]. Sliding out passes the exit point as
        // From, so R falls from 1 to 0 and the bars retract.
        float R = Mathf.InverseLerp(From, To, TopHalfLettersRect.x);
        UpperLetterBoxRect = new Rect(UpperLetterBoxRect.x, Mathf.Lerp(0 - Values[15].ParamValue, 0 + Values[14].ParamValue, R), UpperLetterBoxRect.width, UpperLetterBoxRect.height);
        LowerLetterBoxRect = new Rect(LowerLetterBoxRect.x, Mathf.Lerp(768 + Values[15].ParamValue, 768 - Values[14].ParamValue, R), LowerLetterBoxRect.width, LowerLetterBoxRect.height);
    }

    private void SlidingOutM() {
        if (Values[2].ParamValue <= Values[0].ParamValue) {
            // P runs from 0 to 1 across the slide-out window, so the extra speed grows to 1.2
            // times Values[5]. After the window ends, Values[6] keeps its last value.
            float P = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
            Values[6].ParamValue = Values[5].ParamValue * 1.2f * P;
        }

        // Steps are per frame and not scaled by deltaTime, so slide speed follows the frame rate.
        RectXAdderM(ref TopHalfLettersRect, Values[4].ParamValue + Values[6].ParamValue);
        RectXAdderM(ref LowerHalfLettersRect, -(Values[4].ParamValue + Values[6].ParamValue));

        // The exit point mirrors the entry offset on the far side. Disabling stops Update and
        // OnGUI, which removes the banner.
        if (TopHalfLettersRect.x >= LettersCenterRect.x + Values[9].ParamValue) {
            CurrState = Staters.Done;
            enabled = false;
        }
    }

    private void HoldingM() {
        if (Values[2].ParamValue > Values[0].ParamValue) {
            Values[1].ParamValue = Values[2].ParamValue;
            // The slide-out window lasts Values[12] seconds from the moment the hold ends.
            Values[0].ParamValue = Values[1].ParamValue + Values[12].ParamValue;
            CurrState = Staters.SlidingOut;
        }
    }

    private void SlidingInM() {
        if (Values[2].ParamValue <= Values[0].ParamValue) {
            // The arguments are end then start, so F falls from 1 at the window's start to 0 at
            // its end and the extra speed eases down to zero. Example: a window of 10 to 11 at
            // time 10.25 gives F 0.75.
            float F = Mathf.InverseLerp(Values[0].ParamValue, Values[1].ParamValue, Values[2].ParamValue);
            Values[6].ParamValue = Values[5].ParamValue * F;
        }

        RectXAdderM(ref TopHalfLettersRect, Values[4].ParamValue + Values[6].ParamValue);
        RectXAdderM(ref LowerHalfLettersRect, -(Values[4].ParamValue + Values[6].ParamValue));

        // Snapping to the centre removes any overshoot from the last step before the hold begins.
        if (TopHalfLettersRect.x >= LettersCenterRect.x) {
            RectXMakerM(ref TopHalfLettersRect, LettersCenterRect.x);
            RectXMakerM(ref LowerHalfLettersRect, LettersCenterRect.x);

            Values[1].ParamValue = Values[2].ParamValue;
            // The hold lasts Values[11] seconds.
            Values[0].ParamValue = Values[1].ParamValue + Values[11].ParamValue;
            CurrState = Staters.Holding;
        }
    }

    private void CheckIfAnimatedTextM() {
        // Only multi-frame words animate; Values[8] is the time of the next frame change and
        // Values[7] the interval. LowerTextures is read with the same index, so it needs at least
        // as many entries as UpperTextures.
        if ((WordsArray[SelectedWord].UpperTextures.Length > 1) && (!Doner) && (Values[2].ParamValue > Values[8].ParamValue)) {
            if (CurrTexture >= WordsArray[SelectedWord].UpperTextures.Length - 1) {
                CurrTexture = 0;
                // After the last frame it returns to frame 0 and stops, so the animation plays
                // once per enable.
                Doner = true;
            } else {
                CurrTexture++;
            }
            Values[8].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
        }
    }
}
