using UnityEngine;
using System.Collections.Generic;

public class FinalTBurScr : MonoBehaviour {

	public enum Staters
	{
	MovingToPos,
	AtPos,
	AwaitingArrival
	}
	
	public GameObject MrStitches;
	
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	/*
0 MovingF
1 IdleF
	*/
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/*
0 FLOAT TimerHolder
1 FLOAT DustTimer
2 FLOAT DusterDelay
3 FLOAT MoveSpeed
4 FLOAT PosStop
5 FLOAT AwatingArrivalHoldTime
	*/
	
	tk2dSprite Spritter;
	tk2dSpriteAnimator Minator;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public Component RightDuster;
	public Vector3 DusterVect;
	
	public Staters CurrState;

	void Start ()
	{
		// The pool must exist before DustingM calls Spawn.
		ObjectPool.CreatePool(RightDuster); //muct put this in or it goes tits upu
		Spritter = GetComponent<tk2dSprite>();
		Minator = GetComponent<tk2dSpriteAnimator>();
		CurrState = Staters.MovingToPos;
	}

	void Update ()
	{
		UberM();
	}
	
	void UberM()
	{
	switch (CurrState)
	{
	case Staters.MovingToPos:
		MovingToPosM();
	break;
		
	case Staters.AwaitingArrival:
		AwaitingArrivalM();
	break;
		
	case Staters.AtPos:
	break;
	}
	}
	
	void AwaitingArrivalM()
	{
		// Values[0] here is the hold deadline set on arrival, the same slot DustingM used as its
		// dust timer.
		if (Time.time > Values[0].ParamValue) //hold YES LETS JUST TAKE EVERY NECESSARY BREAK PLEASE
		{
			CurrState = Staters.AtPos;
		}
	}
	
	void MovingToPosM() //Strolls towadrs final x position, flipping animation when doing so
	{
		// Values[4] is an absolute world x. The object walks left until it is at or past it.
		if (transform.position.x <= Values[4].ParamValue) //Got there brah
		{
			Values[0].ParamValue = Time.time + Values[5].ParamValue;
			Minator.Play(Anims[1].Text);
			CurrState = Staters.AwaitingArrival;
		}
		else
		{
			transform.Translate(Vector3.left * Values[3].ParamValue * Time.deltaTime);
			Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
			DustingM();
		}
	}
	
	void DustingM()
	{
		// For example, DusterDelay 0.2 spawns up to 5 dust puffs per second while walking.
		if (Time.time > Values[0].ParamValue) //Dust time hays dominus
		{
			ObjectPool.Spawn(RightDuster, transform.position + DusterVect);
			Values[0].ParamValue = Time.time + Values[2].ParamValue;
		}
	}
}
