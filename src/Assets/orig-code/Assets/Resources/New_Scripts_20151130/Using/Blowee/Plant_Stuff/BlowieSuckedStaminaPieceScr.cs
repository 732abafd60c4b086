/*
 * Drives one pooled stamina piece from creation to recycling. On enable it checks whether the
 * player is fighting: if not, it recycles itself at once. If so, it targets the enemy the player
 * touched, resets its scale to zero and picks a random target size. In Growing it scales up while
 * already flying toward the target, then keeps flying. When it comes within Values[1] of the
 * target on x and y, it queues a stamina chunk on the enemy's sucking helper and switches to
 * Eaten. In Eaten it shrinks toward zero and returns to the pool.
 */
using UnityEngine;
using System.Collections.Generic;


public class BlowieSuckedStaminaPieceScr : MonoBehaviour
{
	Explore_Movement Explorer;
	tk2dSprite Spritter;
	public float MinSizer = 0.0f;
	public float MaxSizer = 0.0f;
	Vector3 TargetSizer;
	public BlowieSuckingHelperScr SuckManager;
	public GameObject TargetObjt;
	Vector3 StartPos;

	/// <summary>
	/// Index 0 is the fly lerp factor, 1 the arrival tolerance and shrink cutoff, 2 the grow lerp
	/// factor and 3 the shrink lerp factor.
	/// </summary>
	public List< FloatsBuilder > Values = new List<FloatsBuilder>();

	public enum Staters
	{
		Flying,
		Eaten,
		Dead,
		Growing
	}
	public Staters CurrState;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();

	void OnEnable ()
	{
		if(Explorer == null)
		{
			Explorer = Trackingtong.PlayerFindingMethod3 ().GetComponent<Explore_Movement>();
		}

		if(Explorer.Over_State != Explore_Movement.Player_States.Fighting)
		{
			ObjectPool.Recycle (this.transform);
		}
		else
		{
			TargetObjt = Explorer.TouchedEnemy;

			// If the enemy has no helper, SuckManager keeps whatever value it already holds, such
			// as the one the helper wrote onto the prefab.
			if(TargetObjt.GetComponent< BlowieSuckingHelperScr >())
			{
				SuckManager = TargetObjt.GetComponent< BlowieSuckingHelperScr >();
			}

			StartPos = this.transform.position;

			// One random value is used for all three axes, so the piece stays uniformly scaled and
			// later code compares only x.
			float NewEle = Random.Range(MinSizer, MaxSizer);

			TargetSizer = new Vector3(NewEle,NewEle,NewEle);

			this.transform.localScale = Vector3.zero;
			CurrState = Staters.Growing;
		}
	}


	void Update ()
	{
		switch(CurrState)
		{	
			case Staters.Growing:
			{
				GrowingM ();
				FlyingM ();
				break;
			}
			case Staters.Flying:
			{
				FlyingM ();
				break;
			}
			case Staters.Eaten:
			{
				DispingM ();
				break;
			}
		}
	}

	void DispingM ()
	{
		Vector3 Sizer = this.transform.localScale;

		// The piece shrinks until x drops to the Values[1] cutoff. Lerp only removes a fraction of
		// the remaining size each frame, so it never reaches zero on its own: with a factor of
		// 0.1, a scale of 1 goes to 0.9, then 0.81, and so on.
		if(Sizer.x > 0.0f + Values[1].ParamValue)
		{
			Sizer = Vector3.Lerp(Sizer, Vector3.zero, Values[3].ParamValue);
			this.transform.localScale = Sizer;
		}
		else
		{
			ObjectPool.Recycle (this.transform);
		}	
	}

	void GrowingM ()
	{
		Vector3 Sizer = this.transform.localScale;

		if(Sizer.x < TargetSizer.x)
		{
			Sizer = Vector3.Lerp(Sizer, TargetSizer, Values[2].ParamValue);
			this.transform.localScale = Sizer;
		}
		else
		{
			CurrState = Staters.Flying;
		}	
	}

	void FlyingM ()
	{
		Vector3 Posser = this.transform.position;
		Vector3 Desty = TargetObjt.transform.position;

		Posser = Vector3.Lerp(Posser, Desty, Values[0].ParamValue);

		// Only x and y are tested against a square of half-width Values[1]; any z difference is
		// ignored.
		if(Posser.x >= Desty.x - Values[1].ParamValue && Posser.x <= Desty.x + Values[1].ParamValue)
		{
			if(Posser.y >= Desty.y - Values[1].ParamValue && Posser.y <= Desty.y + Values[1].ParamValue)
			{
				// The chunk's yield equals the enemy's stamina-modifier value, the same amount the
				// helper took from the player when it spawned this piece.
				SuckManager.StamChunks.Add(new PlayerStaminaChinksBuilder(SuckManager.EnemScr.Values[SuckManager.StaminaModderIndex].ParamValue));
				CurrState = Staters.Eaten;
			}
			else
			{
				this.transform.position = Posser;
			}
		}
		else
		{	
			this.transform.position = Posser;
		}

		// This runs after the arrival test. As soon as the helper leaves Sucking, every piece
		// still in flight goes to Eaten and shrinks away without adding a chunk.
		if(SuckManager.CurrState != BlowieSuckingHelperScr.Staters.Sucking)
		{
			CurrState = Staters.Eaten;
		}
	}
}
