/*
 * Fades a boss title and subtitle in, holds them, fades them out, then disables itself.
 * TitleColorerM raises alpha by Values[4] per frame to 1, sets Values[0] to Time.time plus a
 * Values[3] hold, waits for that time to pass, then lowers alpha by Values[5] until it reaches 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneralBossTitleGuiScr : MonoBehaviour {
public string MainLine;
public string SubTitle;
public GUIStyle MainStyle;
public GUIStyle SubStyle;
public Rect MainRect;
public Rect SubRect;
public int GuiDephter;
Color GuiColorer = Color.white;
Matrix4x4 Maxt;
public List <FloatsBuilder> Values = new List <FloatsBuilder>();

public enum NamerStates{Unfading,Waiting,Fading,Done}
public NamerStates TitleState;
PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// Use this for initialization
	private void Start () 
		{
		GuiColorer.a = 0;
		TitleState = NamerStates.Unfading;
		}
	
	// Update is called once per frame
	private void Update () 
		{
        TitleColorerM();
		}

    private void OnGUI()
    {
    switch(TitleState)
    	{
		case NamerStates.Fading:
		case NamerStates.Unfading:
		case NamerStates.Waiting:
		GUI.color = GuiColorer;
		GUI.depth = GuiDephter;
		GUI.matrix = Trackingtong.ScreenMatrixAdjuster(Maxt);
		GUI.Label(MainRect,MainLine,MainStyle);
		GUI.Label(SubRect,SubTitle,SubStyle);
		break;
		case NamerStates.Done:
		break;
    	}	
    }

	void TitleColorerM()
		{
		switch(TitleState)
			{
		case NamerStates.Unfading:
		// With a step of 0.05 the fade-in takes about 20 frames, and the hold deadline is stored
		// in Values[0].
		if(GuiColorer.a < 1.0f){GuiColorer.a += Values[4].ParamValue;}else
		{Values[2].ParamValue = Time.time; Values[1].ParamValue = Values[2].ParamValue; Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue; TitleState = NamerStates.Waiting;}
		break;
		case NamerStates.Waiting:	
		Values[2].ParamValue = Time.time;
		if(Values[2].ParamValue> Values[0].ParamValue){TitleState = NamerStates.Fading;}
		break;
		case NamerStates.Fading:
		if(GuiColorer.a > 0.0f){GuiColorer.a -= Values[5].ParamValue;}else
		{TitleState = NamerStates.Done;}
		break;
		case NamerStates.Done:
		// Done draws nothing, and disabling stops Update from calling this method again.
		enabled = false;
		break;
			}	
		}
}
