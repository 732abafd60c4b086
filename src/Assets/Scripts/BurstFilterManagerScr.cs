/*
 * Fades a full-screen filter sprite in and out according to the player's fight and experience
 * states. Each Update first finds the player by the "Player" tag if it is not yet cached. Once the
 * player is known, StateSetterM picks the target state and the switch drives the fade.
 * InitializerM zeroes the sprite's alpha, enables the "SecondaryCamera" and activates the filter
 * before fading in, while a finished fade-out switches both off again. MakeColorM does one lerp
 * step per call and reports when alpha is within ThreshDetect of its goal.
 */
using UnityEngine;

public class BurstFilterManagerScr : MonoBehaviour
{
	public tk2dSprite Filter;
	public float TargetOppacity;
	public float LerpSpeed;
	public float ThreshDetect;
	private Explore_Movement Explorer;
	
	public enum Staters { FadingIn, Holding, FadingOut, Idle };
	public Staters CurrState;
	
	public bool SpecialCase;
	
	void OnStart()
	{
		CurrState = Staters.Idle;
	}
	
	void Update()
	{
		if(Explorer == null)
		{
			if(GameObject.FindWithTag("Player") )
				Explorer = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
		}
		else
		{
			StateSetterM();
			
			switch(CurrState)
			{
				case Staters.FadingIn:
				
					// Holding is entered once alpha is within ThreshDetect of TargetOppacity; e.g.
					// with target 0.6 and threshold 0.05, any alpha from 0.55 to 0.65 counts.
					if(MakeColorM(TargetOppacity) )
						CurrState = Staters.Holding;
				break;
				
				case Staters.Holding:
					
					//Does nothing.
				break;
				
				case Staters.FadingOut:
					// The state stays FadingOut afterwards, so these calls repeat each frame until
					// InitializerM starts a new fade-in.
					if(MakeColorM(0) )
					{
						GameObject.FindGameObjectWithTag("SecondaryCamera").camera.enabled = false;
						Filter.gameObject.SetActive(false);
					}
				break;
			}
		}
	}
	
	void StateSetterM()
	{
		// The CurrState guards keep each branch from restarting a running fade: InitializerM runs
		// only when not already fading in or holding, and FadingOut is set only when not idle or
		// already fading out.
		if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
		{
			if(!SpecialCase)
			{
				if(Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting)
				{
					if(CurrState != Staters.Idle && CurrState != Staters.FadingOut)
						CurrState = Staters.FadingOut;
				}
				else
				{
					if(Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting && CurrState != Staters.FadingIn && CurrState != Staters.Holding)
					{
						InitializerM();
					}
				}
			}
			else
			{
				tk2dSpriteAnimator StateMin = Explorer.gameObject.GetComponent<tk2dSpriteAnimator>();
				
				// With SpecialCase set, the filter shows while bursting or under manual control,
				// as long as neither of the player's first two animations is playing.
				if( (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.ManualControl) && ( (!StateMin.IsPlaying(Explorer.Anims[0].Text) ) && (!StateMin.IsPlaying(Explorer.Anims[1].Text) ) ) )
				{
					if(CurrState != Staters.FadingIn && CurrState != Staters.Holding)
						InitializerM();
				}
				else
				{
					if(CurrState != Staters.Idle && CurrState != Staters.FadingOut)
						CurrState = Staters.FadingOut;
				}
			}
		}
		else if(Explorer.Over_State == Explore_Movement.Player_States.Other)
		{
			// Outside fighting, the player's PlayerExperienceTracker decides, and only its
			// IntroMaking and Selecting states show the filter.
			PlayerExperienceTracker MyTrack = Explorer.gameObject.GetComponent<PlayerExperienceTracker>();
			
			if(MyTrack.CurrState == PlayerExperienceTracker.Staters.IntroMaking || MyTrack.CurrState == PlayerExperienceTracker.Staters.Selecting)
			{
				if(CurrState != Staters.FadingIn && CurrState != Staters.Holding)
					InitializerM();
			}
			else
			{
				if(CurrState != Staters.Idle && CurrState != Staters.FadingOut)
					CurrState = Staters.FadingOut;
			}
		}
		else
		{
			if(CurrState != Staters.Idle && CurrState != Staters.FadingOut)
				CurrState = Staters.FadingOut;
		}
	}
	
	void InitializerM()
	{
		Color X = Filter.color;
		X = new Color(X.r, X.g, X.b, 0);
		Filter.color = X;
		Filter.SortingOrder = 1;
		
		GameObject.FindGameObjectWithTag("SecondaryCamera").camera.enabled = true;
		Filter.gameObject.SetActive(true);
		
		CurrState = Staters.FadingIn;
	}
	
	bool MakeColorM(float ToMake)
	{
		bool FinalChecker = false;
		Color X = Filter.color;
		
		// Lerp moves a fixed fraction LerpSpeed of the remaining gap per call; from 0 toward 0.6
		// at speed 0.1 gives 0.06, then 0.114. Alpha only approaches the target, so ThreshDetect
		// supplies the stopping condition.
		X = new Color(X.r, X.g, X.b, Mathf.Lerp(X.a, ToMake, LerpSpeed) );
		Filter.color = X;
		
		if(X.a >= ToMake - ThreshDetect && X.a <= ToMake + ThreshDetect)
			FinalChecker = true;
			
		return FinalChecker;
	}
}
