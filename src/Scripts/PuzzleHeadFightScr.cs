/*
 * Runs a floating head enemy in a puzzle fight, and does nothing each frame until the player is
 * found. After that, each frame it asks the manager for a facing, picks a clip index from the
 * state, plays that clip for the facing, shows the matching eyes, copies the player's rotation and
 * runs the current state's handler. It then hands CurrPos to the floater, picks a float mode,
 * checks arrival at MovingPos and eases the scale. MakeShockwavingM starts an attack that stores
 * its timers and random rolls in Values slots and bounces the head down and up until its end time,
 * spawning a pooled shockwave at each bottom. In the Ending state each finished clip switches on
 * one more death ray, and Died is set once none is left inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleHeadFightScr : MonoBehaviour {


	public PuzzleFightManagerScr Manager; 
	PuzzleFloatScr Floater;

	/// <summary>
	/// Slots used: 0 end time, 1 start time, 2–3 duration range, 4 rise speed (range 5–6), 7 rise
	/// height (range 8–9), 10 drop speed, 11 drop floor offset, 12 arena Y, 13 amount passed to
	/// ReduceMomory; so at least 14 entries are needed.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>(); 

	/// <summary>
	/// Indexed by PlayingAnim, which AnimsSetterM sets to 0–3, so each list needs at least four
	/// entries; the back facing plays no clip.
	/// </summary>
	public List<StringsBuilder> FrontAnims= new List<StringsBuilder>(); 
	public List<StringsBuilder> RightSideAnims= new List<StringsBuilder>(); 
	public List<StringsBuilder> LeftSideAnims= new List<StringsBuilder>(); 

	public Component ShockwaveFab; 

	/// <summary>
	/// FloaterPosMakerM treats a zero vector as unset and does not pass it on.
	/// </summary>
	public Vector3 CurrPos; 
	public Vector3 MovingPos; 

	public Vector3 FrontSizer; 
	public Vector3 SideSizer; 
	tk2dSprite Spritter; 
	tk2dSpriteAnimator Minator; 
	int PlayingAnim = 0; 

	public GameObject FrontEyes; 
	public GameObject RightSideEyes; 
	public GameObject LeftSideEyes; 


	public bool Died = false; 
	public GameObject[] DeathRays; 

	public enum Staters
	{
		Idle, 
		Shockwaving,
		Glitched, 
		InCombatIdle,
		Hurting,
		Ending
	}

	public enum StatersShockwaves
	{
		Dropping, 
		Rising
	}

	public PuzzleFightManagerScr.PuzzlePositions PooserState; 

	public PuzzleFightManagerScr.FacingDirections FacingDirection; 
	public PuzzleFightManagerScr.MovingStaters MoveState; 
	public Staters CurrState; 

	public StatersShockwaves Shockwaver; 

	GameObject PlayerS; 
	Explore_Movement Explorer; 

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions(); 


	public Texture2D WhiteFilter; 

	void Start ()
	{
		Died = false; 

		PlayingAnim = 0; 

		Floater = GetComponent<PuzzleFloatScr>(); 
		Spritter = GetComponent<tk2dSprite>();
		Minator = GetComponent<tk2dSpriteAnimator>(); 

		// The pool has to exist before CreateShockWaveM spawns from it.
		ObjectPool.CreatePool(ShockwaveFab);
	}


	void Update ()
	{
		UberM(); 
	}

	void OnGUI()
	{
		if (CurrState == Staters.Ending)
		{
			// The white flash covers the screen only while the ending clip is on frame 17.
			if (Minator.CurrentFrame == 17)
			{
				GUI.depth = 0; 
				GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), WhiteFilter);
			}
		}
	}
	/// <summary>
	/// Order matters: the clip index is chosen before MakeAnimPlayM uses it, and the state handlers
	/// change CurrPos before FloaterPosMakerM copies it.
	/// </summary>
	void UberM()
	{
		if (PlayerS == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
		}
		else
		{
			if (Explorer == null)
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>(); 
			}
			MakeFaceM(); 
			AnimsSetterM();
			EyesAblingM();
			MakeAnimPlayM();
		
			MakeRottOnDir();

			switch(CurrState)
			{
			case Staters.Idle:
			break;
			case Staters.Glitched:
			break;
			case Staters.InCombatIdle:
			break; 
			case Staters.Hurting:
				HurtingM(); 
				break; 
			case Staters.Shockwaving:
				ShockwavingM(); 
				break; 
			case Staters.Ending:
				EndingM(); 
				break; 
			}
			FloaterPosMakerM();
			FloatSetterM();
			MoveStateDetectM();
			SizerM();
		}
	}
	void EndingM()
	{
		// Plain assignment replaces the completion callback, so only the handler of the state that
		// last ran is called.
		Minator.AnimationCompleted = EndingDelgator; 
	}
	/// <summary>
	/// Each time the clip completes, the first inactive ray is activated; with 3 rays, the fourth
	/// completion finds none and sets Died.
	/// </summary>
	void EndingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{

		bool Found = true; 
		for (int i = 0; i < DeathRays.Length; i++)
		{
			if (!DeathRays[i].activeInHierarchy)
			{
				DeathRays[i].SetActive(true); 
				Found = false; 
				break; 
			}
		}
		if (Found)
		{
			Died = true; 
		}

		// Restarting from frame 0 lets the clip complete again and trigger the next ray.
		Minator.PlayFromFrame(0); 
	}
	void HurtingM()
	{
		Minator.AnimationCompleted = HurtingDelgator; 
	}
	/// <summary>
	/// One full hurt clip returns the head to InCombatIdle.
	/// </summary>
	void HurtingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		CurrState = Staters.InCombatIdle; 
	}

	void CreateShockWaveM()
	{

		// A shockwave spawns on the arena's top surface only if the head's collider bottom has
		// reached that height.
		float Y = Manager.PosHandler.BattleArena.collider.bounds.max.y; 

		if (collider.bounds.min.y <= Y)
		{
			ObjectPool.Spawn(ShockwaveFab, new Vector3(transform.position.x, Y, transform.position.z));
		}
		else 
		{

		}
	}

	/// <summary>
	/// Only Idle floats; every other state turns floating off.
	/// </summary>
	void FloatSetterM()
	{
		switch(CurrState)
		{
		case Staters.Idle:
			Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.Idle);
			break;
		case Staters.Glitched:
			Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
			break;
		case Staters.InCombatIdle:
			Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
			break; 
		case Staters.Hurting:
			Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
			break; 
		case Staters.Shockwaving:
			Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
			break; 
		case Staters.Ending:
			Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
			break; 
		}
	}
	void ShockwavingM()
	{ 
		// Once Time.time passes the end time in slot 0, the attack stops and the head goes back to
		// Idle.
		if (Time.time > Values[0].ParamValue)
		{
			CurrState = Staters.Idle; 
		}
		else 
		{
			switch(Shockwaver) 
			{
			case StatersShockwaves.Dropping:
				ShockDroppingM(); 
				break; 
			case StatersShockwaves.Rising:
				ShockRisingM(); 
				break; 
			}
		}
	}

	void ShockDroppingM()
	{ 
		// Moves down at slot 10 units per second until the collider bottom reaches arena Y (slot
		// 12) plus the floor offset (slot 11).
		if (collider.bounds.min.y > Values[12].ParamValue + Values[11].ParamValue)
		{
			CurrPos += Vector3.down * (Values[10].ParamValue * Time.deltaTime);
		}
		else
		{
			// At the bottom, Y is synced to the real position, and new rise speed and height are
			// rolled so each bounce differs; then a shockwave spawns.
			CurrPos = new Vector3(CurrPos.x, transform.position.y, CurrPos.z); 

			Values[4].ParamValue = UnityEngine.Random.Range(Values[5].ParamValue, Values[6].ParamValue);
			Values[7].ParamValue = UnityEngine.Random.Range(Values[8].ParamValue, Values[9].ParamValue);

			CreateShockWaveM(); 
			Shockwaver = StatersShockwaves.Rising; 
		}
	}

	void ShockRisingM()
	{ 
		// Example: arena Y 0 and rolled height 3 mean it rises until the collider bottom reaches
		// 3, then drops again.
		if (collider.bounds.min.y < Values[12].ParamValue + Values[7].ParamValue)
		{
			CurrPos += Vector3.up * (Values[4].ParamValue * Time.deltaTime);
		}
		else
		{
			Shockwaver = StatersShockwaves.Dropping; 
		}
	}

	/// <summary>
	/// Example: at Time.time 10 with a duration range of 2–3, the attack ends between 12 and 13.
	/// Result 0 starts rising with new rolls, and 1 starts dropping; any other result keeps the
	/// previous Shockwaver.
	/// </summary>
	public void MakeShockwavingM()
	{
		float Timer = Time.time; 

		Values[12].ParamValue = Manager.PosHandler.BattleArena.transform.position.y; 

		Values[1].ParamValue = Timer; 
		Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[2].ParamValue, Values[3].ParamValue); 

		int Holder = Trackingtong.RandomizerMethod(2, 0, 4000, 0);
		switch (Holder)
		{
		case 0:
			Values[4].ParamValue = UnityEngine.Random.Range(Values[5].ParamValue, Values[6].ParamValue);
			Values[7].ParamValue = UnityEngine.Random.Range(Values[8].ParamValue, Values[9].ParamValue);
			Shockwaver = StatersShockwaves.Rising;
			break; 
		case 1:
			Shockwaver = StatersShockwaves.Dropping; 
			break; 
		}

		Manager.ReduceMomory(Values[13].ParamValue); 

		CurrState = Staters.Shockwaving; 
	}


	void SizerM()
	{
		switch (FacingDirection)
		{
		case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
			SizeLerperM(FrontSizer); 
			break; 
		case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
			SizeLerperM(SideSizer); 
			break; 
		case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
			SizeLerperM(SideSizer); 
			break; 
		case PuzzleFightManagerScr.FacingDirections.BackToCamera:
			SizeLerperM(FrontSizer); 
			break;
		}
	}

	/// <summary>
	/// Moves 5% of the remaining gap per frame, not scaled by time: scale 1 toward 2 becomes 1.05,
	/// then 1.0975, and so on.
	/// </summary>
	void SizeLerperM(Vector3 FeedVect)
	{
		Vector3 SizerHolder = transform.localScale; 

		if (SizerHolder != FeedVect)
		{ 
			SizerHolder = Vector3.Lerp(SizerHolder, FeedVect, 0.05f); 
			transform.localScale = SizerHolder; 
		}
	}

	void FloaterPosMakerM()
	{
		if (CurrPos != Vector3.zero)
		{
			Floater.BasePos = CurrPos; 
		}
	}

	void MoveStateDetectM()
	{
		switch (MoveState)
		{
		case PuzzleFightManagerScr.MovingStaters.AtPos:
			break; 
		case PuzzleFightManagerScr.MovingStaters.Moving:
			PosDetectM(); 
			break; 
		}
	}

	void PosDetectM()
	{
		Vector3 Posser = transform.position; 

		// Arrival uses a ±0.05 window on X and Z only; Y is not compared.
		if (Posser.x >=	MovingPos.x - 0.05f && Posser.x <= MovingPos.x + 0.05f)
		{
			if (Posser.z >= MovingPos.z - 0.05f && Posser.z <= MovingPos.z + 0.05f)
			{
				MoveState = PuzzleFightManagerScr.MovingStaters.AtPos; 
			}
		}
	}

	void MakeRottOnDir()
	{
		if (transform.rotation != PlayerS.transform.rotation)
		{
			transform.rotation = PlayerS.transform.rotation; 
		}
	}
	void MakeAnimPlayM()
	{
		switch (FacingDirection)
	 	{
		case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
			MakeAminatorPlayM(FrontAnims[PlayingAnim].Text); 
			break; 
		case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
			MakeAminatorPlayM(LeftSideAnims[PlayingAnim].Text);
			break; 
		case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
			MakeAminatorPlayM(RightSideAnims[PlayingAnim].Text);
			break; 
		case PuzzleFightManagerScr.FacingDirections.BackToCamera:
			break; 
		}
	}

	void EyesAblingM()
	{
		// Eyes show only in Idle, and only the set for the current facing; facing away hides all
		// three.
		if (CurrState != Staters.Idle)
		{
			CheckAbler(FrontEyes, false); 
			CheckAbler(LeftSideEyes, false); 
			CheckAbler(RightSideEyes, false);
		}
		else 
		{
			switch (FacingDirection)
			{
			case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
				CheckAbler(FrontEyes, true);
				CheckAbler(LeftSideEyes, false); 
				CheckAbler(RightSideEyes, false);
				break; 
			case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
				CheckAbler(FrontEyes, false);
				CheckAbler(LeftSideEyes, true); 
				CheckAbler(RightSideEyes, false); 
				break; 
			case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
				CheckAbler(FrontEyes, false); 
				CheckAbler(LeftSideEyes, false); 
				CheckAbler(RightSideEyes, true);
				break; 
			case PuzzleFightManagerScr.FacingDirections.BackToCamera:
				CheckAbler(FrontEyes, false); 
				CheckAbler(LeftSideEyes, false); 
				CheckAbler(RightSideEyes, false);
				break;
			}
		}
	}

	/// <summary>
	/// SetActive is called only when the state actually differs.
	/// </summary>
	void CheckAbler(GameObject Checker, bool Maker)
	{
		if (Checker.activeInHierarchy != Maker)
		{
			Checker.SetActive(Maker); 
		}
	}

	/// <summary>
	/// A new clip starts at the current frame number, so a facing change keeps the animation's
	/// place.
	/// </summary>
	void MakeAminatorPlayM(string Anim)
	{
		if (!Minator.IsPlaying(Anim))
		{
			int Aux = Minator.CurrentFrame; 
			Minator.PlayFromFrame(Anim, Aux); 
		}
	}

	void MakeFaceM()
	{
		Manager.MakeFacingM(ref FacingDirection, PooserState); 
	}

	/// <summary>
	/// Clip index 0 is for Idle and Shockwaving, 1 for Glitched and InCombatIdle, 2 for Hurting and
	/// 3 for Ending.
	/// </summary>
	void AnimsSetterM()
	{
		switch(CurrState)
		{
		case Staters.Idle:
			PlayingAnim = 0; 
			break; 
		case Staters.Glitched:
			PlayingAnim = 1;
			break; 
		case Staters.InCombatIdle:
			PlayingAnim = 1; 
			break; 
		case Staters.Hurting:
			PlayingAnim = 2;
			break; 
		case Staters.Shockwaving:
			PlayingAnim = 0;
			break; 
		case Staters.Ending:
			PlayingAnim = 3; 
			break; 
		}
	}
}
