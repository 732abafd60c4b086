/*
 * Drives a pooled projectile. Each time it is enabled it resets its physics and visibility, fades
 * in, and aims once at the object tagged Player. Every physics step after that, it accelerates
 * along that fixed direction. Hits go by ProjectileTarget to shield, player or enemy damage, or to
 * OtherImpact for other solids when colliding; all three impact paths set Impacted. Once Impacted
 * is set, Update fades the sprite out and recycles it to ObjectPool while FixedUpdate adds drag,
 * and LifeTimer recycles it regardless after LifeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class GhostFistFabScript : MonoBehaviour {
	/// <summary>
	/// Object that DeflectingM re-aims the projectile at; also checked when the player hits it
	/// while countering.
	/// </summary>
	public GameObject Shooter;
	/// <summary>
	/// Cleared in OnEnable and set by ImpactPlayerM, EnemyDamageMethod and OtherImpact; it switches
	/// Update from fade-in to fade-out-and-recycle and FixedUpdate from zero drag to 0.5.
	/// </summary>
	private bool Impacted;
	
	public enum SolidTypes{Bouncer,OnlyPlayer,Anything}
	public enum TargetStates{AfterPlayer,AfterEnemy}
	public string FlyingAnim;
	public string ImpactAnim;
	public bool SpriteLooksRight;
	public bool InFrontOfPlayer;
	
	
	/// <summary>
	/// OnEnable turns the collider into a trigger when this is false, so it picks whether
	/// OnTriggerEnter or OnCollisionEnter handles hits.
	/// </summary>
	public bool SolidProjectile;
	public bool Pushes;
	public float ImpactForce;
	/// <summary>
	/// When true, an impact hides the mesh as well as disabling the collider; when false only the
	/// collider is disabled.
	/// </summary>
	public bool DiesOnImpact;
	public int Damage;
	
	public float LifeTime;
	
	/// <summary>
	/// Unit vector toward the target; zeroed in OnEnable so no force is applied until
	/// DirectionSetterM sets it.
	/// </summary>
	private Vector3 DirectionVector;
	public float Speed;
	public TargetStates ProjectileTarget;
	public SolidTypes TypeOfSolid;
	public PlayerHeatlhScript.Statuses TypeOfHit;
	/// <summary>
	/// Compared against Random.Range(0,100), which yields 0 to 99 inclusive, using &lt;=, so a
	/// value of 30 applies TypeOfHit on 31 of 100 rolls.
	/// </summary>
	public int StatusChance;
	
	public AudioClip SpawnSound;
	public AudioClip TravelSound;
	public AudioClip ImpactSound;
	
	tk2dSprite Spriter;
	tk2dSpriteAnimator Minator;
	/// <summary>
	/// Kept so that re-aiming can stop the running lifetime timer before starting a fresh one.
	/// </summary>
	private IEnumerator LifeRutine;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	/// <summary>
	/// Only the target tag reacts here; unlike collisions, other trigger contacts never reach
	/// OtherImpact.
	/// </summary>
	private void OnTriggerEnter(Collider Detektor){
	
	switch(ProjectileTarget)
		{
		case TargetStates.AfterPlayer:
		if(Detektor.gameObject.tag=="Player"){ImpactPlayerM(Detektor.gameObject,transform,DiesOnImpact);}
		break;
		case TargetStates.AfterEnemy:
		if(Detektor.gameObject.tag=="Enemy"){EnemyDamageMethod(Detektor.gameObject,transform,DiesOnImpact);}
		break;
		}
	
	}
	
	
	
	/// <summary>
	/// Any hit on a non-target object goes to OtherImpact, which still sets Impacted and starts the
	/// fade-out.
	/// </summary>
	private void OnCollisionEnter(Collision Detektor){

	switch(ProjectileTarget)
		{
		case TargetStates.AfterPlayer:
		if(Detektor.gameObject.tag=="Player"){ImpactPlayerM(Detektor.gameObject,transform,DiesOnImpact);}else{OtherImpact(DiesOnImpact);}
		break;
		case TargetStates.AfterEnemy:
		if(Detektor.gameObject.tag=="Enemy"){EnemyDamageMethod(Detektor.gameObject,transform,DiesOnImpact);}else{OtherImpact(DiesOnImpact);}	
		break;
		}
		
	}
		
	/// <summary>
	/// Pooled instances keep their previous state, so velocity, direction, impact flag and mesh
	/// visibility are reset on every reuse.
	/// </summary>
	void OnEnable()
    	{
    	rigidbody.velocity = Vector3.zero;
    	DirectionVector = Vector3.zero;
    	Impacted = false;
    	GetComponent<MeshRenderer>().enabled = true;
    	Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,SpawnSound);
    	// Spriter and Minator are cached here before MakeSpriterAlphaM and DirectionSetterM use
    	// them; the check skips the lookup on later reuses.
    	if(Spriter == null)
    		{
    		Spriter = GetComponent<tk2dSprite>();
    		Minator = GetComponent<tk2dSpriteAnimator> ();
    		}
    	
    	// Starts fully transparent; Update's fade-in raises the alpha from here.
    	MakeSpriterAlphaM(0);
    	
    	if(SolidProjectile)
    		{
    		if(collider.isTrigger){collider.isTrigger = false;}
    		}else
    		{
    		if(!collider.isTrigger){collider.isTrigger = true;}
    		}
    	
    	DirectionSetterM(GameObject.FindGameObjectWithTag("Player"));
    	}
    	
    	void MakeSpriterAlphaM(float ToMake){
    	Color temp;
    	temp = Spriter.color;
    	Spriter.color = new Color (temp.r ,temp.g, temp.b, ToMake);
    	}
	
    	private void Update (){
		bool DestroyingIsFadingIsNahMotherFudger = true;
    	switch(Impacted)
    		{
    		case false:
    		// Each frame moves alpha 2.5% of the way to 1, so from 0 it goes 0.025, then about
    		// 0.049; it stops once alpha reaches 0.95.
    		if(Spriter.color.a < 0.95f){MakeSpriterAlphaM(Mathf.Lerp(Spriter.color.a , 1.0f,0.025f));}
    		break;
    		case true:
    		if(Impacted == DestroyingIsFadingIsNahMotherFudger){    		
				// The same lerp toward 0 runs until alpha is 0.025 or less, and then the object
				// returns to the pool.
				if(Spriter.color.a > 0.025f){MakeSpriterAlphaM(Mathf.Lerp(Spriter.color.a , 0.0f,0.025f));}else
    			{ObjectPool.Recycle(transform);}
    		}
    		break;
    		}	
    	}
	
    	void FixedUpdate () {
    	// Acceleration mode ignores the rigidbody's mass; the force is zero until DirectionSetterM
    	// sets DirectionVector.
    	rigidbody.AddForce(DirectionVector * Speed,ForceMode.Acceleration);
    		if(Impacted){if(rigidbody.drag != 0.5f){rigidbody.drag = 0.5f;}}else{if(rigidbody.drag != 0.0f){rigidbody.drag = 0.0f;}}    	
    	}
    	
    	private IEnumerator LifeTimer()
    		{
    		yield return new WaitForSeconds(LifeTime);
    		ObjectPool.Recycle(this);
    		}
    		
    	private IEnumerator ExploreRestorer(Explore_Movement Restorer, Explore_Movement.Player_States PreState)
    		{
    		// Started on the player's Explore_Movement so the restore still runs after this
    		// projectile is hidden or recycled.
    		yield return new WaitForSeconds(0.3f);
    		Restorer.Over_State = PreState;
    		}
    		
    	private IEnumerator TimeToDestroy()
    		{
    		yield return new WaitForSeconds(0.32f);
    		ObjectPool.Recycle(this);
    		}
    		
    	private IEnumerator TimeToDestroy2()
    		{
    		yield return new WaitForSeconds(0.32f);
    		ObjectPool.Recycle(this);
    		}
    	
    	private void ImpactAnimCompleteDelegate(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper)
    		{
    		StartCoroutine(TimeToDestroy());
    		}
    	
    	private void ImpactPlayerM(GameObject PlayerObjt,Transform ObjtTrans,bool Dies)
    		{
    		// Defending sends the hit to the shield. When the player is also countering and
    		// Shooter is set, no damage is dealt. Impacted is set in every case.
    		Explore_Movement PlayerExplore = PlayerObjt.GetComponent<Explore_Movement>();
    		if(PlayerExplore.Defending)
    			{
    			if(PlayerExplore.Countering){if(Shooter != null){}else{ShieldDamageM(PlayerObjt,ObjtTrans,Dies);}}else
    			{ShieldDamageM(PlayerObjt,ObjtTrans,Dies);}
    			}else
    			{PlayerDamageMethod(PlayerObjt,ObjtTrans,Dies);}
    		Impacted = true;
    		}
    	
    	private void ShieldDamageM(GameObject PlayerS, Transform ObjectTransform, bool ProjectileDies)
    		{
    		bool DestroyingIsFadingIsNah = true;
    		Explore_Movement PlayerExplore = PlayerS.GetComponent<Explore_Movement>();
    		PlayerShieldScr BlockScript = PlayerExplore.PlayerShield.GetComponent<PlayerShieldScr>();
    		// Shield durability is reduced by the full Damage with no lower bound applied here.
    		BlockScript.ShieldDuability-= Damage;
    		Trackingtong.PlayOneShotOnSpecific(audio,ImpactSound);
    		// Both branches disable the collider so the same projectile cannot hit twice; only the
    		// non-dying one plays ImpactAnim, and only if it is non-empty.
    		if(!ProjectileDies)
    			{
    				collider.enabled = false;
    				if(ImpactAnim != string.Empty){Minator.Play(ImpactAnim);}
    			}else if(ProjectileDies == DestroyingIsFadingIsNah){
    				collider.enabled = false;
    				GetComponent<MeshRenderer>().enabled = false;
    			}
    		}
    	
    	private void PlayerDamageMethod(GameObject PlayerS, Transform ObjectTransform, bool ProjectileDies)
    		{
    		bool DestroyingIsFadingIsNah = true;
    		Explore_Movement PlayerExplore = PlayerS.GetComponent<Explore_Movement>();
    		PlayerHeatlhScript PlayerHp = PlayerS.GetComponent <PlayerHeatlhScript>();
    		int Probability =Random.Range(0,100);
    		if(Probability <= StatusChance){Trackingtong.GivePlayerStatus(TypeOfHit);}
    		PlayerHp.CurrentHealth-= Damage;
    		if(Pushes)
    			{
    			// Replaces the player's constraints so the push stays in the XY plane without
    			// rotation.
    			PlayerS.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
    			PlayerS.rigidbody.velocity = Vector3.zero;
    			// The player's state is saved, set to Tossed for the push, and restored 0.3
    			// seconds later by ExploreRestorer.
    			Explore_Movement.Player_States Restore = PlayerExplore.Over_State;
    			PlayerExplore.Over_State = Explore_Movement.Player_States.Tossed;
    			// The impulse uses the unnormalized offset, so it grows with distance: a player 2
    			// units away with ImpactForce 5 gets an impulse of magnitude 10.
    			PlayerS.rigidbody.AddForce((PlayerS.transform.position - ObjectTransform.position) * ImpactForce, ForceMode.Impulse);
    			PlayerExplore.StartCoroutine(ExploreRestorer(PlayerExplore,Restore));
    			}
    		Trackingtong.PlayOneShotOnSpecific(audio,ImpactSound);
    		if(!ProjectileDies)
    			{
    				collider.enabled = false;
    			}else if(ProjectileDies == DestroyingIsFadingIsNah){
    				collider.enabled = false;
    				GetComponent<MeshRenderer>().enabled = false;
    			}
    		}
    	
    	/// <summary>
    	/// Like PlayerDamageMethod but with no status roll and no push; only HP is reduced.
    	/// </summary>
    	private void EnemyDamageMethod(GameObject EnemyInside, Transform ObjectTransform, bool ProjectileDies)
    		{
    		bool DestroyingIsFadingIsNahMotherFuggerr = true;
    		EnemyHealthPointsScript ThatStoleMyLife;
    		ThatStoleMyLife = EnemyInside.GetComponent <EnemyHealthPointsScript>();
    		int Probability =Random.Range(0,100);
    		ThatStoleMyLife.HP-= Damage;
    		Trackingtong.PlayOneShotOnSpecific(audio,ImpactSound);
    		if(!ProjectileDies)
    			{
    				collider.enabled = false;
    			}else if(ProjectileDies == DestroyingIsFadingIsNahMotherFuggerr){
    				collider.enabled = false;
    				GetComponent<MeshRenderer>().enabled = false;
    			}
    		Impacted = true;
    		}
    	
    	private void OtherImpact(bool ProjectileDies)
    	{
    	bool DestroyingIsFadingIsNahMotherFugger = true;
    	// Bouncer and OnlyPlayer keep the collider active, but Impacted is still set below, so the
    	// projectile fades out and is recycled anyway.
    	switch(TypeOfSolid)
    		{
    		case SolidTypes.Bouncer:
    		break;
    		case SolidTypes.OnlyPlayer:
    		break;
    		case SolidTypes.Anything:
    		if(!ProjectileDies)
    			{
    				collider.enabled = false;
    			}else if(ProjectileDies == DestroyingIsFadingIsNahMotherFugger){
    				collider.enabled = false;
    				GetComponent<MeshRenderer>().enabled = false;
    			}
    		break;
    		}
    	Impacted = true;
    	}
    	
    	private void DirectionSetterM(GameObject TargetObjt)
    	{
    	bool RightOrOtherGoodGuess = true;
    	if(FlyingAnim!= null){Minator.Play(FlyingAnim);}
    	if(!InFrontOfPlayer){
    	// Puts the projectile on the target's Z plane; InFrontOfPlayer places it 0.03 units lower
    	// in Z.
    	transform.position = new Vector3(transform.position.x , transform.position.y,TargetObjt.transform.position.z);
    	}else
    	{
    	transform.position = new Vector3(transform.position.x , transform.position.y,TargetObjt.transform.position.z - 0.03f);
    	}
    	float DirectionX = TargetObjt.transform.position.x - transform.position.x;
    	float DirectionY = TargetObjt.transform.position.y - transform.position.y;
    	// Atan2 gives the heading in degrees, and negative results are shifted to 0–360 for the
    	// range checks: a target up and to the left, offset (-1,1), gives 135.
    	float _angle = Mathf.Atan2(DirectionY, DirectionX) * Mathf.Rad2Deg;
    	if (_angle < 0){_angle += 360.0f;}
    	transform.rotation = Quaternion.Euler(0, 0, _angle);
    	
    	// Headings from 90 to 270 point left, so the sprite is flipped on Y to stay upright after
    	// rotation; sprites drawn facing left are also always flipped on X.
    	if(!SpriteLooksRight){
    		if(_angle >= 0 && _angle < 90){Spriter.FlipX = true; Spriter.FlipY = false;}
    		else if(_angle >= 90 && _angle < 180){Spriter.FlipX = true;Spriter.FlipY = true;}
    		else if(_angle >= 180 && _angle < 270){Spriter.FlipX = true;Spriter.FlipY = true;}
    		else if(_angle >= 270 && _angle < 360){Spriter.FlipX = true;Spriter.FlipY = false;}
    		}else if(SpriteLooksRight == RightOrOtherGoodGuess){
    		if(_angle >= 0 && _angle < 90){Spriter.FlipY = false;}
    		else if(_angle >= 90 && _angle < 180){Spriter.FlipY = true;}
    		else if(_angle >= 180 && _angle < 270){Spriter.FlipY = true;}
    		else if(_angle >= 270 && _angle < 360){Spriter.FlipY = false;}
    		}
    	
    	
    	
    	// With InFrontOfPlayer the 0.03 Z offset stays in this vector before normalizing;
    	// otherwise its Z part is zero.
    	DirectionVector = TargetObjt.transform.position - transform.position;
    	DirectionVector = DirectionVector.normalized;
    	// Re-aiming, as DeflectingM does, restarts the full LifeTime instead of letting the old
    	// timer run on.
    	if(LifeRutine!=null){StopCoroutine(LifeRutine);}
    	LifeRutine = LifeTimer();
    	StartCoroutine(LifeRutine);
    	// Impacts disable the collider, so it is re-enabled here for every fresh aim.
    	collider.enabled = true;
    	}
    	
    	private void DeflectingM()
    		{
    		// Switches which tag counts as a hit before aiming back at Shooter.
    		ProjectileTarget = TargetStates.AfterEnemy;
    		DirectionSetterM(Shooter);
    		}
}
