/*
 * Moves stamina into an enemy's stamina value in chunks and tints and borders the stamina bar to
 * show which way it is moving. OnEnable sets up the pool for the piece objects and finds the
 * player once. SpawnChunkM stores an amount in Holder and spawns a piece, which copies Holder when
 * it is enabled, flies to the bar and appends that amount to StamChunks. While Sucking, Update
 * drains the head of StamChunks into EnemScr.Values[CurrStaminaIndex] one Values[4] step per
 * frame. The stamina is capped at the value at MaxStaminaIndex and floored at zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class VolcarillaRageHelperScr : MonoBehaviour 
{
	/// <summary>
	/// Update switches on this. OnEnable always sets Sucking, and IdleM is the only shown path to
	/// Filled.
	/// </summary>
	public enum Staters
	{
		Idle,
		Sucking,
		Filled,
	}
	
	public GameObject StaminaBarObjt;
	/// <summary>
	/// Must be written before the spawn, because the piece reads it in its own OnEnable.
	/// </summary>
	public float Holder;
	
	public EnemyHealthPointsScript EnemScr;
	/// <summary>
	/// Indices into EnemScr.Values for the current stamina and the cap it is clamped to.
	/// </summary>
	public int CurrStaminaIndex;
	public int MaxStaminaIndex;
	
	GameObject PlayerS;
	Explore_Movement Explorer;
	public Transform TargetBar;
	public Color RageColor;
	public Color LaughColor;
	
	public VolcarillaRageBorderScr BorderScr;
	
	public StaminaBarSizer FillerScr;
	public Component StaminaPieceScr;
	
	public Staters CurrState;
	
	/// <summary>
	/// Values[4] is both the per-frame transfer step and the tolerance for treating a chunk as used
	/// up. Values[5] is the colour lerp factor.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/// <summary>
	/// Pending stamina amounts, consumed from index 0 only. Positive entries raise stamina and
	/// negative entries lower it.
	/// </summary>
	public List<PlayerStaminaChinksBuilder> StamChunks = new List<PlayerStaminaChinksBuilder>();
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	#region    Unity Methods
	void OnEnable()
	{
		// Explorer is null only before the first enable, so pool creation and the player lookup
		// run once even if DeactivatorM disables and later re-enables this component.
		if(Explorer == null)
		{
			StaminaPieceScr.GetComponent<VolcarillaRagePieceScr>().TargetObjt = this.gameObject;
			StaminaPieceScr.GetComponent<VolcarillaRagePieceScr>().SuckManager = this;
			
			ObjectPool.CreatePool<Component>(StaminaPieceScr);
			
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		
		CurrState = Staters.Sucking;
	}
	
	
	void Update () 
	{
		// The bar is re-activated every frame while this component runs, which is why DeactivatorM
		// also disables the component.
		if(StaminaBarObjt.activeInHierarchy == false)
		{
			StaminaBarObjt.SetActive(true);   
		}
		
		switch(CurrState)
		{
			case Staters.Idle:
				IdleM();
				
				MakeBorderStateM(VolcarillaRageBorderScr.Staters.Off);
				break;
			
			case Staters.Sucking:
				SuckingM();
				break;
				
			case Staters.Filled:
				MakeBorderStateM(VolcarillaRageBorderScr.Staters.Filled);
				break;
		}
		
		// The clamp runs after the state work because a negative chunk subtracts a whole step.
		// With stamina 0.3 and a step of 0.5, stamina reaches -0.2 and is reset here to 0.
		if(EnemScr.Values[CurrStaminaIndex].ParamValue < 0f)
		{
			EnemScr.Values[CurrStaminaIndex].ParamValue = 0f;
		}
	}
	
	void MakeBorderStateM(VolcarillaRageBorderScr.Staters ToMake)
	{
		if(BorderScr.CurrState != ToMake)
		{
			BorderScr.CurrState = ToMake;
		}
	}
	
	public void DeactivatorM()
	{
		if(StaminaBarObjt.activeInHierarchy)
		{
			StaminaBarObjt.SetActive(false);
		}
		
		this.enabled = false;
	}
	#endregion Unity Methods
	
	void IdleM()
	{
		// At or above the cap, stamina is clamped, pending chunks are dropped and the state
		// becomes Filled.
		if(EnemScr.Values[CurrStaminaIndex].ParamValue >= EnemScr.Values[MaxStaminaIndex].ParamValue)
		{
			EnemScr.Values[CurrStaminaIndex].ParamValue = EnemScr.Values[MaxStaminaIndex].ParamValue;
			
			StamChunks.Clear();
			
			CurrState = Staters.Filled;
		}
		else
		{
			MakeFillerColorM(RageColor);
		}
	}
	
	void SuckingM()
	{
		// A full bar discards every pending chunk, so stamina that arrives while full is lost.
		if(EnemScr.Values[CurrStaminaIndex].ParamValue >= EnemScr.Values[MaxStaminaIndex].ParamValue)
		{
			EnemScr.Values[CurrStaminaIndex].ParamValue = EnemScr.Values[MaxStaminaIndex].ParamValue;
			
			StamChunks.Clear();
		}
		else if(StamChunks.Count > 0)
		{
			// A remainder within plus or minus one step counts as used up and is applied whole.
			// With a step of 0.5 and a chunk of 1.2, frames add 0.5 and 0.5, then add the last 0.2
			// and remove the chunk, for 1.2 in total.
			if(StamChunks[0].StaminaYield >= 0f - Values[4].ParamValue && StamChunks[0].StaminaYield <= 0f + Values[4].ParamValue)
			{
				EnemScr.Values[CurrStaminaIndex].ParamValue += StamChunks[0].StaminaYield;
				
				StamChunks[0].StaminaYield = 0f;
				
				StamChunks.RemoveAt(0);   
			}
			else if(StamChunks[0].StaminaYield > 0f)
			{
				// Positive remainder: the bar eases toward RageColor with the border on, and one
				// step moves from the chunk into stamina.
				MakeFillerColorM(RageColor);
				MakeBorderStateM(VolcarillaRageBorderScr.Staters.On);
				
				EnemScr.Values[CurrStaminaIndex].ParamValue += Values[4].ParamValue;
				StamChunks[0].StaminaYield -= Values[4].ParamValue;
			}
			else
			{
				// Negative remainder: the bar eases toward LaughColor with the border off, and one
				// step moves out of stamina while the chunk steps toward zero.
				MakeFillerColorM(LaughColor);
				MakeBorderStateM(VolcarillaRageBorderScr.Staters.Off);
				
				if(EnemScr.Values[CurrStaminaIndex].ParamValue > 0f)
				{
					EnemScr.Values[CurrStaminaIndex].ParamValue -= Values[4].ParamValue;
					StamChunks[0].StaminaYield += Values[4].ParamValue;
				}
				else
				{
					EnemScr.Values[CurrStaminaIndex].ParamValue = EnemScr.Values[CurrStaminaIndex].ParamValue;
					// Zeroing the remainder once stamina is exhausted puts the chunk inside the
					// tolerance, so the next frame removes it without effect.
					StamChunks[0].StaminaYield = 0f;
				}
			}
		}
	}
	
	void MakeFillerColorM(Color ToMakeColor)
	{
		// Each call covers only the Values[5] fraction of the remaining difference, so the colours
		// ease over several frames. A factor of 1 jumps straight to the target.
		FillerScr.MinColor = Color.Lerp(FillerScr.MinColor, ToMakeColor, Values[5].ParamValue);
		FillerScr.MaxColor = Color.Lerp(FillerScr.MaxColor, ToMakeColor, Values[5].ParamValue);
	}
	
	public void SpawnChunkM(float AdderVal)
	{
		Holder = AdderVal;
		
		// Points pieces at the bar itself rather than at this object, which is where OnEnable
		// pointed them.
		StaminaPieceScr.GetComponent<VolcarillaRagePieceScr>().TargetObjt = StaminaBarObjt;
		StaminaPieceScr.GetComponent<VolcarillaRagePieceScr>().SuckManager = this;
		
		Vector3 Targetpos = transform.position;
		
		// Spawns at the helper's position, 0.05 lower in z.
		ObjectPool.Spawn<Component>(StaminaPieceScr, new Vector3(Targetpos.x, Targetpos.y, Targetpos.z - 0.05f));
	}
}
