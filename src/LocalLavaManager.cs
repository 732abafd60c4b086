/*
 * Moves a lava object between the preset heights in SalsaLevels in response to switch presses. A
 * press method records the press, marks its switch as pressed and starts a countdown by setting
 * Counting and the deadline MaxTimeHolder. UberM runs every frame and does nothing until the
 * player is found. In the Idle state it ends a countdown whose deadline has passed, either with
 * EndCount1, which steps the level by Moddert, or with EndCount2, which jumps to level Moddert.
 * Ending a countdown sets CurrSalsaLevel and TargetLevel, refreshes both switches and switches to
 * Ascending or Descending, which translate the lava each frame until it passes TargetLevel and the
 * platforms float again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LocalLavaManager : MonoBehaviour
{
	//Enumerations
	public enum SalsaStates {Idle, Descending,Ascending};
	public enum PressModes {PressMode1, PressMode2};
	
	//Variables
	public bool Counting;
	
	/// <summary>
	/// Time.time at which the pending countdown ends, set by each press method to the press time
	/// plus Vals[0].ParamValue.
	/// </summary>
	float MaxTimeHolder;
	public GameObject LavaObject;
	/// <summary>
	/// Index into SalsaLevels; SwitchesSettingM treats 0 or less as the bottom and Count-1 or more
	/// as the top.
	/// </summary>
	public int CurrSalsaLevel;
	/// <summary>
	/// World y the lava moves toward, read from SalsaLevels[CurrSalsaLevel] when a countdown ends.
	/// </summary>
	float TargetLevel;
	public GameObject[] Platforms;
	public SalsaStates CurrSalsaState;
	
	//First type of pressionables
	float PlayerPressY;
	/// <summary>
	/// Start expects at least two BoxColliders on this object, taking the first as the big one and
	/// the second as the small one, plus a tk2dSprite.
	/// </summary>
	public GameObject DownerSwitch;
	tk2dSprite DownerSwitchSpritter;
	BoxCollider DownerSwitchBigColl;
	BoxCollider DownerSwitchSmallColl;
	public GameObject UpperSwitch;
	tk2dSprite UpperSwitchSpritter;
	BoxCollider UpperSwitchBigColl;
	BoxCollider UpperSwitchSmallColl;
	
	GameObject PlayerS;
	Explore_Movement Explorer;
	
	public PressModes PressMode;
	
	//Stuff for preventing camera shake when close to other lava manager
	public bool CheckDister;
	public float DisterX;
	public float DisterY;
	
	/// <summary>
	/// In PressMode1 this is a step added to CurrSalsaLevel (-1 or +1); in PressMode2 it is the
	/// absolute level index to jump to.
	/// </summary>
	int Moddert;
	bool Downt;
	/// <summary>
	/// When true, the player is held in the Interacting state after the press and may be moved back
	/// to PlayerPressY when the countdown ends.
	/// </summary>
	bool Transportert;
	
	//Arrayists
	public List<FloatsBuilder> SalsaLevels = new List<FloatsBuilder>();
	/// <summary>
	/// Vals[0].ParamValue is the countdown length in seconds and Vals[1].ParamValue the lava speed
	/// in units per second.
	/// </summary>
	public List<FloatsBuilder> Vals = new List<FloatsBuilder>();
	public List<AudioClipsBuilder> SoundClips = new List<AudioClipsBuilder>();
	PlayerTrackingFunctions Trackingtong= new PlayerTrackingFunctions();
//List Declaration End
	void Start()
	{
		Counting = false;
		BoxCollider[] Colliduters = new BoxCollider[2];
		// GetComponents returns a new array, so the two-slot array created above is simply
		// replaced; fewer than two colliders makes the index below throw.
		Colliduters = DownerSwitch.GetComponents<BoxCollider>();
		DownerSwitchBigColl = Colliduters[0];
		DownerSwitchSmallColl = Colliduters[1];
		Colliduters = UpperSwitch.GetComponents<BoxCollider>();
		UpperSwitchBigColl = Colliduters[0];
		UpperSwitchSmallColl = Colliduters[1];
		DownerSwitchSpritter = DownerSwitch.GetComponent<tk2dSprite>();
		UpperSwitchSpritter = UpperSwitch.GetComponent<tk2dSprite>();
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		UberM();
	}
	
	void UberM()
	{
		// The player is looked up again each frame until found, and nothing else runs before that.
		if(PlayerS==null)
		{
			PlayerS= Trackingtong.PlayerFindingMethod(PlayerS);
		}else
		{
			if(Explorer==null)
			{
				// Runs once, on the first frame after the player is found, so the switch sprites
				// and colliders match the starting level before the player component is cached.
				SwitchesSettingM();
				Explorer= PlayerS.GetComponent<Explore_Movement>();
			}	
			switch(CurrSalsaState)
			{
			case SalsaStates.Idle:
				if(Counting==true)
				{
					// Example: a press at time 10 with Vals[0] = 1.5 gives a deadline of 11.5, and
					// the first Idle frame after 11.5 ends the countdown.
					if(Time.time>MaxTimeHolder)
					{
						switch(PressMode)
						{
						case PressModes.PressMode1:
							EndCount1();
							break;
						case PressModes.PressMode2:
							EndCount2();
							break;
						}
						// A press made while the lava is moving still sets Counting, but its
						// deadline is checked only once the state is back to Idle, so that level
						// change can come later than Vals[0] seconds after the press.
						Counting=false;
					}
				}
			break;
			
			case SalsaStates.Ascending:
				LavaCamShakeCheckM();
				LavaAscendingM();
				break;
			
			case SalsaStates.Descending:
				LavaCamShakeCheckM();
				LavaDescendingM();
				break;
			}
		}
	}
	
	/// <summary>
	/// With CheckDister set, the camera shakes only while the player is inside a box of half-width
	/// DisterX and half-height DisterY around the lava object; for example, lava x 10 and DisterX 5
	/// accept player x from 5 to 15.
	/// </summary>
	void LavaCamShakeCheckM()
	{
		if(CheckDister==true)
		{
			if(PlayerS.transform.position.x<=LavaObject.transform.position.x + DisterX && PlayerS.transform.position.x>=LavaObject.transform.position.x - DisterX)
			{
				if(PlayerS.transform.position.y<=LavaObject.transform.position.y + DisterY && PlayerS.transform.position.y>=LavaObject.transform.position.y - DisterY)
				{
					Trackingtong.ShakeTheCamM2();
				}
			}
		}else 
		{
			Trackingtong.ShakeTheCamM2();
		}
	}
	
	void LavaDescendingM()
	{
		SalsaMovingM(-Vector3.up);
		
		// The lava stops once it has passed TargetLevel, so it can end up beyond it by at most one
		// frame's step, for example 2 units/s × 0.02 s = 0.04.
		if(LavaObject.transform.position.y<=TargetLevel)
		{
			// Platforms not Grounded return to Floating once the lava has arrived.
			PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Floating);
			
			CurrSalsaState=SalsaStates.Idle;	
		}
	}
	
	void LavaAscendingM()
	{
		SalsaMovingM(Vector3.up);
		if(LavaObject.transform.position.y>=TargetLevel)
		{
			PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Floating);

			CurrSalsaState= SalsaStates.Idle;	
		}
	}
	
	void SalsaMovingM(Vector3 Direction)
	{
		// Translate with no Space argument moves in the object's local space; each frame's
		// distance is speed × deltaTime.
		LavaObject.transform.Translate(Vals[1].ParamValue * Direction * Time.deltaTime);
	}
	
	/// <summary>
	/// Sprite "Local lava switch 2" with the small collider marks a switch as unpressable. At the
	/// bottom level the down switch is disabled, at the top the up switch, and between them both
	/// are live. With a single level, the bottom case wins.
	/// </summary>
	void SwitchesSettingM()
	{
		if(CurrSalsaLevel<=0)
		{
			DownerSwitchSpritter.SetSprite("Local lava switch 2");
			DownerSwitchBigColl.enabled=false;
			DownerSwitchSmallColl.enabled=true;
			UpperSwitchSpritter.SetSprite("Local lava switch 1");
			UpperSwitchBigColl.enabled=true;
			UpperSwitchSmallColl.enabled=false;
		}else if(CurrSalsaLevel>=SalsaLevels.Count-1)
		{
			DownerSwitchSpritter.SetSprite("Local lava switch 1");
			DownerSwitchBigColl.enabled=true;
			DownerSwitchSmallColl.enabled=false;
			UpperSwitchSpritter.SetSprite("Local lava switch 2");
			UpperSwitchBigColl.enabled=false;
			UpperSwitchSmallColl.enabled=true;
		}else
		{
			DownerSwitchSpritter.SetSprite("Local lava switch 1");
			DownerSwitchBigColl.enabled=true;
			DownerSwitchSmallColl.enabled=false;
			UpperSwitchSpritter.SetSprite("Local lava switch 1");
			UpperSwitchBigColl.enabled=true;
			UpperSwitchSmallColl.enabled=false;
		}
	}
	
	/// <summary>
	/// Heigh is stored so the player can be put back at that y later. With TransportPlayer true,
	/// Explorer must already be cached by UberM. The call is ignored while a countdown is pending.
	/// </summary>
	public void DownSwitchPressM(float Heigh, bool TransportPlayer)
	{
		if(Counting==false)
		{
			PlayerPressY=Heigh;
			
			if(TransportPlayer==true)
			{
				Explorer.Over_State= Explore_Movement.Player_States.Interacting;
			}
			DownerSwitchSpritter.SetSprite("Local lava switch 2");
			DownerSwitchBigColl.enabled=false;
			DownerSwitchSmallColl.enabled=true;
			// A step of one level down, applied by EndCount1.
			Moddert=-1;
			Downt= false;
			
			Transportert= TransportPlayer;
			
			// Deadline that UberM compares with Time.time.
			MaxTimeHolder= Time.time +  Vals[0].ParamValue;
			
			PressMode = PressModes.PressMode1;
			Counting=true;
		}
	}
	
	public void UpSwitchPressM(float Heigh, bool TransportPlayer)
	{
		if(Counting==false)
		{
			PlayerPressY=Heigh;
			
			if(TransportPlayer==true)
			{
				Explorer.Over_State= Explore_Movement.Player_States.Interacting;
			}
			UpperSwitchSpritter.SetSprite("Local lava switch 2");
			UpperSwitchBigColl.enabled=false;
			UpperSwitchSmallColl.enabled=true;
			Moddert=1;
			Downt= false;
			
			Transportert= TransportPlayer;
			
			MaxTimeHolder= Time.time +  Vals[0].ParamValue;
			
			PressMode = PressModes.PressMode1;
			
			Counting=true;
		}
	}
	
	
	/// <summary>
	/// MakeLevel is an absolute index and must be valid in SalsaLevels, because EndCount2 indexes
	/// with it directly.
	/// </summary>
	public void DownSwitchPressM2(float Heigh, bool TransportPlayer, int MakeLevel)
	{
		if(Counting==false)
		{
			PlayerPressY=Heigh;
			
			if(TransportPlayer==true)
			{
				Explorer.Over_State= Explore_Movement.Player_States.Interacting;
			}
			DownerSwitchSpritter.SetSprite("Local lava switch 2");
			DownerSwitchBigColl.enabled=false;
			DownerSwitchSmallColl.enabled=true;
			Moddert= MakeLevel;
			Downt= false;
			
			Transportert= TransportPlayer;
			
			MaxTimeHolder= Time.time +  Vals[0].ParamValue;
			
			PressMode = PressModes.PressMode2;
			Counting=true;
		}
	}
	
	public void UpSwitchPressM2(float Heigh, bool TransportPlayer, int MakeLevel)
	{
		if(Counting==false)
		{
			PlayerPressY=Heigh;
			
			if(TransportPlayer==true)
			{
				Explorer.Over_State= Explore_Movement.Player_States.Interacting;
			}
			UpperSwitchSpritter.SetSprite("Local lava switch 2");
			UpperSwitchBigColl.enabled=false;
			UpperSwitchSmallColl.enabled=true;
			Moddert= MakeLevel;
			Downt= false;
			
			Transportert= TransportPlayer;
			
			MaxTimeHolder= Time.time +  Vals[0].ParamValue;
			
			PressMode = PressModes.PressMode2;
			
			Counting=true;
		}
	}
	
	IEnumerator SetterWaiterR(int Modder, bool Down, bool Transporter)
	{
		yield return new WaitForSeconds(Vals[0].ParamValue);
		CurrSalsaLevel +=Modder;
		SwitchesSettingM();
		if(Transporter==true)
		{
			if(Down==true && CurrSalsaLevel>0)
			{
				PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
			}else if(Down==false &&CurrSalsaLevel<SalsaLevels.Count-1)
			{
				PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
			}
		}
		TargetLevel = SalsaLevels[CurrSalsaLevel].ParamValue;
		LavaSetterM(Modder);
		if(Transporter==true)
		{
			Explorer.Over_State= Explore_Movement.Player_States.Exploring;
		}
	}
	
	/// <summary>
	/// Example: at level 2 with Moddert -1, the level becomes 1, TargetLevel becomes SalsaLevels[1]
	/// and LavaSetterM(-1) starts Descending. The step is not clamped; staying in range relies on
	/// SwitchesSettingM turning the end switch to sprite 2, which LocalLavaSwitchScr will not
	/// press.
	/// </summary>
	void EndCount1()
	{
		CurrSalsaLevel +=Moddert;
		SwitchesSettingM();
		if(Transportert==true)
		{
			// With Downt false, as every press method leaves it, the player is moved back to the
			// press height only while the new level is below the top index.
			if(Downt==true && CurrSalsaLevel>0)
			{
				PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
			}else if(Downt==false &&CurrSalsaLevel<SalsaLevels.Count-1)
			{
				PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
			}
		}
		TargetLevel = SalsaLevels[CurrSalsaLevel].ParamValue;
		LavaSetterM(Moddert);
		if(Transportert==true)
		{
			Explorer.Over_State= Explore_Movement.Player_States.Exploring;
		}
	}
	
	/// <summary>
	/// The previous level is kept so the direction can be chosen after the jump. Example: from 3 to
	/// 1, 3 &gt; 1 gives LavaSetterM(-1) and Descending; jumping to the same index counts as
	/// ascending.
	/// </summary>
	void EndCount2()
	{
		int ModdertNumb= CurrSalsaLevel;
		
		CurrSalsaLevel = Moddert;
		SwitchesSettingM();
		
		if(Transportert==true)
		{
			if(Downt==true && CurrSalsaLevel>0)
			{
				PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
			}else if(Downt==false &&CurrSalsaLevel<SalsaLevels.Count-1)
			{
				PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
			}
		}
		TargetLevel = SalsaLevels[CurrSalsaLevel].ParamValue;
		if(ModdertNumb>CurrSalsaLevel)
		{
			LavaSetterM(-1);
		}else
		{
			LavaSetterM(1);
		}
		if(Transportert==true)
		{
			Explorer.Over_State= Explore_Movement.Player_States.Interacting;
		}
	}
	
	IEnumerator SetterWaiterR2(int Modder, bool Down, bool Transporter)
	{
		yield return new WaitForSeconds(Vals[0].ParamValue);
		int Tempter= CurrSalsaLevel;
		CurrSalsaLevel = Modder;
		SwitchesSettingM();
		if(Transporter==true)
		{
			if(Down==true && CurrSalsaLevel>0)
			{
				PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
			}else if(Down==false &&CurrSalsaLevel<SalsaLevels.Count-1)
			{
				PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
			}
		}
		TargetLevel = SalsaLevels[CurrSalsaLevel].ParamValue;
		if(Tempter>CurrSalsaLevel)
		{
			LavaSetterM(-1);
		}else
		{
			LavaSetterM(1);
		}
		if(Transporter==true)
		{
			Explorer.Over_State= Explore_Movement.Player_States.Interacting;
		}
	}
	
	/// <summary>
	/// A zero value counts as ascending; platforms that are not Grounded are switched to Moving for
	/// the trip.
	/// </summary>
	void LavaSetterM(int Val)
	{
		if(Val>=0)
		{
			CurrSalsaState=SalsaStates.Ascending;
		}else
		{
			CurrSalsaState=SalsaStates.Descending;
		}
		
		PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Moving);
	}
	
	void LavaSetterM2(int Val)
	{
		if(Val>=0)
		{
			CurrSalsaState=SalsaStates.Ascending;
		}else
		{
			CurrSalsaState=SalsaStates.Descending;
		}
		
		PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Moving);
	}
	
	/// <summary>
	/// Looks up LavaPlatBeahaviour on every platform at each call, so each entry needs that
	/// component. Grounded platforms keep their state.
	/// </summary>
	void PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates ToState)
	{
		if(Platforms.Length>0)
		{
			foreach(GameObject PlatStationary in Platforms)
			{
				LavaPlatBeahaviour PlatScr = PlatStationary.GetComponent<LavaPlatBeahaviour>();
				if(PlatScr.CurrState != LavaPlatBeahaviour.LavaPlatStates.Grounded)
				{
					PlatScr.CurrState = ToState;
				}
			}
		}
	}
	
}
