/*
 * Drives an in-fight bribe HUD. Each frame, Update moves the HUD's origin and runs one state
 * method. The state methods fade the alphas of GuiColor1 and GuiColor2 in or out and change
 * CurrState, based on the player's fighting state and the touched enemy's EnemyBribeScr. OnGUI
 * then draws the icons and the player's money with those two colors, through a screen matrix
 * refreshed each frame. CurrState, the two alphas, BasePos and the indexed Values entries are
 * shared between Update and OnGUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class BribeGuiManagerScr : MonoBehaviour {
	//Setting Prep
	public string AblingPref;

	//Variables Bit
	private Explore_Movement Explorer;
	/// <summary>
	/// Set by InactiveM when a fight starts against a touched enemy that has an EnemyBribeScr, and
	/// cleared once the fight is over. StandByM and BarIconDrawerM read it, and they run only in
	/// states that InactiveM enters after setting it.
	/// </summary>
	private EnemyBribeScr CurrBribeScr;
	/// <summary>
	/// Alpha where the standby and blocked fade-ins stop and clamp.
	/// </summary>
	[Range(0,1)]public float InactiveOppacity;
	/// <summary>
	/// Live origin added to every icon rect. It is eased toward TargetPos during fights and snapped
	/// to it otherwise.
	/// </summary>
	public Vector2 BasePos;
	public Vector2 TargetPos;
	public Texture2D[] CoinTextures;
	/// <summary>
	/// Index into CoinTextures. It wraps to 0 after the last entry.
	/// </summary>
	private int CurrCoin;
	public GUIStyle NumbersStyle;
	public Color NumbersBorderColor;
	public Color GuiColor1;
	public Color GuiColor2;
	public int GuiDepther;
	/// <summary>
	/// Refreshed through ref in PositionSettingM each Update and applied in OnGUI, so every rect is
	/// in this matrix's space.
	/// </summary>
	private Matrix4x4 Matrixt;
	public Staters CurrState;
	public Component CoinParticles;

	//Lists
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/// <summary>
	/// Used by index: 0 or 1 chosen by input type, 2 coin (texture swapped by CoinsAnimM), 3 money
	/// label, 4 blocked icon, 5 bar, 6 active icon.
	/// </summary>
	public List<IconAndRectBuild> Icons = new List<IconAndRectBuild>();

	//State Enumerator
	public enum Staters {
		Inactive,
		CombatInactive,
		StandByFadeIn,
		StandBy,
		ActiveFadeIn,
		Active,
		FadingOut,
		BlockedStandByFadeIn,
		BlockedStandBy
	}

	//Initialization Bit
	void Start () {
		Explorer = GetComponent<Explore_Movement>();
		// Gives the matrix a value before the first OnGUI.
		Matrixt = Explorer.Trackingtong.ScreenMatrixAdjuster(Matrixt);
		// The pool must exist before SpawnCoinPartsAtM is called.
		ObjectPool.CreatePool<Component>(CoinParticles);
	}
	
	//Ubermind Function
	void Update () {
		PositionSettingM();//Setting the position of the class

		//Executing Respected Method for State
		switch (CurrState) {
			case Staters.Inactive : InactiveM(); break;
			case Staters.CombatInactive : CombatInactiveM(); break;
			case Staters.StandByFadeIn : StandbyFadeInM(); break;
			case Staters.StandBy : StandByM(); break;
			case Staters.ActiveFadeIn : ActiveFadeInM(); break;
			case Staters.Active : ActiveM(); break;
			case Staters.BlockedStandByFadeIn : BlockedFadeInM(); break;
			case Staters.BlockedStandBy : BlockedM(); break;
			case Staters.FadingOut : FadingOutM(); break;
		}
	}

	//GUI Bit
	void OnGUI () {
		//Setting Stuff
		GUI.depth = GuiDepther;
		GUI.matrix = Matrixt;

		//Drawing Stuff if not inactive
		if (CurrState != Staters.Inactive && CurrState != Staters.CombatInactive) {
			//Drawing stuff that always shows, in the first color
			GUI.color = GuiColor1;
			// The PC controller input gets its own icon; every other input uses Icons[0].
			if (Explorer.CurrentInput == Explore_Movement.InputType.PcController) NonBarIconDrawerM(Icons[1]);
			else NonBarIconDrawerM(Icons[0]);
			NonBarIconDrawerM(Icons[2]);
			// The string overload draws the purse amount as outlined text at this icon's rect.
			NonBarIconDrawerM(Icons[3], GetComponent<PlayerPurseScript>().PlayerMoney.ToString());

			//Drawing every other thing in the second color
			GUI.color = GuiColor2;
			// The progress bar and icon 6 appear only in the active states, and icon 4 only in the
			// blocked ones.
			if (CurrState == Staters.ActiveFadeIn || CurrState == Staters.Active) {
				BarIconDrawerM(Icons[5]);
				NonBarIconDrawerM(Icons[6]);
			} else if (CurrState == Staters.BlockedStandBy || CurrState == Staters.BlockedStandByFadeIn) {
				NonBarIconDrawerM(Icons[4]);
			}
		}
	}

	//Icon Drawer bits
	private void BarIconDrawerM (IconAndRectBuild ToDraw) {
		//Originizing Rect.
		Rect ViewRect = new Rect();
		ViewRect = ToDraw.Recter;
		// Halves x and y and centres the rect on that point. For example, (100,60,40,20) becomes
		// (30,20,40,20).
		ViewRect = new Rect(ViewRect.x / 2f - ViewRect.width / 2, ViewRect.y / 2f - ViewRect.height / 2f , ViewRect.width, ViewRect.height);

		//Setting Left,top and width accordingly
		float Parann = Values[8].ParamValue * Mathf.InverseLerp(CurrBribeScr.BribeAmount,0,CurrBribeScr.BribeSoFar);
		ViewRect = new Rect(ViewRect.x + BasePos.x + Parann, ViewRect.y + BasePos.y, ViewRect.width * Mathf.InverseLerp (0,CurrBribeScr.BribeAmount,CurrBribeScr.BribeSoFar), ViewRect.height);
		
		//Drawing
		GUI.DrawTexture(ViewRect,ToDraw.Texturer);
	}
	/// <summary>
	/// Draws the text four times, offset by Values[7] in NumbersBorderColor, to make an outline. It
	/// then restores the shared style's color and draws the text on top.
	/// </summary>
	private void NonBarIconDrawerM (IconAndRectBuild ToDraw,string Texter) {

		//Originizing Rect.
		Rect ViewRect = new Rect();
		ViewRect = ToDraw.Recter;
		ViewRect = new Rect(ViewRect.x / 2f - ViewRect.width / 2, ViewRect.y / 2f - ViewRect.height / 2f , ViewRect.width, ViewRect.height);

		//Setting Left,top and width accordingly
		
		ViewRect = new Rect(ViewRect.x + BasePos.x, ViewRect.y + BasePos.y, ViewRect.width, ViewRect.height);

		//Outline
		Color PrevCol = NumbersStyle.normal.textColor;
		NumbersStyle.normal.textColor = NumbersBorderColor;
		GUI.Label(RectOffsetAdderM (ViewRect, Values[7].ParamValue, 0),Texter,NumbersStyle);
		GUI.Label(RectOffsetAdderM (ViewRect, -Values[7].ParamValue, 0),Texter,NumbersStyle);
		GUI.Label(RectOffsetAdderM (ViewRect, 0, Values[7].ParamValue),Texter,NumbersStyle);
		GUI.Label(RectOffsetAdderM (ViewRect, 0, -Values[7].ParamValue),Texter,NumbersStyle);
		NumbersStyle.normal.textColor = PrevCol;
		GUI.Label(ViewRect,Texter,NumbersStyle);
	}
	/// <summary>
	/// Returns a copy of BaseRect moved by the offsets; width and height stay the same.
	/// </summary>
	private Rect RectOffsetAdderM (Rect BaseRect,float OffsetX, float OffsetY) {
		Rect ToRetun = BaseRect;
		ToRetun = new Rect(ToRetun.x + OffsetX,ToRetun.y + OffsetY, ToRetun.width, ToRetun.height);
		return ToRetun;
	}
	/// <summary>
	/// Same placement as the text overload, but draws the icon's texture.
	/// </summary>
	private void NonBarIconDrawerM (IconAndRectBuild ToDraw) {
		//Originizing Rect.
		Rect ViewRect = new Rect();
		ViewRect = ToDraw.Recter;
		ViewRect = new Rect(ViewRect.x / 2f - ViewRect.width / 2, ViewRect.y / 2f - ViewRect.height / 2f , ViewRect.width, ViewRect.height);

		//Setting Left,top and width accordingly
		ViewRect = new Rect(ViewRect.x + BasePos.x, ViewRect.y + BasePos.y, ViewRect.width, ViewRect.height);
		
		//Drawing
		GUI.DrawTexture(ViewRect,ToDraw.Texturer);
	}

	//Position Setting Bit
	private void PositionSettingM (){
		//Matrix first
		Explorer.Trackingtong.ScreenMatrixAdjuster(ref Matrixt);

		//Doing the rest of it IF PLAYER isn't fighting
		if (Explorer.Over_State != Explore_Movement.Player_States.Fighting) {
			// Outside a fight the HUD snaps to x 512 at once, so a later fight always starts
			// easing from there.
			TargetPos.x = 512;
			BasePos = TargetPos;
		}

		//Doing the rest of it IF PLAYER IS fighting
		else {
			// The coin frames animate only during fights.
			CoinsAnimM();
			// The offset points away from the enemy's side. With Values[2] at 100 and EnemyLeft
			// set, the target x is 412.
			TargetPos.x = 512 + Values[2].ParamValue * (Explorer.EnemyLeft ? -1:1);
			// Each frame closes the fraction Values[3] of the remaining gap. From 512 toward 612
			// at 0.1, the next x is 522.
			BasePos = Vector2.Lerp (BasePos, TargetPos, Values[3].ParamValue);
		}
	}
	/// <summary>
	/// Advances one coin frame each time the current time passes the stored switch time, then
	/// schedules the next switch Values[4] seconds later.
	/// </summary>
	private void CoinsAnimM () {
		Values[6].ParamValue = Time.time;
		if (Values[6].ParamValue > Values[5].ParamValue) {
			if (CurrCoin >= CoinTextures.Length - 1) CurrCoin = 0;
			else CurrCoin ++;
			Icons[2].Texturer = CoinTextures[CurrCoin];
			Values[5].ParamValue = Values[6].ParamValue + Values[4].ParamValue;
		}
	}
	
	//Methods for states
	private void BlockedM () {
		CombatEndCheckerM();
	}
	private void BlockedFadeInM () {
		// Raises the second color's alpha by Values[0] per frame until it reaches
		// InactiveOppacity, then clamps it and stays blocked.
		if (GuiColor2.a < InactiveOppacity) {
			GuiColor2.a += Values[0].ParamValue;
		} else {
			GuiColor2.a = InactiveOppacity;
			CurrState = Staters.BlockedStandBy;
		}
		// Runs after the transition, so a fight ending this frame still forces FadingOut.
		CombatEndCheckerM();
	}
	private void ActiveM () {
		CombatEndCheckerM();
	}
	private void ActiveFadeInM () {
		// GuiColor1 fades in fully first, then GuiColor2. Only GuiColor2 is set to exactly 1
		// before entering Active.
		if (GuiColor1.a < 1) {
			GuiColor1.a += Values[0].ParamValue;
		} else if (GuiColor2.a < 1) {
			GuiColor2.a += Values[0].ParamValue;
		} else {
			GuiColor2.a = 1;
			CurrState = Staters.Active;
		}
		CombatEndCheckerM();
	}
	private void StandByM () {
		//Checking if to Do Bribe stuff
		if (!Explorer.CanBribe) {
			CurrState = Staters.BlockedStandByFadeIn;
		} else if (Explorer.Incorruptible){
			CurrState = Staters.BlockedStandByFadeIn;
		} else if (CurrBribeScr.BribeSoFar > 0) {
			CurrState = Staters.ActiveFadeIn;
		}
		CombatEndCheckerM();
	}
	private void StandbyFadeInM () {
		// Fades GuiColor1 to InactiveOppacity, then waits in StandBy.
		if (GuiColor1.a < InactiveOppacity) {
			GuiColor1.a += Values[0].ParamValue;
		} else {
			GuiColor1.a = InactiveOppacity;
			CurrState = Staters.StandBy;
		}
		CombatEndCheckerM();
	}
	private void FadingOutM () {
		// Fades GuiColor2 out first, then GuiColor1, by Values[1] per frame. If a fight resumes
		// mid-fade, the HUD returns to StandByFadeIn. Once both alphas reach 0 they are zeroed and
		// the state becomes Inactive.
		if (GuiColor2.a > 0) {
			GuiColor2.a -= Values[1].ParamValue;
			SwitToStateIfFighting (Staters.StandByFadeIn);
		}
		else if (GuiColor1.a > 0) {
			GuiColor1.a -= Values[1].ParamValue;
			SwitToStateIfFighting (Staters.StandByFadeIn);
		}
		else {
			GuiColor1.a = 0;
			GuiColor2.a = 0;
			CurrState = Staters.Inactive;
		}
	}

	//Method for When You finish a state and stuff.
	private void SwitToStateIfFighting (Staters ToMake){
		if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
			CurrState = ToMake;
		}
	}
	private void CombatEndCheckerM () {
		if (Explorer.Over_State != Explore_Movement.Player_States.Fighting) {
			CurrState = Staters.FadingOut;
		}
	}
	/// <summary>
	/// Used when the pref disables the HUD: the fight passes with nothing drawn, then the state
	/// returns to Inactive.
	/// </summary>
	private void CombatInactiveM () {
		if (Explorer.Over_State != Explore_Movement.Player_States.Fighting) {
			CurrState = Staters.Inactive;
		}
	}
	private void InactiveM () {
		//If Fighting stuff
		if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
			// Only enemies with an EnemyBribeScr start the HUD; other fights leave it Inactive.
			if (Explorer.TouchedEnemy != null) {
				if (Explorer.TouchedEnemy.GetComponent<EnemyBribeScr>()) {
					CurrBribeScr = Explorer.TouchedEnemy.GetComponent<EnemyBribeScr>();
					// The HUD shows only when the pref named by AblingPref is 1.
					if (PlayerPrefs.GetInt(AblingPref) == 1) {
						CurrState = Staters.StandByFadeIn;
					} else {
						CurrState = Staters.CombatInactive;
					}
				}
			}
		}
		else if (CurrBribeScr != null) {
			CurrBribeScr = null;
		}
	}

	//Spawn Coin Particles at position
	public void SpawnCoinPartsAtM (Vector3 Poosing) {
		// Reuses a pooled instance of CoinParticles at the given position.
		ObjectPool.Spawn<Component>(CoinParticles,Poosing);
	}
}
