/*
 * Plays the end-of-combat word effect. A randomly chosen word is split into upper and lower
 * texture strips that slide together toward the centre, hold while optionally cycling frames, then
 * slide apart and disable the component. Update stamps Values[2] with the current time, and each
 * state compares it with the end time Values[0], which is set from the start Values[1] plus a
 * phase length: Values[3], Values[11] or Values[12]. Each frame the strips move Values[4] plus an
 * extra Values[6] scaled from Values[5]. Values[9] and Values[10] are the closed and open offsets
 * from LettersCenterRect.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class CombatEnderEffectScr : MonoBehaviour {
	//**********************************Rect placers
	//**Texy stuff
    public int GuiDepther;
    private Matrix4x4 Matrixt;
	private int SelectedWord;
	private int CurrTexture;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public Rect LettersCenterRect;
	public Rect TopHalfLettersRect;
	public Rect LowerHalfLettersRect;
	private Color GuiColor = Color.white;

	public List<Textures2DListBuilder> WordsArray = new List<Textures2DListBuilder>();

	//**************************** State switcher
	public enum Staters {
		Starting,
		SlidingIn,
		Holding,
		SlidingOut,
		Done
	}
	public Staters CurrState;

	//********************** Other classes
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	//***************** Other stuff
	private bool Doner;

	void OnEnable (){
		Doner = false;
		CurrState = Staters.Starting;
		SelectedWord = Trackingtong.RandomizerMethod(WordsArray.Count, 0, (WordsArray.Count * 1000), 0);
		CurrTexture = 0;
		// Both halves start Values[10] away from the centre and are sized by the chosen word's
		// WordSizeRect.
		TopHalfLettersRect = new Rect(LettersCenterRect.x, LettersCenterRect.y - Values[10].ParamValue, WordsArray[SelectedWord].WordSizeRect.width, WordsArray[SelectedWord].WordSizeRect.height);
		LowerHalfLettersRect = new Rect(LettersCenterRect.x, LettersCenterRect.y + Values[10].ParamValue, WordsArray[SelectedWord].WordSizeRect.width, WordsArray[SelectedWord].WordSizeRect.height);
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		Values[2].ParamValue = Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
		CurrState = Staters.SlidingIn;
	}

	void Update () {
		Values[2].ParamValue = Time.time;
		switch (CurrState){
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
	}

	//********************Gui stuff

	void OnGUI () {
		GUI.color = GuiColor;
	    GUI.depth = GuiDepther;
        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
        GUI.matrix = Matrixt;
		GUI.DrawTexture(TopHalfLettersRect, WordsArray[SelectedWord].UpperTextures[CurrTexture]);
		GUI.DrawTexture(LowerHalfLettersRect, WordsArray[SelectedWord].LowerTextures[CurrTexture]);
	}

	//********************** Stater Methods

	private void SlidingOutM (){
		if (Values[2].ParamValue <= Values[0].ParamValue){
			// Extra speed grows across the slide-out interval, from 0 to 1.2 times Values[5], and
			// keeps its last value after the interval ends.
			float Lerper = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
			Values[6].ParamValue = Values[5].ParamValue * 1.2f * Lerper;
		} 
		RectYAdderM(ref TopHalfLettersRect, -(Values[4].ParamValue + Values[6].ParamValue));
		RectYAdderM(ref LowerHalfLettersRect, (Values[4].ParamValue + Values[6].ParamValue));
		// The slide-out finishes once the top half is back at its starting offset, Values[10]
		// above the centre.
		if (TopHalfLettersRect.y <= LettersCenterRect.y - Values[10].ParamValue){
			Trackingtong.MakeMusicReduxM(false);
			CurrState = Staters.Done;
			enabled = false;
		}
	}

	private void HoldingM (){
		if (Values[2].ParamValue > Values[0].ParamValue){
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[12].ParamValue;
			CurrState = Staters.SlidingOut;
		}
	}

	private void SlidingInM (){
		if (Values[2].ParamValue <= Values[0].ParamValue){
			// The bounds are reversed, so Lerper falls from 1 to 0 and the extra speed fades out;
			// with Values[5] at 10, halfway through adds 5 per frame.
			float Lerper = Mathf.InverseLerp(Values[0].ParamValue, Values[1].ParamValue, Values[2].ParamValue);
			Values[6].ParamValue = Values[5].ParamValue * Lerper;
		}
		RectYAdderM(ref TopHalfLettersRect, Values[4].ParamValue + Values[6].ParamValue);
		RectYAdderM(ref LowerHalfLettersRect, - (Values[4].ParamValue + Values[6].ParamValue));
		// Both halves snap to exactly Values[9] from the centre, removing any overshoot from the
		// last step.
		if (TopHalfLettersRect.y >= LettersCenterRect.y - Values[9].ParamValue){
			RectYMakerM(ref TopHalfLettersRect, LettersCenterRect.y - Values[9].ParamValue);
			RectYMakerM(ref LowerHalfLettersRect, LettersCenterRect.y + Values[9].ParamValue);
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[11].ParamValue;
			CurrState = Staters.Holding;
		}
	}

	private void CheckIfAnimatedTextM () {
		// Only multi-frame words animate. The frame advances every Values[7] seconds, then returns
		// to 0 after the last frame and stops, so three frames play 0, 1, 2, 0.
		if (WordsArray[SelectedWord].UpperTextures.Length > 1 && (Doner == false) && Values[2].ParamValue > Values[8].ParamValue){
			if (CurrTexture >= WordsArray[SelectedWord].UpperTextures.Length - 1){
				CurrTexture = 0;
				Doner = true;
			} else {
				CurrTexture++;
			}
			Values[8].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
		}
	}
}
