/*
 * Animates a character that switches between two personalities and slides it sideways to match.
 * Each frame, OverStatersSetterM picks TalkingIdle when a linked DialogScript is enabled.
 * NonTalkingAnimsM or TalkingAnimsM then choose CurrAnim as an index into Anims, MakePlayM plays
 * that clip unless it is already running, and PoosingM eases x toward RightPos for even indices
 * and LeftPos for odd ones. Values must hold at least seven entries: indices 3 to 6 give the side
 * offset, lerp factor, dead zone and collider scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class TheTimsAnimsScr : MonoBehaviour
{
	public enum OverStaters{NonTalkingIdle = 0, TalkingIdle = 2}
	public enum Personalities{TimOver, TimboldtOver, TimothyOver, Switching, ConstantSwitching}
	
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Minator;
	private DialogScript Dialogger; public DialogScript Dialogger2;
	public string[] TimNames, TimboldtNames;
	/// <summary>
	/// Index into Anims; its parity also picks the side PoosingM moves toward.
	/// </summary>
	private int CurrAnim;

	/// <summary>
	/// Both positions are set on enable from the current position, offset by Values[3] along
	/// transform.right; ResetPooosersM recomputes them after the object has moved.
	/// </summary>
	private Vector3 LeftPos, RightPos;
	private bool TheTimTookOver;
	private float TargetPooser, Pooser;
	public OverStaters CurrOverState; public Personalities TakingOver;

	/// <summary>
	/// Only Dialogger is looked up on this object; Dialogger2 must be assigned in the inspector.
	/// </summary>
	void OnEnable()
	{
		TheTimTookOver = false;
		if(GetComponent<DialogScript>())
		{Dialogger = GetComponent<DialogScript>();}
		Spritter = GetComponent<tk2dSprite>();
		Minator = GetComponent<tk2dSpriteAnimator>();
		Vector3 MainPos = transform.position;
		LeftPos = MainPos + -transform.right * Values[3].ParamValue;
		RightPos = MainPos + transform.right * Values[3].ParamValue;
	}
	
	void Update()
	{UberM();}
	
	void UberM()
	{
		OverStatersSetterM();
		switch(CurrOverState)
		{
		case OverStaters.NonTalkingIdle:
			NonTalkingAnimsM();
			break;
			
		case OverStaters.TalkingIdle:
			TalkingAnimsM();
			break;
		}
		MakePlayM(Anims[CurrAnim].Text);
		PoosingM();
	}
	
	public void ResetPooosersM()
	{
		Vector3 MainPos = transform.position;
		LeftPos = MainPos + -transform.right * Values[3].ParamValue;
		RightPos = MainPos + transform.right * Values[3].ParamValue;
	}
	
	
	/// <summary>
	/// Only TimOver and TimboldtOver set CurrAnim; the other personalities keep the previous index.
	/// </summary>
	void NonTalkingAnimsM()
	{
		switch(TakingOver)
		{
		case Personalities.TimOver: CurrAnim = 0;
			break;
			
		case Personalities.TimboldtOver: CurrAnim = 1;
			break;
			
		case Personalities.TimothyOver:
			break;
			
		case Personalities.Switching:
			break;
			
		case Personalities.ConstantSwitching:
			break;
		}
	}
	
	/// <summary>
	/// Tim names are checked first, so a name in both lists gives 0; a name in neither leaves
	/// CurrAnim unchanged.
	/// </summary>
	void TalkingAnimsM()
	{
		bool Is = false;
		if(CheckDialoggerNamesM(Dialogger, TimNames) 
		   || CheckDialoggerNamesM(Dialogger2, TimNames))
		{Is = true;}
		if(Is)
		{CurrAnim = 0;}
		else
		{
			bool Is2 = false;
			if(CheckDialoggerNamesM(Dialogger, TimboldtNames) 
			   || CheckDialoggerNamesM(Dialogger2, TimboldtNames))
			{Is2 = true;}
			if(Is2)
			{CurrAnim = 1;}
		}
	}
			
	/// <summary>
	/// True when the dialog is non-null and enabled, CurrentDialog is inside Dialogs, and the
	/// current entry's Name equals any entry of Names.
	/// </summary>
	bool CheckDialoggerNamesM(DialogScript Diagger, string[] Names)
	{
		bool TheName = false;
		if(Diagger != null && Diagger.enabled == true)
		{
			for(int i = 0; i < Names.Length; i++)
			{
				if(Diagger.CurrentDialog < Diagger.Dialogs.Count
				   && Diagger.Dialogs[Diagger.CurrentDialog].Name == Names[i])
				{
					TheName = true;
					break;
				}
				
			}
		}
		return TheName;
	}
	
	/// <summary>
	/// With x at 0, RightPos.x at 1, Values[4] at 0.1 and Values[5] at 0.05, the object moves to
	/// 0.1 this frame and stops once it lies within 0.95 to 1.05. The collider centre uses the x
	/// from before this frame's move.
	/// </summary>
	void PoosingM()
	{
		Pooser = transform.position.x;
		if(CurrAnim % 2 == 0)
		{TargetPooser = RightPos.x;}
		else
		{TargetPooser = LeftPos.x;}
		
		if(Pooser >= TargetPooser - Values[5].ParamValue 
		   && Pooser <= TargetPooser + Values[5].ParamValue)
		{}
		else
		{
			transform.position = Vector3.Lerp(new Vector3(Pooser, 
		                                             transform.position.y, 
		                                             transform.position.z), 
		                             new Vector3(TargetPooser,
		                                         transform.position.y, 
		                                         transform.position.z), Values[4].ParamValue);
			float Middle = Mathf.Lerp(LeftPos.x, RightPos.x, 0.5f);
			if(GetComponent<BoxCollider>())
			{GetComponent<BoxCollider>().center = new Vector3((Middle - Pooser) * Values[6]
			                                                  .ParamValue * 0.5f, 0, 0);}
		}
	}	
	
	void MakePlayM(string MakePlay)
	{
		if(!Minator.IsPlaying(MakePlay))
		{Minator.Play(MakePlay);}
	}
	
	/// <summary>
	/// Once either reference is non-null, this never switches back to NonTalkingIdle. With both
	/// null, the first switch sets TheTimTookOver about half the time (10001 of 20000 draws).
	/// </summary>
	void OverStatersSetterM()
	{
		if(Dialogger != null || Dialogger2 != null)
		{
			if(Dialogger != null && Dialogger.enabled == true && CurrOverState != 
			   OverStaters.TalkingIdle)
			{CurrOverState = OverStaters.TalkingIdle;}
			
			if(Dialogger2 != null && Dialogger2.enabled == true && CurrOverState
			   != OverStaters.TalkingIdle)
			{CurrOverState = OverStaters.TalkingIdle;}
		}
		else
		{
			if(CurrOverState != OverStaters.NonTalkingIdle)
			{
				if(Random.Range(0, 20000) <= 10000)
				{TheTimTookOver = true;}
				CurrOverState = OverStaters.NonTalkingIdle;
			}
		}
	}
}
