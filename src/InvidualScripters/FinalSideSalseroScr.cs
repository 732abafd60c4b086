using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Rises, waits, then waits for the player's Fighting state, plays the raise animation and blows
/// MrStitches from XStart to XEnd. Afterwards it sinks and deactivates. Values[0] is a deadline
/// reused by each timed state.
/// </summary>
public class FinalSideSalseroScr : MonoBehaviour {

	public FinalFightSalseroScr Manager;
	tk2dSprite Spritter;
	tk2dSpriteAnimator Minator;
	GameObject MrStitches;
	public ParticleSystem Particler;
	
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	/*
0 MrSalseroIdle
1 MrSalserrRais
2 MrSalseroBlowing
	*/
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/*
0 -
1 -
2 FLOAT RiseSpeed
3 FLOAT RisenY
4 FLOAT RiseHoldTime
5 FLOAT BlowTime
6 FLOAT XStart
7 FLOAT XEnd
8 FLOAT AttackStopHoldTime
*/
	
	public enum Staters
	{
		Rising,
		RiseHolding,
		AttackHolding,
		Blowing,
		AfterAttackHold,
		Descending,
		Done,
		BlowPrepping
	}
	public Staters CurrState;
	float BaseY;
	public bool Hitted;

	void Start ()
	{
		// BaseY is the resting height that DescendingM returns to.
		BaseY = transform.position.y;
		Spritter = GetComponent<tk2dSprite>();
		Minator = GetComponent<tk2dSpriteAnimator>();
		MrStitches = Manager.MrStitches;
		// Stopped and cleared so no particles show until blowing starts.
		Particler.Stop();
		Particler.Clear();
		Minator.Play(Anims[0].Text); //AYO
		CurrState = Staters.Rising;
	}

	void Update ()
	{
		UberM(); //Uber ham paco
	}
	
	void UberM()
	{
	switch (CurrState)
	{
	case Staters.Rising:
		RisingM();
	break;
	
	case Staters.RiseHolding:
		RiseHoldingM();
	break;
	
	case Staters.AttackHolding:
		AttackHoldingM();
	break;
	
	case Staters.BlowPrepping:
		BlowPreppingM();
	break;
	
	case Staters.Blowing:
		BlowingM();
	break;
	
	case Staters.AfterAttackHold:
		AfterAttackHoldM();
	break;
	
	case Staters.Descending:
		DescendingM();
	break;
	
	case Staters.Done:
	break;
	}
	}
	
	void DescendingM()
	{
		// This checks after moving, so the final y can sit up to one frame's step below BaseY.
		if (transform.position.y < BaseY) //Once it's descended to the point Where it started...
		{
			CurrState = Staters.Done; //It's completed FyI
			gameObject.SetActive(false); //And now it goes AWAY HAKAKHAHAKAHSAKSAKJSAKJFSGBIYXFEU
		}
		else //Else descending
		{
			transform.Translate(-Vector3.up * Values[2].ParamValue * Time.deltaTime);
		}
	}
	
	void AfterAttackHoldM()
	{
		if (Time.time > Values[0].ParamValue) //wait for the timar afyter the POUFF to start decending
		{
			CurrState = Staters.Descending;
		}
	}
	
	void BlowingM()
	{
		float Timer = Time.time;
		
		if (Timer > Values[0].ParamValue)
		{
		Particler.Stop();
		
			// The sprite is toggled, so it is reversed relative to whatever it was.
			MrStitches.GetComponent<MrStitchesSackFigthScr>().CurrState = MrStitchesSackFigthScr.Staters.FinalDefeated; //MRSTIYCHEDS WAS DAS DEFEATED
			tk2dSprite MrSprittah = MrStitches.GetComponent<tk2dSprite>(); //Flip
			MrSprittah.FlipX = !MrSprittah.FlipX;
			Minator.Play(Anims[0].Text); //WE'RE BACK TO IDOING YA BLOWOFF YEAAAH FR eshawdqgbherqfweruh
			Values[0].ParamValue = Time.time + Values[8].ParamValue; //A now after-attack attack time CALLED THE HOLD ICWUM
			Manager.Explorer.left = true;
			Manager.Explorer.right = false;
			CurrState = Staters.AfterAttackHold; //UGH WASTE OF A FLOAT
		}
		else
		{
			if (Hitted == true)
			{
			// Values[1] is the hit time from MrStitchesHitM and Values[0] the blow end. A hit at
			// 5, end at 7, now 6 puts him halfway from XStart to XEnd. Without a hit he is never
			// pulled, but the blow still ends.
			float InverseLerper = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Timer);
			
			Vector3 SetVector = MrStitches.transform.position; //PULLIPN HIM
			MrStitches.transform.position = new Vector3(Mathf.Lerp(Values[6].ParamValue, Values[7].ParamValue, InverseLerper), SetVector.y, SetVector.z); //THIS TIME AROOUND THOUGH BACKWARDS PULLIN
			}
		}
	}
	
	public void MrStitchesHitM()
	{
		Values[1].ParamValue = Time.time; //Sets et othe time he was hot AH also only ever called by the manager when MrStitches hAS BEEN HIIITTTT
		Manager.MrStitches.GetComponent<MrStitchesSackFigthScr>().CurrState = MrStitchesSackFigthScr.Staters.BeingPushed; //JUST CAN'T I HAVE HIS X IN THE MANAGER AHHHHH
		Manager.Explorer.Over_State = Explore_Movement.Player_States.Interacting; //THEY FGELT SO Bad and up
		// XStart is overwritten with his x at the moment of the hit, so the pull starts where he
		// was.
		Values[6].ParamValue = MrStitches.transform.position.x; //GETS THE TARGET X START TO PULLIN THIS ONE IS SET TO THROW MrStitches ACROSSS THE SCREEN'S HEIGHT THE DICKETHTW
		Hitted = true;
	}
	
	void BlowPreppingM()
	{
		// Assigned every frame while prepping. Assignment replaces any earlier handler, so only
		// this one runs when the raise animation completes.
		Minator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(PreppingDelgator);
	}
	
	void PreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		// The blowing deadline is now plus BlowTime.
		Values[0].ParamValue = Time.time + Values[5].ParamValue;
		Minator.Play(Anims[2].Text);
		Particler.Play();
		CurrState = Staters.Blowing;
	}

	void AttackHoldingM()
	{
		if (Manager.Explorer.Over_State == Explore_Movement.Player_States.Fighting) //Whenever MrStitches is ready to kick its ass...
		{
			Minator.Play(Anims[1].Text);
			CurrState = Staters.BlowPrepping;
		}
	}

	void RiseHoldingM()
	{
		if (Time.time > Values[0].ParamValue) //Blow facing a time period
		{
			CurrState = Staters.AttackHolding;
		}
	}

	
	void RisingM()
	{
	// Values[3] is an absolute world y, not a rise height.
	if (transform.position.y > Values[3].ParamValue) //Gone topstar
		{
		Values[0].ParamValue = Time.time + Values[4].ParamValue; //Set this so salser can continue idling for some time
		CurrState = Staters.RiseHolding;
		}
		else //bleh uttherwise rise
		{
		transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
		}
	}
}
