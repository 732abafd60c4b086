/*
 * Drives a bat that sits at one end of a horizontal span and swoops across it at the player. Start
 * fixes the span from AtPos and Values, and UberM does nothing until the player is found. After
 * that it cycles Idle, Holding and Attacking: a coroutine waits a random delay while the player is
 * in the span, and MakeAttackM plans a path through the player's position. AttackingM then curves
 * the bat along that path, and MakeIdleM flips AtPos so the next swoop runs back the other way.
 * Values is read purely by index, so it must hold at least twelve entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HazardBattyScr : MonoBehaviour
{
	//battys in one room that die, except some that not, that arrive from diffrent locations
	public bool RandomStartY;
	public enum RandomBatty{RandomBatty, NormalBatty};
	public RandomBatty BattyType;
	tk2dSpriteAnimator Minator;

	GameObject PlayerS;
	Explore_Movement Explorer;
	public enum Staters{Idle,Attacking, Holding};
	public Staters CurrState;

	public enum Poosers{AtLeft, AtRight};
	public Poosers AtPos;

	public AnimationCurve ModderCurve;

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	Vector3 StartPos;
	Vector3 TargetPos;
	Vector3 BullsEye;
	Vector3 VelocityCameraSmooth = Vector3.zero;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	float MinX, MaxX, MinY, MaxY;

	void Start () {
		Minator = GetComponent<tk2dSpriteAnimator>();
		// MinY and MaxY both take the placed height, before any random shift below, so the
		// vertical bounds check is centred there.
		MinY = transform.position.y;
		MaxY = transform.position.y;
		switch (BattyType) {

		

		case RandomBatty.RandomBatty:
			//set or not random Y
			if(RandomStartY)
			{
				// Random height within plus or minus Values[0]; with y 3 and Values[0] 0.5 the bat
				// starts between 2.5 and 3.5.
				transform.position = new Vector3 (transform.position.x, Random.Range(transform.position.y-Values[0].ParamValue, transform.position.y+Values[0].ParamValue), transform.position.z);
			}
			//get max and min points
			switch (AtPos)
			{
			// The span, Values[1] wide, extends rightward from a bat at the left end and leftward
			// from one at the right end.
			case Poosers.AtLeft:
				MinX = transform.position.x;
				MaxX = transform.position.x + Values[1].ParamValue;
				
				break;
			case Poosers.AtRight:	
				MinX = transform.position.x -Values[1].ParamValue;
				MaxX = transform.position.x;
				
				break;
			}

			break;
			//normal Batty

		case RandomBatty.NormalBatty:
			//get starting pos
			StartPos = transform.position;
			//get min max
			switch (AtPos)
			{
			case Poosers.AtLeft:
				MinX = transform.position.x;
				MaxX = transform.position.x + Values[1].ParamValue;
				
				break;
			case Poosers.AtRight:	
				MinX = transform.position.x -Values[1].ParamValue;
				MaxX = transform.position.x;
				
				break;
			}
			break;
		}

	}
	
	void Update () {
		UberM ();
	}

	void UberM (){
		if(PlayerS==null){
			PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);
		}else 
		{	//get explore;
			if(Explorer==null){
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}


			//managers
			switch (CurrState)
			{
			case Staters.Idle:
				IdleM ();
				break;
			case Staters.Holding:

				// Holding does nothing here; only WaitToAttack ends it, so only one wait runs at a
				// time.
				break;
			case Staters.Attacking:
				AttackingM ();
				break;
			}

		}

	}

	void AttackingM (){
	
		//oula sten arxi anevenai, 	xtipao ton mexri na ftasei stin lipsi Y stin pithani
		//ix for rand y, ix for random y, maxy min y
		switch (AtPos)
		{
		case Poosers.AtLeft:

			// The swoop has two legs: up to BullsEye.x the Y is blended from StartPos to the
			// player's height, and past it from there to TargetPos.
			if(transform.position.x <TargetPos.x)
			{
				if(transform.position.x<BullsEye.x)
				{				
					MovingLerperM (new Vector3 (TargetPos.x, FloatYValM (StartPos.y,BullsEye.y,StartPos.x, BullsEye.x), transform.position.z));
				}else {
					// Aiming 0.1 past TargetPos lets the eased Lerp actually cross TargetPos.x,
					// which it never would when aimed at it, so the else branch is reached and the
					// attack ends.
					MovingLerperM (new Vector3 (TargetPos.x+.1f, FloatYValM (BullsEye.y,TargetPos.y,BullsEye.x, TargetPos.x), transform.position.z));
				
				}

			}else {
				MakeIdleM ();			
			}


			break;
		case Poosers.AtRight:
			
		
			if(transform.position.x >TargetPos.x)
			{
				if(transform.position.x>BullsEye.x)
				{					
					MovingLerperM (new Vector3 (TargetPos.x, FloatYValM (StartPos.y,BullsEye.y,StartPos.x, BullsEye.x), transform.position.z));
				}else {
					MovingLerperM (new Vector3 (TargetPos.x-.1f, FloatYValM (BullsEye.y,TargetPos.y,BullsEye.x, TargetPos.x), transform.position.z));
				
				}
			}else {
				MakeIdleM ();			
			}

			break;
			

		}
	}


	void MovingLerperM (Vector3 TargetPos)
	{ 
		// Moves a fraction Values[4]*deltaTime of the remaining distance each frame, so the bat
		// slows near the target; with Values[4] 5 at 60 fps it closes about 8% per frame.
		transform.position = Vector3.Lerp (transform.position, TargetPos, Values[4].ParamValue*Time.deltaTime);
	}

	float FloatYValM (float FromY, float ToY, float MinyX, float MaxyX)
	{
		//curving
		float NewY = 0;
		
		switch (AtPos)
		{
		case Poosers.AtLeft:

			// Straight-line Y for the current leg: with MinyX 0, MaxyX 4 and x 2 the fraction is
			// 0.5, so NewY sits midway between FromY and ToY.
			NewY = Mathf.Lerp (FromY,ToY,Mathf.InverseLerp(MinyX, MaxyX, transform.position.x));
			NewY+=Values[5].ParamValue*ModderCurve.Evaluate(Mathf.InverseLerp (MinX, MaxX, transform.position.x));

			break;
			
		case Poosers.AtRight:
			
			NewY = Mathf.Lerp (FromY,ToY,Mathf.InverseLerp(MinyX, MaxyX, transform.position.x));
			// InverseLerp from MaxX to MinX gives 0 at the right end, so a bat starting at the
			// right samples ModderCurve from 0 just like one starting at the left.
			NewY+=Values[5].ParamValue*ModderCurve.Evaluate(Mathf.InverseLerp (MaxX, MinX, transform.position.x));
			break;

		}


		NewY -= Values[11].ParamValue;

		return NewY;
	}
	
	void LerpFromToWhere (float FromX, float ToX, float FromY, float ToY){
		transform.position = new Vector3 (Mathf.Lerp (FromX, ToX, Mathf.InverseLerp (Values[8].ParamValue, Values[9].ParamValue, Time.time)),Mathf.Lerp (FromY,ToY,Mathf.InverseLerp (Values[8].ParamValue, Values[9].ParamValue, Time.time))
		                  +Values[5].ParamValue*ModderCurve.Evaluate(Mathf.InverseLerp(Values[8].ParamValue, Values[9].ParamValue, Time.time)), transform.position.z);
		
	}


	void MakeIdleM()
	{
		switch (AtPos)
		{
		case Poosers.AtLeft:
			// The bat now rests at the opposite end, so the side is flipped for the next attack.
			AtPos = Poosers.AtRight;
			break;
		case Poosers.AtRight:
			AtPos = Poosers.AtLeft;
			break;
		}
		CurrState = Staters.Idle;
	}
	void MakeAttackM ()
	{	//prepare values for attack
		StartPos = transform.position;

		//prepare the end, In the end can be somthing random

		switch (BattyType)
		{
		case RandomBatty.RandomBatty:
			switch (AtPos)
		{
		case Poosers.AtLeft:

			TargetPos = new Vector3 (MaxX, Random.Range (MinY,MaxY), transform.position.z);
			break;
		case Poosers.AtRight:
			
			TargetPos = new Vector3 (MinX, Random.Range (MinY,MaxY), transform.position.z);
			break;
		}
			break;
			//normal
		case RandomBatty.NormalBatty:
			switch (AtPos)
		{
		case Poosers.AtLeft:
			
			TargetPos = new Vector3 (MaxX, StartPos.y, transform.position.z);
			break;
		case Poosers.AtRight:
			
			TargetPos = new Vector3 (MinX, StartPos.y, transform.position.z);
			break;
		}
			break;
		}
		 


		//bullseye for not targeting and hitting the player ghost starting with the height of the Y->path medium
		BullsEye = new Vector3 (PlayerS.transform.position.x, PlayerS.transform.position.y, transform.position.z);

		//prepare times
		Values[8].ParamValue = Time.time;
		Values[9].ParamValue = Values[8].ParamValue + Values[10].ParamValue;

		//change Status
		CurrState = Staters.Attacking;
	}

	void IdleM(){
		//dont let the bat attack if waiting in an exit and that player is there, but if player near change confition
				//start wait for the next
		if(CheckIfPlayerInBounds()){
				// Switching to Holding right after starting the coroutine keeps IdleM from
				// starting another wait next frame.
				StartCoroutine(WaitToAttack ());
				CurrState = Staters.Holding;
		}
	}

	IEnumerator WaitToAttack(){
		// After a random delay between Values[6] and Values[7] the player is checked again; if
		// they left, the bat returns to Idle.
		yield return new WaitForSeconds(Random.Range (Values[6].ParamValue, Values[7].ParamValue));
				if(CheckIfPlayerInBounds())
				{
					MakeAttackM ();
				}else 
				{
					CurrState = Staters.Idle;
				}
	}

	bool CheckIfPlayerInBounds ()
	{
		// The player must be inside the x span shrunk by Values[2] at each end and within
		// Values[3] of the Y band: with MinX 0, MaxX 10 and Values[2] 1, x must lie between 1 and
		// 9.
		if(PlayerS.transform.position.x>=MinX+Values[2].ParamValue){
			if(PlayerS.transform.position.x<=MaxX-Values[2].ParamValue){
				if(PlayerS.transform.position.y>=MinY-Values[3].ParamValue){
					if(PlayerS.transform.position.y<=MaxY+Values[3].ParamValue)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
}
