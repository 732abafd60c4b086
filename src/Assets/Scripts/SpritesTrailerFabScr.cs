/*
 * One pooled trail copy. On enable it takes the current sprite, flips and scale of its manager's
 * target plus a random trail colour. It then fades in, holds for HoldTimer seconds, fades out and
 * returns itself to the pool.
 */
using UnityEngine;

public class SpritesTrailerFabScr : MonoBehaviour
{
	//--Armables--
	public SpritesTrailRenderScr TrailerManager;
	private tk2dSprite Spritter;
	public float AppearSpeed;
	public float DisappearSpeed;
	public float HoldTimer;
	private float MaxTimeHolder;
	public enum Staters{Appearing, Holding, Disappearing};
	public Staters CurrState;

	//-Engine Functions

	void OnEnable ()
	{
		if(Spritter == null)
		{
			Spritter = GetComponent("tk2dSprite") as tk2dSprite;
		}

		// TrailerManager must already be set, which SpritesTrailRenderScr does on the prefab in
		// Awake. The colour starts at alpha 0 so each copy fades in.
		Spritter.Collection = TrailerManager.TargetSpritter.Collection;
		Spritter.SetSprite(TrailerManager.TargetSpritter.CurrentSprite.name);
		Color Holder = TrailerManager.TrailColors[Random.Range(0, TrailerManager.TrailColors.Length)];
		Spritter.color = new Color(Holder.r, Holder.g, Holder.b, 0);
		transform.localScale = TrailerManager.TargetObjtSizer;
		Spritter.scale = TrailerManager.TargetSprtSizer;
		Spritter.FlipX = TrailerManager.TargetSpritter.FlipX;
		Spritter.FlipY = TrailerManager.TargetSpritter.FlipY;
		CurrState = Staters.Appearing;
	}

	// Update is called once per frame
	void Update ()
	{
		switch(CurrState)
		{
		case Staters.Appearing :
			AppearingM();
			break;
		case Staters.Holding :
			HoldingM();
			break;
		case Staters.Disappearing :
			DisappearingM();
			break;
		}
	}

	//-Created Functions

	void DisappearingM ()
	{
		Color Holder = Spritter.color;

		if(Holder.a > 0)
		{
			Holder.a -= DisappearSpeed;
			Spritter.color = Holder;
		}
		else
		{
			// Once fully transparent, the copy goes back to the pool for reuse.
			ObjectPool.Recycle(transform);
		}
	}

	void HoldingM ()
	{
		if(Time.time > MaxTimeHolder)
		{
			CurrState = Staters.Disappearing;
		}
	}

	void AppearingM ()
	{
		Color Holder = Spritter.color;

		// Alpha rises by AppearSpeed per frame, not scaled by time. With 0.25 it reaches 1 after
		// four frames, and the hold starts on the fifth.
		if(Holder.a < 1)
		{
			Holder.a += AppearSpeed;
			Spritter.color = Holder;
		}
		else
		{
			MaxTimeHolder = Time.time + HoldTimer;
			CurrState = Staters.Holding;
		}
	}

}
