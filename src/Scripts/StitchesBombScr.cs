/*
 * Update replays the animation for CurrState every frame through MakeAnimPlay; outside code enters
 * IdleOff and Exploding. IdleOff starts an arm timer on its first frame and switches to IdleOn
 * when it runs out. Exploding hooks the animator's completion callback so the object deactivates
 * when the clip ends. OnEnable clears the callback, the timer and the state, so a reused bomb
 * starts over as Placed.
 */
using UnityEngine;
using System.Collections.Generic;

public class StitchesBombScr : MonoBehaviour
{
	//Anims[0] off, Anims[1] on, Anims[2] explosion. Values[0] time it takes to arm once Cereza let it go.
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	private tk2dSpriteAnimator Minator;
	private float ArmTime;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public Staters CurrState;
	public enum Staters
	{
		Placed, IdleOff, IdleOn, Exploding
	}

	void OnEnable()
	{
		if (Minator == null)
		{
			Minator = GetComponent<tk2dSpriteAnimator>();
		}
		Minator.AnimationCompleted = null;
		ArmTime = 0;
		CurrState = Staters.Placed;
	}

	void Update()
	{
		switch (CurrState)
		{
			case Staters.Placed:
				Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
				break;
			case Staters.IdleOff:
				IdleOffM();
				break;
			case Staters.IdleOn:
				Trackingtong.MakeAnimPlay(Minator, Anims[1].Text);
				break;
			case Staters.Exploding:
				ExplodingM();
				break;
		}
	}

	private void IdleOffM()
	{
		//Cereza just let it go, it arms itself after a while
		if (ArmTime == 0)
		{
			// A value of 0 means not started (OnEnable sets it), so the deadline is fixed once, on
			// the first IdleOff frame.
			ArmTime = Time.time + Values[0].ParamValue;
		}
		Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
		if (Time.time > ArmTime)
		{
			CurrState = Staters.IdleOn;
		}
	}

	private void ExplodingM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
		Minator.AnimationCompleted = ExplodedDelgator;
	}

	private void ExplodedDelgator(tk2dSpriteAnimator Aminator, tk2dSpriteAnimationClip Clipper)
	{
		Minator.AnimationCompleted = null;
		gameObject.SetActive(false);
	}
}
