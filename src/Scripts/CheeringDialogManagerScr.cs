using UnityEngine;

public class CheeringDialogManagerScr : MonoBehaviour 
{
	//Variables
	public Object NextScene;
	[SerializeField, HideInInspector] private string NextSceneName;
	public Character_Follow CameraMan;
	
	//System Variables
	public GameObject DialogObjt;
	DialogScript Dialogger;
	
	//GUI
	public int GuiDepth;
	public Color GuiColor;
	public Texture2D Filter;
	
	//States
	public Staters CurrState;
	public enum Staters{FadingOut,PreDialogWait,Dialogging,PostDialogWait,FadingIn}
	
	//Lists
	public System.Collections.Generic.List<PrefsBuilderScript> Preffers = 
		new System.Collections.Generic.List<PrefsBuilderScript>();
	
	public System.Collections.Generic.List<DialogSwitcherAdditBuilder> DialogMovers = 
		new System.Collections.Generic.List<DialogSwitcherAdditBuilder>();
	
	public System.Collections.Generic.List<FloatsBuilder> Values = 
		new System.Collections.Generic.List<FloatsBuilder>();
	
#if UNITY_EDITOR
	void OnValidate()
	{
		if(NextScene != null) NextSceneName = NextScene.name;
	}
#endif

	void Awake()
	{
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		
		GuiColor.a = 1;
		CurrState = Staters.FadingOut;
	}

	// Update is called once per frame
	void Update () 
	{
		UberM();
	}
	
	void OnGUI()
	{
		GUI.depth = GuiDepth;
		GUI.color = GuiColor;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Filter);
	}
	
	//The Core of the script 
	void UberM()
	{
		switch(CurrState)
		{
			case Staters.FadingOut:
				FadingOutM();
			break;
			
			case Staters.PreDialogWait:
				PreWaitingM();
			break;
			
			case Staters.Dialogging:
				DialoggingM();
			break;
			
			case Staters.PostDialogWait:
				PostWaitingM();
			break;
			
			case Staters.FadingIn:
				FadingInM();
			break;
		}
	}
	
	void FadingInM()
	{
		if(GuiColor.a >= 1)
		{
			if(Preffers.Count > 0)
			{
				for(int i = 0; i < Preffers.Count; i++)
				{
					PlayerPrefs.SetInt(Preffers[i].PrefName,Preffers[i].PrefValue);
				}
			}
				
			Application.LoadLevel(NextScene != null ? NextScene.name : NextSceneName);
		}
		else
		{
			GuiColor.a += Values[4].ParamValue*Time.deltaTime;
		}
	}
	
	void PostWaitingM()
	{
		Values[2].ParamValue = Time.time;
		
		if(Values[0].ParamValue < Values[2].ParamValue)
		{
			GuiColor = Color.white;
			GuiColor.a = 0;
			
			CurrState = Staters.FadingIn;
		}
	}

	void DialoggingM()
	{
		if(Dialogger.enabled == false)
		{
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
			CurrState = Staters.PostDialogWait;
		}
		else if(DialogMovers.Count > 0)
		{
			for(int i = 0; i < DialogMovers.Count; i++)
			{
				if(Dialogger.CurrentDialog >= DialogMovers[i].DialogNumber)
					if(DialogMovers[i].Spent == false)
					{
						//Switch
						CameraMan.OtherToFollow = DialogMovers[i].SwitchToObjt;
						if(CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
							CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
						
						//Set to Spent
						DialogMovers[i].Spent = true;
					}
			}
		}
	}
	
	void PreWaitingM()
	{
		Values[2].ParamValue = Time.time;
		
		if(Values[0].ParamValue < Values[2].ParamValue)
		{
			Dialogger.enabled = true;
			CurrState = Staters.Dialogging;
		}
	}
	
	void FadingOutM()
	{
		if(GuiColor.a <= 0)
		{
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
			CurrState = Staters.PreDialogWait;
		}
		else
		{
			GuiColor.a -= Values[4].ParamValue*Time.deltaTime;
		}
	}
}
