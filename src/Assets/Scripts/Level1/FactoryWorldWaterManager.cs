/*
 * Raises or lowers a fluid object between preset heights in FluidLevels when up or down switches
 * are pressed. The chosen level is saved in PlayerPrefs and read back in Start. Start also splits
 * each switch's two BoxColliders into big and small sets and caches the switch sprites. Once the
 * player is found, the switch visuals are set from the level. A press shows the switch as pressed,
 * waits Vals[0] seconds in a coroutine, changes CurrFluidLevel, may move the player to the stored
 * height, stores the target height and sets Ascending or Descending. Update then moves the fluid
 * and shakes the camera until the target is crossed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FactoryWorldWaterManager : MonoBehaviour { public enum SalsaStates{ Idle, Descending, Ascending, };

	public GameObject FluidObject;
	public int	CurrFluidLevel;
	
	private float TargetLevel;
	private float PlayerPressY;
	
	public string UseableSprite;
	public string PressedSprite;
	
	public GameObject[]	DownerSwitches;
	private tk2dSprite[]	DownerSwitchSpritters;
	private BoxCollider[]		DownerSwitchBigColls;
	private BoxCollider[]		DownerSwitchSmallColls;
	
	public GameObject[]	UpperSwitches;
	private tk2dSprite[]	UpperSwitchSpritters;
	private BoxCollider[]		UpperSwitchBigColls;
	private BoxCollider[]		UpperSwitchSmallColls;
	
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	
	/// <summary>
	/// FluidLevelsPref holds one PlayerPrefs key per level and is index-aligned with FluidLevels.
	/// PrefSetterM keeps exactly one of those keys at 1.
	/// </summary>
	public List<StringsBuilder>	FluidLevelsPref	= new List<StringsBuilder>();
	public List<FloatsBuilder>		FluidLevels			= new List<FloatsBuilder>();
	/// <summary>
	/// Vals is read by index: 0 is the delay in seconds before a press takes effect, and 1 is the
	/// fluid speed in units per second.
	/// </summary>
	public List<FloatsBuilder>		Vals							= new List<FloatsBuilder>();
	public List<AudioClipsBuilder> SoundClips	= new List<AudioClipsBuilder>();
	
	public SalsaStates CurrFluidState;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public bool CheckDister;
	public float DisterX;
	public float DisterY;
	
	private void Start (){
		StartFluidLevelSetterM();
		CollsFillersM();
	}
	private void Update (){
		UberM();
	}
	
	#region Uber
	private void UberM(){
		if(PlayerS == null){
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		} else {
			if(Explorer == null){
				// This runs while Explorer is still null, which is normally only the first frame
				// the player is found, so the switches match the restored level.
				SwitchesSettingM();
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			
			switch(CurrFluidState){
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
	
	private void LavaCamShakeCheckM(){
		// When CheckDister is true no shake is made during the movement.
		if(CheckDister){
			
		} else {
			Trackingtong.ShakeTheCamM2();
		}
	}
	private void LavaDescendingM(){
		SalsaMovingM(Vector3.down);
		// Movement stops on the first frame past the target, so the fluid can overshoot by up to
		// one frame of travel. It is not snapped to TargetLevel.
		if(FluidObject.transform.position.y <= TargetLevel){
			PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Floating);
			CurrFluidState	= SalsaStates.Idle;
		}
	}
	private void LavaAscendingM(){
		SalsaMovingM(Vector3.up);
		if(FluidObject.transform.position.y >= TargetLevel){
			PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Floating);
			CurrFluidState	= SalsaStates.Idle;
		}
	}
	#endregion
	
	#region Setters
	private void SalsaMovingM(Vector3 Direction){
		// Scaling by deltaTime makes Vals[1] a per-second speed. Example: 2 with Vector3.down
		// moves the fluid 2 units down each second.
		FluidObject.transform.Translate((Vals[1].ParamValue * Direction) * Time.deltaTime);
	}
	
	private void SwitchesSettingM(){
		// At level 0 the down switches get the pressed sprite with only their small collider on.
		// At the top level the up switches are treated the same way. Between the two, both sets
		// are usable with their big colliders on. With a single level, only the first branch
		// applies.
		if(CurrFluidLevel <= 0){
			SetSpriteInSpriters(DownerSwitchSpritters, PressedSprite);
			CollidersAblerAndDisabler(DownerSwitchSmallColls, DownerSwitchBigColls);
			
			SetSpriteInSpriters(UpperSwitchSpritters, UseableSprite);
			CollidersAblerAndDisabler(UpperSwitchBigColls, UpperSwitchSmallColls);
		} else if(CurrFluidLevel >= FluidLevels.Count -1){			
			SetSpriteInSpriters(DownerSwitchSpritters, UseableSprite);
			CollidersAblerAndDisabler(DownerSwitchBigColls, DownerSwitchSmallColls);
			
			SetSpriteInSpriters(UpperSwitchSpritters, PressedSprite);
			CollidersAblerAndDisabler(UpperSwitchSmallColls, UpperSwitchBigColls);
		} else {
			SetSpriteInSpriters(DownerSwitchSpritters, UseableSprite);
			CollidersAblerAndDisabler(DownerSwitchBigColls, DownerSwitchSmallColls);
			
			SetSpriteInSpriters(UpperSwitchSpritters, UseableSprite);
			CollidersAblerAndDisabler(UpperSwitchBigColls, UpperSwitchSmallColls);
		}
	}
	private void CollidersAblerAndDisabler(BoxCollider[] ToEnable, BoxCollider[] ToDisable){
		// ToDisable is indexed with ToEnable's length, so both arrays must be the same size.
		// CollsFillersM sizes big and small arrays per switch group equally.
		for(int a = 0; a < ToEnable.Length; a ++){
			ToEnable[a].enabled	= true;
			ToDisable[a].enabled	= false;
		}
	}
	private void SetSpriteInSpriters(tk2dSprite[] Spriters, string SpriteName){
		for(int a = 0; a < Spriters.Length; a ++){
			Spriters[a].SetSprite(SpriteName);
		}
	}
	#endregion
	
	#region Trooners
	/// <summary>
	/// Heigh is the Y the player is moved to after the wait. With TransportPlayer, the player stays
	/// Interacting until the coroutine ends. The pressed sprite and small collider are set at once,
	/// before the wait.
	/// </summary>
	public void DownSwitchPressM(float Heigh, bool TransportPlayer){
		PlayerPressY	= Heigh;
		
		if(TransportPlayer){
			Explorer.Over_State	= Explore_Movement.Player_States.Interacting;
		}
		
		SetSpriteInSpriters(DownerSwitchSpritters, PressedSprite);
		CollidersAblerAndDisabler(DownerSwitchSmallColls, DownerSwitchBigColls);
		
		// A step of -1 is not range-checked here or in SetterWaiterR. At level 0, SwitchesSettingM
		// has already put the down switches in their pressed state.
		StartCoroutine(SetterWaiterR(-1, true, TransportPlayer));
	}
	public void UpSwitchPressM(float Heigh, bool TransportPlayer){
		PlayerPressY	= Heigh;
		
		if(TransportPlayer){
			Explorer.Over_State	= Explore_Movement.Player_States.Interacting;
		}
		
		SetSpriteInSpriters(UpperSwitchSpritters, PressedSprite);
		CollidersAblerAndDisabler(UpperSwitchSmallColls, UpperSwitchBigColls);
		
		StartCoroutine(SetterWaiterR(1, false, TransportPlayer));
	}
	
	/// <summary>
	/// The M2 variants jump straight to MakeLevel instead of stepping by one. SetterWaiterR2 picks
	/// the movement direction by comparing the old and new levels.
	/// </summary>
	public void DownSwitchPressM2(float Heigh, bool TransportPlayer, int MakeLevel){
		PlayerPressY	= Heigh;
		
		if(TransportPlayer){
			Explorer.Over_State	= Explore_Movement.Player_States.Interacting;
		}
		
		SetSpriteInSpriters(DownerSwitchSpritters, PressedSprite);
		CollidersAblerAndDisabler(DownerSwitchSmallColls, DownerSwitchBigColls);
		
		StartCoroutine(SetterWaiterR2(MakeLevel, true, TransportPlayer));
	}
	public void UpSwitchPressM2(float Heigh, bool TransportPlayer, int MakeLevel){
		PlayerPressY	= Heigh;
		
		if(TransportPlayer){
			Explorer.Over_State	= Explore_Movement.Player_States.Interacting;
		}
		
		SetSpriteInSpriters(UpperSwitchSpritters, PressedSprite);
		CollidersAblerAndDisabler(UpperSwitchSmallColls, UpperSwitchBigColls);
		
		StartCoroutine(SetterWaiterR2(MakeLevel, false, TransportPlayer));
	}
	
	#endregion
	
	#region Routines
	private IEnumerator SetterWaiterR(int Modder, bool Down, bool Transporter){
		yield return new WaitForSeconds(Vals[0].ParamValue);
		CurrFluidLevel	+= Modder;
		SwitchesSettingM();
		if(Transporter){
			// The level is already changed here, so the player is moved only when the new level is
			// not an end level. Example: with 4 levels, stepping down to 1 moves the player, but
			// stepping down to 0 does not.
			if(Down && CurrFluidLevel > 0){
				PlayerS.transform.position	= new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
			} else if(!Down && CurrFluidLevel < FluidLevels.Count -1){
				PlayerS.transform.position	= new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
			}
		}
		
		// A level outside 0 to FluidLevels.Count - 1 would make this index throw, after
		// CurrFluidLevel and the switches have already changed.
		TargetLevel	= FluidLevels[CurrFluidLevel].ParamValue;
		
		PrefSetterM(CurrFluidLevel);
		// The sign of Modder chooses the direction: -1 sets Descending, 1 sets Ascending.
		LavaSetterM(Modder);
		if(Transporter){
			Explorer.Over_State	= Explore_Movement.Player_States.Exploring;
		}
	}
	private IEnumerator SetterWaiterR2(int Modder, bool Down, bool Transporter){
		yield return new WaitForSeconds(Vals[0].ParamValue);
		int temper	= CurrFluidLevel;
		
		CurrFluidLevel	= Modder;
		SwitchesSettingM();
		if(Transporter){
			if(Down && CurrFluidLevel > 0){
				PlayerS.transform.position	= new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
			} else if(!Down && CurrFluidLevel < FluidLevels.Count -1){
				PlayerS.transform.position	= new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
			}
		}
		
		TargetLevel	= FluidLevels[CurrFluidLevel].ParamValue;
		
		PrefSetterM(CurrFluidLevel);
		// Equal levels count as upward. The fluid then moves up one frame, meets TargetLevel and
		// returns to Idle.
		if(temper > CurrFluidLevel){
			LavaSetterM(-1);
		} else {
			LavaSetterM(1);
		}
		if(Transporter){
			Explorer.Over_State	= Explore_Movement.Player_States.Exploring;
		}
	}
	#endregion
	
	#region Setters
	private void LavaSetterM(int Val){
		if(Val >= 0){
			CurrFluidState	= SalsaStates.Ascending;
		} else {
			CurrFluidState	= SalsaStates.Descending;
		}
		PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Moving);
	}
	private void LavaSetterM2(int Val){
		if(Val >= 0){
			CurrFluidState	= SalsaStates.Ascending;
		} else {
			CurrFluidState	= SalsaStates.Descending;
		}
		PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Moving);
	}
	
	private void PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates ToState){
		
	}
	
	private void StartFluidLevelSetterM(){
		// Keys missing from PlayerPrefs read as 0. If several keys hold 1, the last one wins. If
		// none does, the inspector's CurrFluidLevel and the fluid's placed height are kept.
		for(int a = 0; a < FluidLevelsPref.Count; a ++){
			if(PlayerPrefs.GetInt(FluidLevelsPref[a].Text) == 1){
				CurrFluidLevel	= a;
				FluidObject.transform.position	= new Vector3(FluidObject.transform.position.x, FluidLevels[a].ParamValue, FluidObject.transform.position.z);
			}
		}
	}
	private void CollsFillersM(){
		// Each switch object is expected to carry exactly two BoxColliders, hence the doubled
		// size.
		BoxCollider[] DownerSwitchCollsArray	= new BoxCollider[DownerSwitches.Length *2]; //Big and Small
		CollsArrayGetter(ref DownerSwitchCollsArray, DownerSwitches);
		DownerSwitchBigColls	= new BoxCollider[DownerSwitches.Length];
		DownerSwitchSmallColls	= new BoxCollider[DownerSwitches.Length];
		
		BoxCollider[] UpperSwitchCollsArray	= new BoxCollider[UpperSwitches.Length *2]; //Big and Small
		CollsArrayGetter(ref UpperSwitchCollsArray, UpperSwitches);
		UpperSwitchBigColls	= new BoxCollider[UpperSwitches.Length];
		UpperSwitchSmallColls	= new BoxCollider[UpperSwitches.Length];
		
		bool Tonger	= false;
		// Gathered colliders alternate, even positions going to big and odd to small. Each
		// switch's first collider from GetComponents therefore becomes its big one and the second
		// its small one. A switch with another count shifts every later pair.
		for(int a = 0; a < DownerSwitchCollsArray.Length; a ++){
			switch(Tonger){
				case (false):
					for(int b = 0; b < DownerSwitchBigColls.Length; b ++){
						if(DownerSwitchBigColls[b] == null){
							DownerSwitchBigColls[b]	= DownerSwitchCollsArray[a];
							break;
						}
					}
					
					break;
				case (true):
					for(int b = 0; b < DownerSwitchSmallColls.Length; b ++){
						if(DownerSwitchSmallColls[b] == null){
							DownerSwitchSmallColls[b]	= DownerSwitchCollsArray[a] ;
							break;
						}
					}
					
					break;
			} Tonger	= !Tonger;
		}
		
		Tonger	= false;
		for(int a = 0; a < UpperSwitchCollsArray.Length; a ++){
			switch(Tonger){
				case (false):
					for(int b = 0; b < UpperSwitchBigColls.Length; b ++){
						if(UpperSwitchBigColls[b] == null){
							UpperSwitchBigColls[b]	= UpperSwitchCollsArray[a];
							break;
						}
					}
					
					break;
				case (true):
					for(int b = 0; b < UpperSwitchSmallColls.Length; b ++){
						if(UpperSwitchSmallColls[b] == null){
							UpperSwitchSmallColls[b]	= UpperSwitchCollsArray[a] ;
							break;
						}
					}
					
					break;
			} Tonger	= !Tonger;
		}
		
		DownerSwitchSpritters	= new tk2dSprite[DownerSwitches.Length];
		UpperSwitchSpritters	= new tk2dSprite[UpperSwitches.Length];
		for(int a = 0; a < DownerSwitches.Length; a ++){
			DownerSwitchSpritters[a]	= DownerSwitches[a].GetComponent<tk2dSprite>();
		} for(int a = 0; a < UpperSwitches.Length; a ++){
			UpperSwitchSpritters[a]	= UpperSwitches[a].GetComponent<tk2dSprite>();
		}
	}
	private void CollsArrayGetter(ref BoxCollider[] CollsArray, GameObject[] ObtsArray){
		for(int a = 0; a < ObtsArray.Length; a ++){
			BoxCollider[]	Collider = ObtsArray[a].GetComponents<BoxCollider>();
			for(int b = 0; b < Collider.Length; b ++){
				for(int c = 0; c < CollsArray.Length; c ++){
					// Each collider takes the first empty slot. Colliders beyond the array's size
					// are dropped without error.
					if(CollsArray[c] == null){
						CollsArray[c]	= Collider[b];
						break;
					}
				}
			}
		}
	}
	private void PrefSetterM(int ActiveLevel){
		for(int a = 0; a < FluidLevelsPref.Count; a ++){
			// Every key is cleared before the active one is set, so StartFluidLevelSetterM finds a
			// single flagged level on the next load.
			PlayerPrefs.SetInt(FluidLevelsPref[a].Text, 0);
		}
		PlayerPrefs.SetInt(FluidLevelsPref[ActiveLevel].Text, 1);
	}
	#endregion
}
