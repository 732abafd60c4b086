using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Follows HeadObjt while Idle. MakeAttackPreppingM and then MakeAttackingM drive an attack from
/// outside. Values[0] is a shared deadline: the speed change while idle, the end of prep, then the
/// switch to the inward launch.
/// </summary>
public class FinalGregPieceScr : MonoBehaviour {

	public enum Staters
	{
		Idle,
		AttackPrepping,
		AttackHolding,
		Attacking
	}
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/*
0 -
1 - 
2 - FLOAT MoveSpeed
3 - FLOAT MoveSpeedMin
4 - FLOAT MoveSpeedMax
5 - FLOAT SpeedTimeMin
6 - FLOAT SpeedTimeMax
7 - FLOAT PrepTimeMin
8 - FLOAT PrepTimeMax
9 - FLOAT LaunchOffset - Distance away from Greg in which the pieces position themselves before coming in for the swell
10 - FLOAT PrepRotate - How much in Z the piece rotates during its prepping phase
11 - FLOAT LaunchSpeed - Speed in which the pieces swell towards Greg
12 - FLOAT AttackHoldTime - The time in seconds that the pieces will sit in AttackHolding for before completely resetting and going back to their mings
13 - FLOAT AttackHitRadius - Since the pieces titself are never very close to Greg's actually dick DICK DICK DICK DICK I mean actual body, (They move to an offset position from it so they seem dickettacthedtchd) we require a radius check in order to determine if they've successfully hit MrStitches or not.
*/
	
	public List<StringsBuilder> UnflippedAnims = new List<StringsBuilder>();
	/*
Gregpart attacking 1
Gregpart attacking 2
	*/
	public List<StringsBuilder> FlippedAnims = new List<StringsBuilder>();
	/*
Gregpart attacking 1 flipped
	*/
	public GameObject MrStitches;
	public GameObject HeadObjt;
	tk2dSprite HeadSpritter;
	public Vector3 UnflippedFollowingOffset;
	public Vector3 FlippedFollowingOffset;
	tk2dSprite Spritter;
	tk2dSpriteAnimator Minator;
	GameObject PlayerS;
	int PlayingAnim;
	public bool BackAtUnflipped;
	public Vector3 StitchDirOffset;
	Vector3 StartPrepPos;
	public bool IsTorso;
	public Staters CurrState;
	public bool Hitted;

    void Start()
	{
		// PlayerS must be found here, because AttackingM uses its renderer.
		Trackingtong.PlayerFindingMethod2(ref PlayerS);
		// The collider stays off while following and is only enabled when an attack starts.
		collider.enabled = false;
		transform.position = HeadObjt.transform.position + UnflippedFollowingOffset;
		HeadSpritter = HeadObjt.GetComponent<tk2dSprite>();
		PlayingAnim = 0;
		Spritter = GetComponent<tk2dSprite>();
		Minator = GetComponent<tk2dSpriteAnimator>();
		Values[2].ParamValue = Random.Range(Values[3].ParamValue, Values[4].ParamValue); //Gets the initial random speed
		Values[0].ParamValue = Time.time + Random.Range(Values[5].ParamValue, Values[6].ParamValue); //Gets the time for the initial random speed
	}

	void Update () 
	{
		// Runs before the state switch, so while Idle the flip copied from the head is already set
		// when HeadFollowingM picks the offsets.
		SpritterAndAnimManagerM(); //Ay caramba Controls the flipping and anims of this shit wierd how the parent handles this and not the damn child
		
		switch (CurrState)
		{
		case Staters.Idle:
			HeadFollowingM(); //Follows the piece of game object
		break;
		
		case Staters.AttackPrepping:
			AttackPreppingM(); //Titself into a position and some rotation for attacting
		break;
		
		case Staters.AttackHolding:
		// Nothing happens here. The piece leaves this state only through MakeAttackingM.
		break;
		
		case Staters.Attacking:
			AttackingM(); //piece goes towards the fokin player man
		break;
		}
	}
	
