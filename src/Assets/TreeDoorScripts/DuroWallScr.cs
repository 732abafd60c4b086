using UnityEngine;
using System.Collections.Generic;

public class DuroWallScr : MonoBehaviour {
	//---------------------FancyShit_Start---------------------
	
	public enum Staters
	{
		Rising,
		Holding,
		Pushing,
		Done,
		PrePushing
	}
	
	public enum WallSides
	{
		LeftSide,
		RightSide
	}

	public Staters CurrState;
	
	public WallSides Side;
	
	//---------------------FancyShit_End---------------------

	public List<StringsBuilder> Anims = new List<StringsBuilder>(); 
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();//Numeric values…

	public int DamageableLayer;
	public int PlayerDamagingLayer;
	public int EnemyDamagingLayer;

	public int Damage;
	
	public float StaminaOnMiss;

	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Minator;
	
	[SerializeField]
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	
	public int MinHealth;
	public int MaxHealth;
	public int Health;

	public Component RockFabs1;
	public Component RockFabs2;
	public Component RockFabs3;
	
	public bool OverShot;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	//-------------------------
	//CollisionS

	void OnCollisionEnter(Collision Detektor)
	{
		if(CurrState == Staters.Pushing)//--> Hits a wall when it should hurt the player
        {
			if(Detektor.gameObject.tag == "Player")//--> Hits a player
            {
				PlayerHeatlhScript ScrTarg = PlayerS.GetComponent<PlayerHeatlhScript> ();//--> Applies Damage
				
				ScrTarg.CurrentHealth -= Damage;
				
				if(Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
				{
					Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
					Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
				}
				
				DestroyTheWallM();
			}

			else //-->Hits an enemy
            {	
				if(OverShot)//--> This is to make sure you only hit ONE enemy when you overshot the increasing wall.
                {	
					if(Detektor.gameObject.GetComponent<EnemyHealthPointsScript>())
					{
						EnemyHealthPointsScript ScrTarg = Detektor.gameObject.GetComponent<EnemyHealthPointsScript>();
						
						ScrTarg.HP -= Damage;
						ScrTarg.MakeThemHurtM();
						
						DestroyTheWallM();
					}
				}
				
				if(Detektor.gameObject.GetComponent<DuroWallScr>())//-->Hits another wall
                {
					DestroyTheWallM();
				}
			}
		}
    }

	//------------------------
	// Pool Spawner

	void OnEnable(){

		if(Minator == null)//--> This is just an initialization sequence
        {
			Spritter = gameObject.GetComponent<tk2dSprite>();
			
			PlayerS = GameObject.FindGameObjectWithTag("Player");
			Explorer = PlayerS.GetComponent<Explore_Movement> ();
			
			if(Side == WallSides.LeftSide)
			{
				Spritter.FlipX = true;
			}

			ObjectPool.CreatePool(RockFabs1);
			ObjectPool.CreatePool(RockFabs2);
			ObjectPool.CreatePool(RockFabs3);

			Minator = gameObject.GetComponent<tk2dSpriteAnimator>(); 
		}

		Health = Random.Range(MinHealth, MaxHealth);
		OverShot = false;
		
		//While in the rising state, the wall cannot hurt or can't be hurt...
		
		collider.enabled = false;
		collider.isTrigger = false; 
		
		Minator.Play(Anims[0].Text);

		CurrState = Staters.Rising;
	}
	
	//------------------------
	
	void Update () 
	{
		switch(CurrState)
		{
			case Staters.Rising://From beginning height this rises until the wall matches the enemy's eyes (no active attacks yet)
            {
				RisingM();

				break;
			}
			
			case Staters.Holding://While the wall matches the enemy's eyes, it can be hitted and, depending on it's life, it changes sprite.
            {
				HoldingM();
				
				Values[2].ParamValue = Time.time;

				break;
			}
			
			case Staters.PrePushing://Builds up velocity
            {
				Values[2].ParamValue = Time.time;
				PrePushingM();
				
				break;
			}
			
			case Staters.Pushing://Once on Pushing state, it moves towards the player, either hurting or getting destroed.
            {
				PushingDestroyM();
		
				break;
			}
		}
	}

	public void DestroyTheWallM()//Destroyed walls are recycled, spawning rocks
    {
		ObjectPool.Spawn(RockFabs1, new Vector3(transform.position.x, Random.Range(collider.bounds.min.y, collider.bounds.max.y), transform.position.z));
		ObjectPool.Spawn(RockFabs2, new Vector3(transform.position.x, Random.Range(collider.bounds.min.y, collider.bounds.max.y), transform.position.z));
		ObjectPool.Spawn(RockFabs3, new Vector3(transform.position.x, Random.Range(collider.bounds.min.y, collider.bounds.max.y), transform.position.z));
		collider.enabled = false;

		gameObject.SetActive(false);	
	}
	
	void PushingDestroyM()
	{
		Vector3 VW = gameObject.transform.position;
		Vector3 VP = PlayerS.transform.position;
		
		if(Side == WallSides.LeftSide)
		{
			if(VW.x > VP.x)
			{
				OverShotDetectM ();
			}

			if(OverShot)
			{
				if(VW.x > VP.x + Values[7].ParamValue)
				{
					OverShotDetectM ();
				}
			}
		}
		
		else
		{
			if(VW.x < VP.x)
			{
				OverShotDetectM ();
			}

			if(OverShot)
			{
				if(VW.x < VP.x - Values[7].ParamValue)
				{
					OverShotDetectM ();
				}
			}
		}
	}

	void OverShotDetectM()//Once the wall passed the enemy, you must prepare to receive damage from it...
    {
		if(OverShot == false)
		{
			gameObject.layer = EnemyDamagingLayer;
		
			PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaOnMiss);
			
			OverShot = true;
		}
	}

