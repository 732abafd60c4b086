/*
 * Manages a pooled pair of walls during a fight with the enemy the player touched. On enable it
 * marks that enemy as charging, places both walls around the player, raises one or both at random
 * and waits until the raised walls hold. The walls are pushed once the enemy is in SecondMoveOut
 * and no longer charging. The object goes back to ObjectPool once both walls are inactive, and
 * leaving the Fighting state destroys the walls early. Values[3] and Values[4] set the walls'
 * sideways and downward offsets from the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class ElDuroWallsManagerFabScr : MonoBehaviour {

	public enum Staters
	{
		RisingWalls,
		HoldingWalls,
		PushingWalls,
		Done
	}

	private Explore_Movement Explorer;
	private GameObject PlayerS;
	public EnemyHealthPointsScript EnemScr;
	
	public GameObject LeftWall;
	private DuroWallScr LeftWallScr;
	
	public GameObject RightWall;
	private DuroWallScr RightWallScr;
	
	public Staters CurrState;
	
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable () {
		// References are cached on the first enable only, so later enables from the pool reuse
		// them and go straight to StartItM.
		if( Explorer == null )
		{
			LeftWallScr = LeftWall.GetComponent<DuroWallScr>();
			RightWallScr =  RightWall.GetComponent<DuroWallScr>();
			PlayerS = Trackingtong.PlayerFindingMethod( PlayerS );
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		StartItM();
	}

	void StartItM()
	{
		EnemScr = Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
		EnemScr.Charging = true;
		
		// Both walls start inactive each time, so only those chosen below are shown.
		LeftWall.SetActive( false ); RightWall.SetActive( false );

		Vector3 Pos = PlayerS.transform.position;
		// Example: player at (10, 2, 0) with Values[3] = 4 and Values[4] = 1 puts the left wall at
		// (6, 1, 0) and the right wall at (14, 1, 0).
		LeftWall.transform.position = new Vector3( Pos.x - Values[3].ParamValue, 
		                                          Pos.y - Values[4].ParamValue, 
		                                          Pos.z );
		RightWall.transform.position = new Vector3( Pos.x + Values[3].ParamValue, 
		                                           Pos.y - Values[4].ParamValue, 
		                                           Pos.z );

		int Randy = Trackingtong.RandomizerMethod( 3, 0, 12000, 0 );
		// A result of 0 raises both walls; 1 or 2 raise only the wall on the enemy's side, as
		// given by EnemyLeft.
		switch( Randy )
		{
		case 0:
			LeftWall.SetActive( true ); RightWall.SetActive( true );
			break;
		case 1:
			if( Explorer.EnemyLeft )
			{ 
				LeftWall.SetActive( true );
			}
			else
			{ 
				RightWall.SetActive( true );
			}
			break;
		case 2:
			if( Explorer.EnemyLeft )
			{ 
				LeftWall.SetActive( true );
			}
			else
			{ 
				RightWall.SetActive( true );
			}
			break;
		}
		CurrState = Staters.RisingWalls;
	}
	
	void Update () {
		// This check runs before the state switch every frame. Leaving Fighting therefore forces
		// PushingWalls from any state and calls DestroyTheWallM on both walls every frame until
		// the object is recycled.
		DetectIfInNonCombatM();

		switch( CurrState )
		{
		case Staters.RisingWalls:
			RisingWallsM();
			break;
		case Staters.HoldingWalls:
			DetectIfDestoyedWallsM();
			WallsHoldingM();
			break;
		case Staters.PushingWalls:
			PushedWallsM();
			break;
		}
	}

	void DetectIfInNonCombatM()
	{
		if( Explorer.Over_State != Explore_Movement.Player_States.Fighting )
		{
			LeftWallScr.DestroyTheWallM(); RightWallScr.DestroyTheWallM();
			CurrState = Staters.PushingWalls;
		}
	}
	
	void DetectIfDestoyedWallsM()
	{

		// If both walls are gone while holding, they were removed before the push. The enemy's
		// charging flag is cleared before this object is recycled.
		if( !LeftWall.activeInHierarchy
		   && !RightWall.activeInHierarchy )
		{
			if( EnemScr.Charging )
			{
				EnemScr.Charging = false;
			}
			ObjectPool.Recycle<Transform>( transform );
		}
	}
	
	void PushedWallsM()
	{
		if( !LeftWall.activeInHierarchy
		   && !RightWall.activeInHierarchy )
		{
			ObjectPool.Recycle<Transform>( transform );
		}
	}
	
	void WallsHoldingM()
	{
		if( EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondMoveOut 
		   && !EnemScr.Charging )
		{
			LeftWallScr.MakePrePushingM(); RightWallScr.MakePrePushingM();
			CurrState = Staters.PushingWalls;
		}
	}
	
	void RisingWallsM()
	{

		// Only the walls that were raised must reach Holding: the left alone, the right alone, or
		// both.
		if( LeftWall.activeInHierarchy
		   && !RightWall.activeInHierarchy )
		{
			if( LeftWallScr.CurrState == DuroWallScr.Staters.Holding )
			{ CurrState = Staters.HoldingWalls; }
			
		}
		else if( !LeftWall.activeInHierarchy
		        && RightWall.activeInHierarchy )
		{
			if( RightWallScr.CurrState == DuroWallScr.Staters.Holding )
			{ CurrState = Staters.HoldingWalls; }
		}
		else if( LeftWall.activeInHierarchy
		   && RightWall.activeInHierarchy )
		{
			if( LeftWallScr.CurrState == DuroWallScr.Staters.Holding
			   && RightWallScr.CurrState == DuroWallScr.Staters.Holding )
			{ CurrState = Staters.HoldingWalls; }
		}
	}
}
