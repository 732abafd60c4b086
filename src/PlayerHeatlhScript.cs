/*
 * Tracks the player's health each frame, showing damage and healing numbers when it changes,
 * running the death sequence at zero, and applying timed damage for poison or burn statuses.
 * Update drives everything: it refreshes the low-health warning, compares CurrentHealth to the
 * CompareHealth snapshot, handles death, then lets StatusesManagerMethod react to a change of
 * CurrStatus. Status changes go through StatusSetterMethod, which starts or stops the
 * StatusDamageMethod coroutine loop and shares TempTime and TempDamage with it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerHeatlhScript : MonoBehaviour
{
	
	public enum Statuses
	{
		Normal,
		Poisoned,
		Burnt
	}
	
	/// <summary>
	/// CurrentHealth is reset to MaxHealth in Start only when a game starter is found.
	/// </summary>
	public int MaxHealth = 50, CurrentHealth;
	public int CompareHealth;
	public bool HealthStarter;
	private bool OneSound;
	public GameStarterScript Starter;
	public bool Damaged;
	public AudioClip DeathSound;
	public AudioSource AuSource1, AuSource2;
	public int FractionDanger;
	public Statuses CurrStatus;
	/// <summary>
	/// Last status applied, so a status is set up once per change rather than every frame.
	/// </summary>
	private Statuses PrevState;
	private float TempTime;
	private int TempDamage;
	public List<StatusesBuilder> StatusBuilders = new List<StatusesBuilder>();
	private bool CanVibrate;
	private Explore_Movement Explorer;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	
	//controls the player's hp as well as the status debuffs
	
	void Start()
	{
		
		Explorer = GetComponent<Explore_Movement>();
		
		if(GameObject.Find("Gamestarter") != null)
		{
			Starter = GameObject.Find("Gamestarter").GetComponent<GameStarterScript>();
		}
		
		// Without a game starter, CurrentHealth keeps whatever value it already holds.
		if(Starter != null)
		{
			CurrentHealth = MaxHealth;
		}
		
		CanVibrate = Explorer.VibrationOn;
		
		CompareHealth = CurrentHealth;
		OneSound = false;
		PrevState = PlayerHeatlhScript.Statuses.Normal;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		DangerEnabler();
		
		
		
		// A drop of, say, 50 to 43 shows "7", passes 7 to the burst energy manager, and triggers a
		// short rumble.
		if(CompareHealth > CurrentHealth)
		{
			Trackingtong.MakeDamageNumbers(gameObject, (CompareHealth - CurrentHealth).ToString());
			GetComponent<PlayerBurstEnergyManagerScr>().Val = CompareHealth - CurrentHealth;
			CompareHealth = CurrentHealth;
			Explorer.NoteSoundsResetter();
			Explorer.RumbleController(CanVibrate, 0.1f);
		}
		
		if(CompareHealth < CurrentHealth)
		{
			Trackingtong.MakeHealingNumbers(gameObject, (CurrentHealth - CompareHealth).ToString());
			CompareHealth = CurrentHealth;
		}
		
		
		if(CurrentHealth <= 0)
		{
			rigidbody.velocity= Vector3.zero;
			
			if(rigidbody.useGravity){rigidbody.useGravity = !rigidbody.useGravity;}
			
			// Explore_Movement is disabled at the end of this block, so the death setup runs only
			// on the first frame at zero health.
			if(GetComponent<Explore_Movement>().enabled)
			{
				collider.enabled = false;
				Explorer.Over_State = Explore_Movement.Player_States.Exploring;
				CurrStatus = Statuses.Normal;
				for(int i = 0; i < SecondaryScripts.Length; i++)
				{
					SecondaryScripts[i].enabled = false;
				}
				Explorer.Over_State = Explore_Movement.Player_States.Dead;
				GetComponent<tk2dSpriteAnimator>().Play("Death Boom");
				Explorer.enabled = false;
			}
			
			// OneSound keeps the death sound from replaying on later frames while health stays at
			// zero.
			if(!OneSound)
			{
				AuSource1.PlayOneShot(DeathSound);
				OneSound = true;
				AuSource2.enabled = false;
			}
			
			
			if(!GetComponent<GameOverPlayerScript>().enabled)
			{
			
				StartCoroutine(WaitForOverMenu());
			
			}
			
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted = BoomDelegate;
				
		}
		
		
		
		StatusesManagerMethod();
		
		
	}
	
	/// <summary>
	/// Turns the animator off once a clip completes, so it does not keep animating after the death
	/// clip.
	/// </summary>
	void BoomDelegate(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		GetComponent<tk2dSpriteAnimator>().enabled = false;

	}
	
	
	
	void StatusesManagerMethod()
	{
		
		switch(CurrStatus)
		{
			
			case Statuses.Normal:
			if(PrevState != Statuses.Normal){StatusSetterMethod(Statuses.Normal);}
			break;
			
			case Statuses.Poisoned:
			if(PrevState != Statuses.Poisoned){StatusSetterMethod(Statuses.Poisoned);}
			break;
			
			case Statuses.Burnt:
			if(PrevState != Statuses.Burnt){StatusSetterMethod(Statuses.Burnt);}
			break;
			
		}
		
	}
	
	/// <summary>
	/// Every particle effect is hidden and running coroutines are stopped before a new status is
	/// applied. Only the first builder whose Status matches is used, and if none matches, no damage
	/// loop starts.
	/// </summary>
	void StatusSetterMethod(Statuses ToSet)
	{
		
		if(ToSet == Statuses.Normal)
		{
			
			for(int i = 0; i < StatusBuilders.Count; i++)
			{
				StatusBuilders[i].StatusParticles.SetActive(false);
			}
			
			TempTime = 0;
			TempDamage = 0;
			
			GetComponent<tk2dSprite>().color = Color.white;
			StopAllCoroutines();
		}
		else
		{
		
			
			for(int i = 0; i < StatusBuilders.Count; i++)
			{
				StatusBuilders[i].StatusParticles.SetActive(false);
			}
			
			StopAllCoroutines();
			
			for(int i = 0; i < StatusBuilders.Count; i++)
			{
				if(ToSet == StatusBuilders[i].Status)
				{
					if(!StatusBuilders[i].StatusParticles.activeInHierarchy){StatusBuilders[i].StatusParticles.SetActive(true);}
					
					TempTime = StatusBuilders[i].StatusWaitTime;
					TempDamage = StatusBuilders[i].StatusDamage;
					
					tk2dSprite Tester = GetComponent<tk2dSprite>();
					if(Tester.color != StatusBuilders[i].StatusColor){Tester.color = StatusBuilders[i].StatusColor;}
					
					StartCoroutine(StatusDamageMethod());
					
					break;
				}
			}			
		}
		
		PrevState = ToSet;
		
	}
	
	/// <summary>
	/// Ticks repeat until StopAllCoroutines is called; with StatusWaitTime 2 and StatusDamage 3,
	/// the player loses 3 health every 2 seconds.
	/// </summary>
	IEnumerator StatusDamageMethod()
	{
		
		yield return new WaitForSeconds(TempTime);
		
		CurrentHealth -= TempDamage;
		
		StartCoroutine(StatusDamageMethod());
		
	}
	
	
	void DangerEnabler()
	{
		
		// The threshold uses integer division: with MaxHealth 50 and FractionDanger 4 it is 12, so
		// health 11 enables the warning and 12 or more asks it to stop. A FractionDanger of 0
		// throws a DivideByZeroException.
		if(CurrentHealth >= (MaxHealth/FractionDanger))
		{
			if(GetComponent<LowHealthScript>().enabled)
			{
				GetComponent<LowHealthScript>().Stopping = true;
			}
			
		}
		else if(CurrentHealth < (MaxHealth/FractionDanger) && CurrentHealth > 0)
		{
			if(!GetComponent<LowHealthScript>().enabled)
			{
				GetComponent<LowHealthScript>().enabled = true;
			}
		}
		else if(CurrentHealth <= 0)
		{
			if(GetComponent<LowHealthScript>().enabled)
			{
				GetComponent<LowHealthScript>().Stopping = true;
			}
		}
		
		
	}
	
	
	/// <summary>
	/// Scripts that are disabled when the player dies.
	/// </summary>
	public MonoBehaviour[] SecondaryScripts;
	
	IEnumerator WaitForOverMenu()
	{
		
		// Delay before the game over script is enabled.
		yield return new WaitForSeconds(1.9f);
		
		GetComponent<GameOverPlayerScript>().enabled = true;
		
	}
	
}
