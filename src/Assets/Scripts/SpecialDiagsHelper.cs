/*
 * Adjusts the DialogScript on the same object while it is enabled. Each frame, for every action
 * listed in Helpers, it finds the HelperList entries whose TargetName equals the name of the
 * current dialog line. It copies that entry's letter sounds or icon rectangle onto the dialog or
 * its DialogIconScript. Awake resolves both components and rewrites placeholder names before any
 * Update runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SpecialDiagsHelper : MonoBehaviour
{
	//--Armables--
	public enum HelpingActions{ChangesSounds, ChangesRects};
	public HelpingActions[] Helpers;
	public List<DiagsHelpBuilder> HelperList = new List<DiagsHelpBuilder>();

	private DialogScript Dialogger;
	private DialogIconScript DiaggIcon;
	private Rect DiagBaseRect;
	private bool SettedBaseRect;

	//-Created Functions

	void Awake ()
	{
		Dialogger = GetComponent("DialogScript") as DialogScript;
		DiaggIcon = GetComponent("DialogIconScript") as DialogIconScript;

		if(HelperList.Count > 0)
		{
			for(int i = 0; i < HelperList.Count; i ++)
			{
				bool Namerr = false;

				// Any of the four casings of Yo is replaced by the PlayerPrefs string stored under
				// FileName plus the CurrentFilePref integer, for example FileName2 when that
				// integer is 2.
				if(HelperList[i].TargetName == "Yo" || HelperList[i].TargetName == "YO" || HelperList[i].TargetName == "yo" || HelperList[i].TargetName == "yO")
				{
					Namerr = true;
				}

				if(Namerr)
				{
					HelperList[i].TargetName = PlayerPrefs.GetString("FileName" + PlayerPrefs.GetInt("CurrentFilePref"));
				}
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		UberM();
	}

	void UberM()
	{
		if(Dialogger.enabled && Helpers.Length > 0)
		{
			// Helpers is walked in order, and a value listed twice runs its changer twice.
			foreach(HelpingActions Helper in Helpers)
			{
				switch(Helper)
				{
				case HelpingActions.ChangesSounds :
					SoundsChangerM();
					break;
				case HelpingActions.ChangesRects :
					IconChangerM();
					break;
				}
			}
		}
	}

	void SoundsChangerM ()
	{
		if(Dialogger.enabled)
		{
			for(int i = 0; i < HelperList.Count; i ++)
			{
				// The sounds are only assigned when they differ; if several entries share a name,
				// the last matching one in HelperList wins.
				if(Dialogger.CurrentDialog < Dialogger.Dialogs.Count && Dialogger.Dialogs[Dialogger.CurrentDialog].Name == HelperList[i].TargetName && Dialogger.LetterSounds != HelperList[i].LetterSounds)
				{
					Dialogger.LetterSounds = HelperList[i].LetterSounds;
				}
			}
		}
	}

	void IconChangerM ()
	{
		if(Dialogger.enabled)
		{
			for(int i = 0; i < HelperList.Count; i ++)
			{
				// IconPosX serves as the change check, so the rectangle is copied only when x
				// differs; if only y, width or height differ, nothing is rewritten.
				if(Dialogger.Dialogs[Dialogger.CurrentDialog].Name == HelperList[i].TargetName && DiaggIcon.IconPosX != HelperList[i].HelpIconRect.x)
				{
					DiaggIcon.IconPosY = HelperList[i].HelpIconRect.y;
					DiaggIcon.IconSizeX = HelperList[i].HelpIconRect.width;
					DiaggIcon.IconSizeY = HelperList[i].HelpIconRect.height;
					DiaggIcon.IconPosX = HelperList[i].HelpIconRect.x;
				}
			}
		}
	}
}