	void AttackingM() //mine is slightly differnet than the other lower pieces due to it having a part that isn't just clipping into greg, it goes in either direction during attck
	{	
		// Values[0] is now plus AttackHoldTime. Before it, the piece drifts against
		// StitchDirOffset at half LaunchSpeed. After it, it moves along StitchDirOffset at full
		// speed, e.g. 5 then 10 units/s for LaunchSpeed 10.
		if (Time.time > Values[0].ParamValue) //If among the first part of the launch go towards the player
		{
			transform.Translate(StitchDirOffset * Values[11].ParamValue * Time.deltaTime, Space.World);
		}
		else //else go towards greg
		{
			transform.Translate(-StitchDirOffset * (Values[11].ParamValue * 0.5f) * Time.deltaTime, Space.World);
		}
		
		float DistToGreg = 0; //Checks to see if the piece is close enough to Greg to hurt him
			// Measured in the xy plane only, so z layering never prevents a hit.
			DistToGreg = Vector3.Distance(new Vector3(transform.position.x, transform.position.y, 0), new Vector3(MrStitches.transform.position.x, MrStitches.transform.position.y, 0));
		if (Hitted == false)
		{
			DistToGreg = Vector3.Distance(new Vector3(transform.position.x, transform.position.y, 0), new Vector3(MrStitches.transform.position.x, MrStitches.transform.position.y, 0));
			// Hitted limits this to one hit per attack.
			if (DistToGreg <= Values[13].ParamValue && Hitted == false)
			{
				if (MrStitches.GetComponent<MrStitchesSackFigthScr>().CurrState != MrStitchesSackFigthScr.Staters.BeingPushed)
				{
				MrStitches.GetComponent<MrStitchesSackFigthScr>().CurrState = MrStitchesSackFigthScr.Staters.BeingPushed; //THEM DARE BE HITTING HIS DICK STRAIGHT DEAD AY than they are when you use the component method you fool
				}
					
					// The player's renderer is forced visible on a hit.
					if (PlayerS.renderer.enabled == false)
					{
						PlayerS.renderer.enabled = true;
					}
				Hitted = true;
			}
		}
		else
		{
			// After the hit, the piece returns to Idle once it is farther than LaunchOffset from
			// MrStitches. The rotation and animation index are reset as it does.
			if (DistToGreg > Values[9].ParamValue) //Or if it's far enough away it resets, because it can't attack more than once AYYA WHAJHAJAHJAJWEB
			{
				PlayingAnim = 0; 
				transform.rotation = Quaternion.Euler(Vector3.zero); 
				CurrState = Staters.Idle;
			}
		}
	}
	public void MakeAttackingM()
	{
		// Prep placed the piece at MrStitches + StitchDirOffset*LaunchOffset. After this flip, the
		// drift in AttackingM first carries it further out, then back through him. The flip
		// persists, so the next prep places it on the opposite side.
		StitchDirOffset *= -1;
		PlayingAnim = 1;
		// As a trigger, the collider reports contact without physically pushing anything.
		collider.isTrigger = true; //just so these things can't kill greg
		collider.enabled = true;
		// Values[0] now marks when the outward drift ends and the inward launch begins.
		Values[0].ParamValue = Time.time + Values[12].ParamValue; //THE ATTACK HOLD TIME THAT SHIT GONNA BE HELD FOR THE WHOLE TIME NAAAAA msdhfasjhldfjlSDFJLaSDFj
		CurrState = Staters.Attacking;
	}
	
