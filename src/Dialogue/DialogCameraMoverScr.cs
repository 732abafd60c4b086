/*
 * Moves the main camera between speakers while a DialogScript runs. A two-state machine is polled
 * every frame. While inactive, it waits for Dialogger to become enabled and then grabs the
 * camera's Character_Follow. While active, it retargets the camera by the current speaker's name
 * or by the current dialog index. When Dialogger is disabled again, it hands the camera back to
 * the player and then either deactivates its own GameObject or resets for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogCameraMoverScr : MonoBehaviour 
{
	public DialogScript Dialogger;
	private Character_Follow CameraMan;
	
	public enum SwitcherTyper{NameBased, NumberBased};
	public SwitcherTyper SwitchType;
	
	public enum Typers{SingleUse, MultiUse};
	public Typers UseType;
	
	public enum Staters{Inactive, Active};
	public Staters CurrState;
	
	public List<DialogCameraNamesBldr>Characters = new List<DialogCameraNamesBldr>();
	public List<DialogCameraNumberBldr>Numberers = new List<DialogCameraNumberBldr>();
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		UberM();
	}
	
	private void UberM()
	{
		switch(CurrState)
		{
		case Staters.Inactive:
		{
			InactiveM();
			break;
		}
		case Staters.Active:
		{
			ActiveM();
			break;
		}
		}
	}
	
	private void ActiveM()
	{
		if(Dialogger.enabled == false)
		{
			// The camera goes back to following the player whichever use type is set.
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			switch(UseType)
			{
			case Typers.SingleUse:
			{
				gameObject.SetActive(false);
				break;
			}
			case Typers.MultiUse:
			{
				// Clearing Switched lets every number trigger fire again in the next conversation.
				foreach(DialogCameraNumberBldr n in Numberers) n.Switched = false;
				CurrState = Staters.Inactive;
				break;
			}
			}
		}
		else
		{
			switch(SwitchType)
			{
			case SwitcherTyper.NameBased:
			{
				NameBasedSwitcherM();
				break;
			}
			case SwitcherTyper.NumberBased:
			{
				NumberBasedSwitcherM();
				break;
			}
			}
		}
	}
	
	private void NumberBasedSwitcherM()
	{
		if(Numberers.Count > 0)
		{
			for(int i = 0; i < Numberers.Count; i ++)
			{
				// CurrentDialog stays at or past Number for the rest of the conversation, so
				// Switched is what limits each entry to a single firing. If several entries
				// qualify in one frame, the last one in the list sets the target.
				if(Dialogger.CurrentDialog >= Numberers[i].Number &&
					Numberers[i].MovesTo == true &&
					Numberers[i].Switched == false)
				{
					// A null SwitchObjt means the camera follows the object tagged Player.
					if(Numberers[i].SwitchObjt != null)
					{
						CameraMan.OtherToFollow = Numberers[i].SwitchObjt;
					}
					else
					{
						CameraMan.OtherToFollow = GameObject.FindWithTag("Player");
					}
					
					if(CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
					{
						CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
					}
					Numberers[i].Switched = true;
				}
			}
		}
	}
	
	private void NameBasedSwitcherM()
	{
		if(Characters.Count > 0)
		{
			for(int i = 0; i < Characters.Count; i ++)
			{
				// The bounds check keeps the lookup inside Dialogs once CurrentDialog reaches
				// Dialogs.Count. Name matches are rechecked every frame with no once-only flag, so
				// the camera keeps tracking whichever entry matches the current speaker; when
				// several entries match, the last one wins.
				if(Dialogger.CurrentDialog < Dialogger.Dialogs.Count && Dialogger.Dialogs[Dialogger.CurrentDialog].Name == Characters[i].Name &&
					Characters[i].MovesTo == true)
				{
					if(Characters[i].SwitchObjt != null)
					{
						CameraMan.OtherToFollow = Characters[i].SwitchObjt;
					}
					else
					{
						CameraMan.OtherToFollow = GameObject.FindWithTag("Player");
					}
					
					if(CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
					{
						CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
					}
				}
			}
		}
	}
	
	private void InactiveM()
	{
		if(Dialogger.enabled == true)
		{
			// CameraMan is looked up once and cached here, before the state becomes Active, and
			// ActiveM depends on it being set.
			if(CameraMan == null)
			{
				CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			}
			CurrState = Staters.Active;
		}
	}
}

[System.Serializable]
public class DialogCameraNamesBldr
{
	public string Name;
	public bool MovesTo;
	public GameObject SwitchObjt;
}

[System.Serializable]
public class DialogCameraNumberBldr
{
	public int Number;
	public bool MovesTo;
	public bool Switched;
	public GameObject SwitchObjt;
}
