/*
 * Fills an enemy's stamina by draining the player's. While Sucking, at random intervals it spawns
 * a pooled stamina piece at the player and subtracts the enemy's stamina-modifier value from the
 * player's stamina. Pieces that reach the enemy add chunks to StamChunks. Each frame the oldest
 * chunk moves a fixed step into the enemy's current stamina. All stamina numbers live in
 * EnemScr.Values at CurrStaminaIndex, MaxStaminaIndex and StaminaModderIndex. When current stamina
 * reaches max, it is clamped to max, pending chunks are dropped,
 * EnemScr.MakeCombatBlowiePrepM(true) is called and the helper sits in Filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlowieSuckingHelperScr : MonoBehaviour
{
	public GameObject StaminaBarObjt;
	public TextMesh Textert;
	public EnemyHealthPointsScript EnemScr;
	public int CurrStaminaIndex;
	public int MaxStaminaIndex;
	public int StaminaModderIndex;
	GameObject PlayerS;
	Explore_Movement Explorer;

	public Transform TargetBar;

	public Component StaminaPieceScr;

	public enum Staters
	{
		Idle,
		Sucking,
		Filled
	}
	public Staters CurrState;

	/// <summary>
	/// Index 0 is the absolute time of the next spawn, 1 the last spawn time, 2 and 3 the bounds of
	/// the random interval, and 4 the stamina moved per frame.
	/// </summary>
	public List< FloatsBuilder > Values = new List<FloatsBuilder>();
	public List< PlayerStaminaChinksBuilder > StamChunks = new List<PlayerStaminaChinksBuilder>();

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();

	void OnEnable ()
	{
		// Runs only on the first enable, while Explorer is still null. The prefab's target fields
		// are set before the pool is created, so pooled copies point back at this helper.
		if(Explorer == null)
		{
			StaminaPieceScr.GetComponent< BlowieSuckedStaminaPieceScr >().TargetObjt = this.gameObject;
			StaminaPieceScr.GetComponent< BlowieSuckedStaminaPieceScr >().SuckManager = this;

			ObjectPool.CreatePool<Component>(this.StaminaPieceScr);

			Trackingtong.PlayerFindingMethod2 (ref PlayerS);
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}		

		// Every enable restarts sucking, even after a previous fill.
		CurrState = Staters.Sucking;
	}


	void Update ()
	{
		// The bar is re-shown every frame while this runs. DeactivatorM both hides it and disables
		// this script, so the bar stays hidden.
		if(!this.StaminaBarObjt.activeInHierarchy)
		{
			this.StaminaBarObjt.SetActive(true);
		}

		switch(CurrState)
		{
			case Staters.Idle:
			{
				IdleM ();
				break;
			}
			case Staters.Sucking:
			{
				SuckingM ();
				break;
			}
			case Staters.Filled:
			{
				break;
			}
		}

		MakeTextStaminaNumber ();
	}

	void MakeTextStaminaNumber ()
	{
		if(Textert != null)
		{
			Textert.text = Mathf.RoundToInt(EnemScr.Values[CurrStaminaIndex].ParamValue).ToString();
		}
	}

	public void DeactivatorM ()
	{
		if(this.StaminaBarObjt.activeInHierarchy)
		{
			this.StaminaBarObjt.SetActive(false);
		}

		this.enabled = false;
	}

	void IdleM ()
	{
		// Idle never spawns pieces; it only clamps and finishes once stamina is already full.
		if(EnemScr.Values[CurrStaminaIndex].ParamValue >= EnemScr.Values[MaxStaminaIndex].ParamValue)
		{
			EnemScr.Values[CurrStaminaIndex].ParamValue = EnemScr.Values[MaxStaminaIndex].ParamValue;
			this.StamChunks.Clear ();

			CurrState = Staters.Filled;
		}
	}

	void SuckingM ()
	{
		if(EnemScr.Values[CurrStaminaIndex].ParamValue >= EnemScr.Values[MaxStaminaIndex].ParamValue)
		{
			EnemScr.Values[CurrStaminaIndex].ParamValue = EnemScr.Values[MaxStaminaIndex].ParamValue;
			this.StamChunks.Clear ();
			EnemScr.MakeCombatBlowiePrepM (true);

			CurrState = Staters.Filled;
		}
		else
		{
			// Values[0] is an absolute time stamp. For example, a spawn at Time.time 10 with a
			// range of 0.5 to 1.5 schedules the next spawn between 10.5 and 11.5.
			if(Time.time > Values[0].ParamValue)
			{
				// The prefab fields are written again before each spawn so new copies target this
				// helper.
				StaminaPieceScr.GetComponent< BlowieSuckedStaminaPieceScr >().TargetObjt = this.gameObject;
				StaminaPieceScr.GetComponent< BlowieSuckedStaminaPieceScr >().SuckManager = this;

				Vector3 Posser = this.PlayerS.transform.position;

				// The piece appears at the player, at a z 0.05 lower than the player's.
				ObjectPool.Spawn<Component>(this.StaminaPieceScr, new Vector3(Posser.x, Posser.y, Posser.z - 0.05f));

				Explorer.CurrStamina -= EnemScr.Values[StaminaModderIndex].ParamValue;

				Values[1].ParamValue = Time.time;
				Values[0].ParamValue = Values[1].ParamValue + 
					Random.Range(Values[2].ParamValue, Values[3].ParamValue);
			}

			if(StamChunks.Count > 0)
			{
				// Only the head chunk is drained, one Values[4] step per frame. A yield of 3 with
				// a step of 1 gives three frames of +1, and the fourth frame removes the chunk. A
				// yield of 2.5 still takes three steps, so the enemy gains 3.
				if(StamChunks[0].StaminaYield > 0.0f)
				{
					EnemScr.Values[CurrStaminaIndex].ParamValue += Values[4].ParamValue;
					StamChunks[0].StaminaYield -= Values[4].ParamValue;
				}
				else
				{
					StamChunks.RemoveAt(0);
				}
			}
		}
	}
}