	void AttackPreppingM()
	{
		float Timer = Time.time; //GOTTA GET EM A TIMAH
			
		// When the prep deadline passes, the piece holds in place until MakeAttackingM is called.
		if (Timer > Values[0].ParamValue)
		{
			CurrState = Staters.AttackHolding; //Done, move back to waiting outside of bounds
		}
		else //Else expand and pull upwards and deduncen baby
		{
			// Runs 0 at the prep start (Values[1]) to 1 at the deadline (Values[0]). For example,
			// start 10, end 12, now 11 gives 0.5.
			float InverseLerpHelper = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Timer); //nanana goin from 1 to 0
			// Recomputed every frame from MrStitches' current position, so the target tracks him
			// while prepping.
			Vector3 Placement = MrStitches.transform.position + (StitchDirOffset * Values[9].ParamValue); //where it's centering itself, HOORAY for Values
			transform.rotation = Quaternion.Euler(Vector3.Lerp(Vector3.zero, new Vector3(0, 0, Values[10].ParamValue), InverseLerpHelper));
				
			// Starts from StartPrepPos, captured in MakeAttackPreppingM, so the move always begins
			// where Idle left the piece.
			transform.position = Vector3.Lerp(StartPrepPos, Placement, InverseLerpHelper);
				
				// Faces according to which side of MrStitches the target lies on.
				if (Placement.x > MrStitches.transform.position.x)
				{
					Spritter.FlipX = false;
				}
				else
				{
					Spritter.FlipX = true;
				}
		}
    }
	
	public void MakeAttackPreppingM(GameObject MrStitchers) //brbbrbrbrbrbr these sort of ones are just theu for attckting it looks wierd but understeand it
	{
		MrStitches = MrStitchers;
		// Values[1] holds the prep start time and Values[0] its end, for the InverseLerp in
		// AttackPreppingM.
		StartPrepPos = transform.position;
		Values[1].ParamValue = Time.time;
		// For example, PrepTime 1 to 2 puts the end 1 to 2 seconds from now.
		Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[7].ParamValue, Values[8].ParamValue); //Hooray
		CurrState = Staters.AttackPrepping;
	}

	void HeadFollowingM()
	{
		
		bool BoolShortCircut = true; //This comparison whatever boolean the flipped version or unflipped version of the semation of positions when moving after the head tm yo
		
		SpeedChangerM(); //Controls speed of the piece taath iternal following of teh head DADADADA
		
		Vector3 HeadPos = HeadObjt.transform.position; //GOTS TO SETUP BROTA, SIMILAR TO MON COMBAT I KENOW IT'SA BORINGA
		Vector3 PlacementHoldsV = HeadPos;
		// Only x and y come from the flip-specific offset. z is set separately below.
		if (Spritter.FlipX == false) //DEFINES FLIPPED POSITIONS
		{
			PlacementHoldsV += new Vector3(UnflippedFollowingOffset.x, UnflippedFollowingOffset.y, 0);
		}
		else
		{
			PlacementHoldsV += new Vector3(FlippedFollowingOffset.x, FlippedFollowingOffset.y, 0);
		}
		bool FlipBoolShortCirkut = BackAtUnflipped; //FOR SOME PIECES HSIT JST BETTER WHEN THEY ARE BEHIND THE HEAD ORRR INFRONT OF IT
		
		// BackAtUnflipped chooses behind or in front. Both flip states use
		// UnflippedFollowingOffset.z, with the sign swapped.
		if (FlipBoolShortCirkut == false)
		{
			if (Spritter.FlipX == false)
				{
					PlacementHoldsV = new Vector3(PlacementHoldsV.x, PlacementHoldsV.y, HeadPos.z - UnflippedFollowingOffset.z);
				}
				else
				{
					PlacementHoldsV = new Vector3(PlacementHoldsV.x, PlacementHoldsV.y, HeadPos.z + UnflippedFollowingOffset.z);
				}
		}
		else if (FlipBoolShortCirkut == BoolShortCircut)
		{
			if (Spritter.FlipX == false)
				{
					PlacementHoldsV = new Vector3(PlacementHoldsV.x, PlacementHoldsV.y, HeadPos.z + UnflippedFollowingOffset.z);
				}
				else
				{
					PlacementHoldsV = new Vector3(PlacementHoldsV.x, PlacementHoldsV.y, HeadPos.z - UnflippedFollowingOffset.z);
				}
		}
		
		if (IsTorso == true) //The torso tends to be in front no matter wat
		{
			// The torso overrides z to 0.05 past the head, whatever the flags say.
			PlacementHoldsV = new Vector3(PlacementHoldsV.x, PlacementHoldsV.y, HeadPos.z + 0.05f);
		}
		
		// Values[2] is a fraction of the gap closed per frame, not scaled by deltaTime. For
		// example, 0.1 closes 10% of the distance each frame.
		PlacementHoldsV = Vector3.Lerp(transform.position, PlacementHoldsV, Values[2].ParamValue); //LOERPIN HE POSITION
		
		transform.position = PlacementHoldsV; //AANDF FOR AYNCG COMPLETION
	}
	
	void SpeedChangerM()
	{
		// When the deadline passes, a new random fraction is picked and a new deadline set from
		// the SpeedTime range.
		if (Time.time > Values[0].ParamValue) //DIDN'T YOU KNOW THE SPEED WAS EVER CHNAGING HOW WEIRD HAHAHAH that doesn't rhymne what what
		{
			Values[2].ParamValue = Random.Range(Values[3].ParamValue, Values[4].ParamValue);
			Values[0].ParamValue = Time.time + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
		}
	}
	
	void SpritterAndAnimManagerM()
	{
		bool BoolShortCircut = true;
		
		// The flip is copied from the head only while Idle. During prep, AttackPreppingM sets it.
		if (CurrState == Staters.Idle)
		{
			Spritter.FlipX = HeadSpritter.FlipX; //MAkes the flip what ebver the head is, no matter hat even when hightly attacking
		}
		
		// PlayingAnim indexes both lists, so each list needs an entry for every index used: 0
		// while idle, 1 while attacking.
		if (Spritter.FlipX == false)
		{
			Trackingtong.MakeAnimPlay(Minator, UnflippedAnims[PlayingAnim].Text);
		}
		else if (Spritter.FlipX == BoolShortCircut)
		{
			Trackingtong.MakeAnimPlay(Minator, FlippedAnims[PlayingAnim].Text);
		}
	}
	
}
