/*
 * A pooled piece grows from zero scale to a random size while moving toward TargetObjt. On arrival
 * it shrinks, adds its amount to SuckManager.StamChunks and recycles itself. The amount comes from
 * SuckManager.Holder when the piece is enabled. States run Growing, then Flying, then Eaten, and
 * Eaten is also forced whenever the helper leaves Sucking.
 */
using UnityEngine;
using System.Collections.Generic;

public class VolcarillaRagePieceScr : MonoBehaviour 
{
	public enum Staters
	{
		Flying,
		Eaten,
		Dead,
		Growing,
	}
	
	tk2dSprite Spritter;
	public float MinSizer;
	public float MaxSizer;
	Vector3 TargetSizer;
	
	public VolcarillaRageHelperScr SuckManager;
	public GameObject TargetObjt;
	
	Vector3 StartPos;
	
	public Staters CurrState;
	
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	#region   Unity Methgods
	void OnEnable()
	{
		// SuckManager is used here, so it must be assigned before the piece is enabled. The helper
		// sets it before creating the pool and before each spawn.
		Values[4].ParamValue = SuckManager.Holder;
		
		StartPos = transform.position;
		
		// Scale is uniform, so GrowingM checks only x.
		float FloatSizer = Random.Range(MinSizer, MaxSizer);
		TargetSizer = new Vector3(FloatSizer, FloatSizer, FloatSizer);
		transform.localScale = Vector3.zero;
		
		CurrState = Staters.Growing;
	}

	void Update () 
	{
		switch(CurrState)
		{
			case Staters.Growing:
				GrowingM();
				
				FlyingM();
				break;
				
			case Staters.Flying:
				FlyingM();
				break;
				
			case Staters.Eaten:
				DispingM();
				break;
		}
	}
	#endregion Unity Methgods
	
	void DispingM()
	{
		Vector3 TargetLocalScale = transform.localScale;
		
		// Lerping by a fraction only approaches zero, so the piece counts as shrunk once x reaches
		// Values[1] or less.
		if(TargetLocalScale.x > 0 + Values[1].ParamValue)   
		{
			TargetLocalScale = Vector3.Lerp(TargetLocalScale, Vector3.zero, Values[3].ParamValue);
			transform.localScale = TargetLocalScale;
		}
		else
		{
			// The amount is delivered only after the shrink finishes, then the piece returns to
			// the pool.
			SuckManager.StamChunks.Add(new PlayerStaminaChinksBuilder(Values[4].ParamValue));
			
			ObjectPool.Recycle<Transform>(transform);
		}
	}
	
	void GrowingM()
	{
		Vector3 TargetLocalScale = transform.localScale;
		
		if(TargetLocalScale.x < TargetSizer.x)
		{
			// Values[2] is the fraction of the remaining size gained each frame.
			TargetLocalScale = Vector3.Lerp(TargetLocalScale, TargetSizer, Values[2].ParamValue);
			transform.localScale = TargetLocalScale;
		}
		else
		{
			CurrState = Staters.Flying;
		}
	}
	
	void FlyingM()
	{
		Vector3 TargetPos = transform.position;
		Vector3 MerkPos = TargetObjt.transform.position;
		
		// Values[0] is the fraction of the remaining distance covered each frame.
		TargetPos = Vector3.Lerp(TargetPos, MerkPos, Values[0].ParamValue);
		
		// Arrival is a square of half-width Values[1] on x and y only, so z is ignored. The
		// arriving frame does not write the position.
		if(TargetPos.x >= MerkPos.x - Values[1].ParamValue && TargetPos.x <= MerkPos.x +  Values[1].ParamValue
		&& TargetPos.y >= MerkPos.y - Values[1].ParamValue && TargetPos.y <= MerkPos.y +  Values[1].ParamValue)
		{
			CurrState = Staters.Eaten;
		}
		else
		{
			transform.position = TargetPos;
		}
		
		// If the helper stops sucking, the piece is eaten where it is, so its amount is still
		// added to StamChunks.
		if(SuckManager.CurrState != VolcarillaRageHelperScr.Staters.Sucking)
		{
			CurrState = Staters.Eaten;   
		}
	}
}
