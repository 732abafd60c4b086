/*
 * Controls a pooled burst particle effect. On enable it restarts the BaseSystems and stops the
 * twinkle systems. While Active it watches the player, and once the burst ends it stops the base
 * systems and waits AfterBurstTime before returning itself to ObjectPool. PlayBeatParticler is
 * public so other code can trigger twinkles, which start only while Active and the player is
 * bursting.
 */
using UnityEngine;

public class BurstKiFabManagerScr : MonoBehaviour
{
	public ParticleSystem[] BaseSystems;
	public ParticleSystem[] TwinkleSystem;
	
	private Explore_Movement Explorer;
	
	public float AfterBurstTime;
	private float MaxTimeHolder;
	
	public enum Staters { Active, AwaitingRecicle };
	public Staters CurrState;
	
	// Use this for initialization
	void OnEnable ()
	{
		if(Explorer == null)
			Explorer = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
		
		for(int i = 0; i < BaseSystems.Length; i++)
		{
			BaseSystems[i].Stop();
			// Stop then Clear removes particles left from a previous pooled use before Play
			// restarts the base system.
			BaseSystems[i].Clear();
			BaseSystems[i].Play();
		}
		
		for(int i = 0; i < TwinkleSystem.Length; i++)
		{
			TwinkleSystem[i].Stop();
			TwinkleSystem[i].Clear();
		}
		
		CurrState = Staters.Active;
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(CurrState)
		{
			case Staters.Active:
			
				ActiverM();
			break;
			
			case Staters.AwaitingRecicle:
			
				AfterBursterM();
			break;
		}
	}
	
	public void PlayBeatParticler()
	{
		if(CurrState == Staters.Active)
		{
			if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting)
			{
				for(int i = 0; i < TwinkleSystem.Length; i++)
				{
					if(!TwinkleSystem[i].isPlaying)
						TwinkleSystem[i].Play();
				}
			}
		}
	}
	
	void AfterBursterM()
	{
		if(Time.time > MaxTimeHolder)
			ObjectPool.Recycle<Transform>(transform);
	}
	
	void ActiverM()
	{
		tk2dSpriteAnimator StateMin = Explorer.gameObject.GetComponent<tk2dSpriteAnimator>();
		
		// The && binds tighter than ||, so this fires when the player is no longer fighting at
		// all. It also fires when the player is neither bursting nor under manual control while
		// one of the first two animations plays.
		if( (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting && Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.ManualControl ) && (StateMin.IsPlaying(Explorer.Anims[0].Text) || StateMin.IsPlaying(Explorer.Anims[1].Text) ) || (Explorer.Over_State != Explore_Movement.Player_States.Fighting) )
		{
			for(int i = 0; i < BaseSystems.Length; i++)
			{
				BaseSystems[i].Stop();
			}
			
			// Example: AfterBurstTime 2 set at time 10 recycles the object after time 12.
			MaxTimeHolder = Time.time + AfterBurstTime;
			
			CurrState = Staters.AwaitingRecicle;
		}
	}
}