	void PrePushingM()//This state is triggered when the enemy is ready to attack, the wall will accelerate towards the player
    {
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			if(Side == WallSides.LeftSide)
			{
				rigidbody.velocity = new Vector3(Values[5].ParamValue,0,0);
			}
			
			else
			{
				rigidbody.velocity = new Vector3(-Values[5].ParamValue,0,0);
			}
			
			gameObject.layer = PlayerDamagingLayer;
			
			CurrState = Staters.Pushing;
		}
	}

	public void HurtTheWall(int damage)//Once this wall is damaged, it'll lose health, towards destruction...
    {
		//Durability
		
		Health -= damage;
		
		Minator.Play(Anims[2].Text);

        Trackingtong.MakeShieldNumbers(this.gameObject, damage.ToString());
	}
	
	//
	
	void HoldingM()
	{
		if(Minator.IsPlaying(Anims[1].Text) == false)
		{
			Minator.AnimationCompleted = DamageAnimDelgator;
		}
	}
	
	void DamageAnimDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		if(Health <= 0)
		{
			DestroyTheWallM();
		}

		else
		{
			float HealthSection = Mathf.Lerp(MinHealth, MaxHealth, 0.5f);
			
			if(Health > 0 && Health <= HealthSection * 0.33f)
			{
				Minator.Play(Anims[4].Text);
			}
			
			else if(Health > HealthSection * 0.33f && Health <= HealthSection * 0.66f)
			{
				Minator.Play(Anims[3].Text);
			}
			
			else if(Health > HealthSection * 0.66f)
			{
				Minator.Play(Anims[1].Text);
			}
		}	
	}
	
	//
	
	public void MakePrePushingM()//--> Start
    {
		Values[1].ParamValue = Values[2].ParamValue;
		
		Values[0].ParamValue = Values[1].ParamValue + Values[6].ParamValue;
	
		CurrState = Staters.PrePushing;
	}

    #region Rising

	void RisingM()//--> Begining
    {
		if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
		{
			if(transform.position.y >= Explorer.TouchedEnemy.transform.position.y + Values[4].ParamValue)
			{				
				rigidbody.velocity = Vector3.zero;
				
				Minator.Play(Anims[1].Text);
				gameObject.layer = DamageableLayer;
				
				collider.enabled = true;
				
				CurrState = Staters.Holding;
			}
			
			else
			{
				rigidbody.velocity = new Vector3(0, Values[3].ParamValue, 0);
			}
		}
		
		else
		{
			DestroyTheWallM();
		}
	}
    #endregion
}
