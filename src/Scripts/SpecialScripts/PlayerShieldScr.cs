using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Durability comes from PlayerPrefs, and the state follows thirds of ShieldMaxDura. The object
/// switches itself off when hidden or broken.
/// </summary>
public class PlayerShieldScr : MonoBehaviour 
{
	//This script is for the Shield that the player can use to block the junk flung at him.
	//This takes him out of war mode and deactivates much of his movemnet til he
	//puts it away
	
	public Explore_Movement Explorer;
	public Vector3 TargetPos;//The position that the player separates from when he brings out the shield
	public float MoveSpeed;//How fast it goes.
	private float MaxTimeHolder;//The holder of the time
	public Color[] ShieldColors;//The colors of the different stats.
	public int ShieldMaxDura;//The shield at its course will have different colors which, in short, represent the different shields he'll be holding as he levels up the pref wire trunk.
	public int ShieldDuability;//Its duability.
	public int CompareDuability;//The comparer of the last this
	public GameObject BlockEffects;//The effects for when it blocks
	public float LightIntent;//The blockeffects light intensity
	private Light BlockLight;//The referrence and the particle systems of the blockeffects
	private ParticleSystem BlockParts;
	private tk2dSpriteAnimator Amminator;//The cursed and chained animator *shivers*
	private bool DrawFilter;//Draw the filter?
	public Texture2D Filter;//The image
	public float FilterTimer;//Its show length
	public GameObject CounterEffects;//The coutner effects
	public float CounterIntent;//The counter effects intensity
	private Light CounterLight;//And its stuff, again
	private ParticleSystem CounterParts;
	private IEnumerator FlashRutine;//The rutine holder
	private bool Cracked1 = false;//The cracking states
	private bool Cracked2 = false;
	public GameObject CoverSpriteObjt;//The cover sprites
	private tk2dSprite CoverSprite;//And its other
	public BattleHudButtonManagerScr ShieldHudScr;//The script that lights up the button trhough which the shield lveles are changed.
	public List<StringsBuilder> ShieldLevelPref = new List<StringsBuilder>();//The pref namws of the shields
	public List<FloatsBuilder> ShieldLevelsDarability = new List<FloatsBuilder>();//And the different durabilities
	public ShieldLevels ShieldLevel;//The level the shield is
	public OverStates OverState;//And the over state
	public ShieldStates ShieldState;//The shield state.
	public List<StringsBuilder> OtherSpriteNames = new List<StringsBuilder>();//The names of the other sprites that are used
	private int StartCounter;//The counter for starting.
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();//The tracking methods script
	
	
	//The States.
	public enum ShieldStates{OverHalf, LessHalf, Critical, Breaked, Hidding, Hitted}//The states of the shield.
	/// <summary>
	/// Order matters: StartCounter 1 to 4 maps to these levels in turn, and ShieldColors and
	/// ShieldLevelsDarability are read at StartCounter-1.
	/// </summary>
	public enum ShieldLevels{Basic, Sturdy, Super, Legendary}//The shield levels goes from Basic, Sturdy, Super, and Legendary.
	//The over states
	public enum OverStates{Useable, Broken}//Its over states.
	
	//The start.
	void Awake()
	{
		//Settings.
		Amminator = GetComponent<tk2dSpriteAnimator>();
		CoverSprite = CoverSpriteObjt.GetComponent<tk2dSprite>();
		
		//States
		if (PlayerPrefs.GetInt("UnbrokenShield") == 1) 
		{
			// A value of 1 means usable; any other value, including a missing key (read as 0),
			// means broken.
			OverState = OverStates.Useable;
		}
		else
		{
			ShieldHudScr.RefreshBoolsM();
			OverState = OverStates.Broken;
		}

	    //Here we'll use the trunk list to determine what the Shield levels of the Shield are.
	    StartCounter = 0;
		// Counts how many level prefs are set, whatever their positions: 1,0,1,0 gives 2, which is
		// Sturdy. At least one must be 1, since StartCounter-1 indexes the lists below.
		for (int R = 0; R < ShieldLevelPref.Count; R++)
		{
			if (PlayerPrefs.GetInt(ShieldLevelPref[R].Text) == 1) 
			{
				StartCounter++;
			}
		}

	    //We set the max Durability to this amount.
	    ShieldMaxDura = Mathf.RoundToInt(ShieldLevelsDarability[StartCounter-1].ParamValue);

		//We take the player's pref about the Shield durability
		//We do this in case we started the game over at a new street or if we tried to...
		//It won't transfer durabilities to said streets because we didn't overwrite 
		//those settings with the ones we have now. We'll do that in the Standoff.
		ShieldDuability = PlayerPrefs.GetInt("TempShieldDurability");
		// Starting equal means ShieldDamageM sees no hit on the first Update. Hiding later
		// restores durability to this value.
		CompareDuability = ShieldDuability;
		//The color is then changed.
		GetComponent<tk2dSprite>().color = ShieldColors[StartCounter-1];
		
		//Then we rely on that to determine the Shield level.
		switch (StartCounter) 
		{
			// There is no default: a count above 4 leaves ShieldLevel as set in the inspector.
			case 1:
			ShieldLevel = ShieldLevels.Basic;
			break;
			
			case 2:
			ShieldLevel = ShieldLevels.Sturdy;
			break;
			
			case 3:
			ShieldLevel = ShieldLevels.Super;
			break;
			
			case 4:
			ShieldLevel = ShieldLevels.Legendary;
			break;	
		}

		//Effects
		BlockLight = BlockEffects.GetComponent<Light>();
		BlockParts = BlockEffects.GetComponent<ParticleSystem>();
		CounterLight = CounterEffects.GetComponent<Light>();
		CounterParts = CounterEffects.GetComponent<ParticleSystem>();
		// All references are cached before Awake switches the object off, so OnEnable finds them
		// when the shield is brought out.
		FlashRutine = FlashTimer();
		
		//De-activate this at the start because it has the shield script on it.
		gameObject.SetActive(false);
	}

	//We start this
	void OnEnable()
	{
		// Sound flags are set before the state, so a crack sound for a threshold already passed
		// does not play again on showing.
		ShieldSoundSetterM();
		ShieldStateSetterM();
	}
	
	//The update.
	void Update() 
	{
	    // Damage runs first, so a hit sets Hitted before ShieldStateSetterM2, which leaves Hitted
	    // alone; the animations then read the final state.
	    ShieldDamageM();
		ShieldStateSetterM2();
		ShieldAnimsManager();
		ShieldMovingM();
		DrawFilterCheckM();
		CoverSpriteManagerM();
	}

	void CoverSpriteManagerM()
	{
		// The cover shows only while fighting in OtherFigthing with the shield up, when the clip
		// is on its last frame and the player is stuck by spit or web. Both cases use sprite 0.
		if (Explorer.Fight_States == Explore_Movement.Fighting_States.OtherFigthing) 
		{
			if (ShieldState != ShieldStates.Breaked 
			    && ShieldState != ShieldStates.Hitted && ShieldState != ShieldStates.Hidding) 
			{
				if (Amminator.CurrentFrame >= Amminator.CurrentClip.frames.Length - 1) 
				{
					// Mirrors the shield's facing.
					CoverSprite.FlipX = GetComponent<tk2dSprite>().FlipX;
					
					if (Explorer.CurrOtherCombatState == Explore_Movement.OtherCombatStates.SpitStuck) 
					{
						CoverAblerM(true);
						CoverSpriteMakerM(0);
					}

					else if (Explorer.CurrOtherCombatState == Explore_Movement.OtherCombatStates.WebStuck) 
					{
						CoverAblerM(true);
						CoverSpriteMakerM(0);
					}
					    
					else
					{
						CoverAblerM(false);
					}
				}
				else
				{
					CoverAblerM(false);
				}
				
			}
			else
			{
				CoverAblerM(false);
			}
		}
		else
		{
			CoverAblerM(false);
		}
	}

	void CoverSpriteMakerM(int Maker)
	{
		if (CoverSprite.name != OtherSpriteNames[Maker].Text) 
		{
			CoverSprite.SetSprite(OtherSpriteNames[Maker].Text);
		}
	}

	void CoverAblerM(bool ToMake)
	{
		// Toggles only on change, since this runs every frame.
		if (CoverSpriteObjt.activeInHierarchy != ToMake) 
		{
			CoverSpriteObjt.SetActive(ToMake);
		}
	}

	
	
	//Drawing the damned thing
	void OnGUI()
	{
		if (DrawFilter) 
		{
			// Stretches Filter over the whole screen while DrawFilter is true.
			GUI.depth = 0;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
		}
	}


	/// <summary>
	/// MoveSpeed is a per-frame Lerp fraction: 0.2 closes 20% of the remaining gap each frame, so
	/// the speed depends on frame rate.
	/// </summary>
	void ShieldMovingM()
	{
		//Taking in the target to move to.
		if (ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hidding) 
		{
			//Here we'll make it separate from the player and...
			transform.position = Vector3.Lerp(transform.position, TargetPos, MoveSpeed);
		}
	}
	
	
	
	void ShieldAnimsManager()
	{
		//Checking the Shield states.
		switch (ShieldState) 
		{
			//First one.
			case ShieldStates.OverHalf:
			
			// The IsPlaying guard keeps the clip from restarting every frame.
			if (!Amminator.IsPlaying("P Shield Full 2")) 
			{
				Amminator.Play("P Shield Full 2");
			}
			break;
			
			//The second one.
			case ShieldStates.LessHalf:
			
			if (!Amminator.IsPlaying("P Shield Half 2")) 
			{
				Amminator.Play("P Shield Half 2");
				// The crack sound plays only as the clip starts and Cracked1 is false.
				// ShieldSoundSetterM then sets the flag from durability, so it plays once per
				// crossing.
				if (!Cracked1) 
				{
					Trackingtong.PlayOneShotOnSecondary(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>()
					                                    .CharacterSounds[35].Clip);
					ShieldSoundSetterM();
				}
			}
			
			break;
			
			//The third one.
			case ShieldStates.Critical:
			
			if (!Amminator.IsPlaying("P Shield Critical 2")) 
			{
				Amminator.Play("P Shield Critical 2");
				if (!Cracked2) 
				{
					Trackingtong.PlayOneShotOnSecondary(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>()
					                                    .CharacterSounds[35].Clip);
					ShieldSoundSetterM();
				}
			}
			
			break;
			
			//Fourth one.
			case ShieldStates.Breaked:
			
			if (!Amminator.IsPlaying("P Shield Break 2")) 
			{
				Amminator.Play("P Shield Break 2");
				// The break sound plays once, when the break clip starts.
				Trackingtong.PlayOneShotOnSecondary(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>()
				                                    .CharacterSounds[36].Clip);
			}
			
			//We use the frames to determine when to de-activate this killer....
			if (Amminator.CurrentFrame == Amminator.CurrentClip.frames.Length-1) 
			{
				// On the last frame of the break clip, breakage is saved, stored durability is
				// zeroed, the HUD is refreshed and the filter cleared. The shield switches off
				// only after all that.
				PlayerPrefs.SetInt("UnbrokenShield", 0);
				PlayerPrefs.SetInt("TempShieldDurability", 0);
				ShieldHudScr.RefreshBoolsM();
				OverState = OverStates.Broken;
				if (FlashRutine != null)
				{
					StopCoroutine(FlashRutine);
				}
				DrawFilter = false;
				gameObject.SetActive(false);
			}
			break;
			
			//Fifth one.
			case ShieldStates.Hidding:
			
			// With durability left, hiding plays the hide clip and HiddingDelgator runs when it
			// completes. At zero it takes the break path instead.
			if (ShieldDuability > 0) 
			{
				if (!Amminator.IsPlaying("P Shield Hide 2")) 
				{
					Amminator.Play("P Shield Hide 2");
				}
				// Assignment replaces any earlier handler, so only this delegate fires on
				// completion.
				Amminator.AnimationCompleted = HiddingDelgator;
			}
			else
			{
				if (!Amminator.IsPlaying("P Shield Break 2")) 
				{
					Amminator.Play("P Shield Break 2");
				}
				
				//We use the frames to determine when to de-activate this killer....
				if (Amminator.CurrentFrame == Amminator.CurrentClip.frames.Length-1) 
				{
					PlayerPrefs.SetInt("UnbrokenShield", 0);
					PlayerPrefs.SetInt("TempShieldDurability", 0);
					ShieldHudScr.RefreshBoolsM();
					OverState = OverStates.Broken;
					if (FlashRutine != null)
					{
						StopCoroutine(FlashRutine);
					}
					DrawFilter = false;
					gameObject.SetActive(false);
				}
			}
			break;
			
			//Six one.
			case ShieldStates.Hitted:
			
			// Waits for the current clip to finish before HittingDelgator picks the new state.
			Amminator.AnimationCompleted = HittingDelgator;
			
			break;
		}
	}
	
	/// <summary>
	/// Uses integer thirds. With ShieldMaxDura 10, 10/3 is 3, so the bounds are 3 and 6: above 6 is
	/// OverHalf, 3 to 6 LessHalf, 1 to 2 Critical, and 0 or less Breaked.
	/// </summary>
	void HittingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		//Here we'll zero in on how much durability the shield has left..
		if (ShieldDuability > ShieldMaxDura / 3 * 2) 
		{
			if (ShieldState != ShieldStates.OverHalf) 
			{
				ShieldState = ShieldStates.OverHalf;
			}
		}
		else if (ShieldDuability >= (ShieldMaxDura / 3 * 1) 
		         && ShieldDuability <= ShieldMaxDura / 3 * 2)
		{
			if (ShieldState != ShieldStates.LessHalf) 
			{
				ShieldState = ShieldStates.LessHalf;
			}
		}
		else if (ShieldDuability > 0 && ShieldDuability < ShieldMaxDura / 3 * 1) 
		{
			if (ShieldState != ShieldStates.Critical) 
			{
				ShieldState = ShieldStates.Critical;
			}
		}
		else if (ShieldDuability <= 0) 
		{
			if (ShieldState != ShieldStates.Breaked) 
			{
				ShieldState = ShieldStates.Breaked;
			}
		}
	}
	
	/// <summary>
	/// Restores ShieldDuability to the last processed value before switching off.
	/// </summary>
	void HiddingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if (FlashRutine != null)
		{
			StopCoroutine(FlashRutine);
		}
		DrawFilter = false;
		//Here we restore the shield durability.
		ShieldDuability = CompareDuability;
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Same steps as the last-frame break handling in ShieldAnimsManager.
	/// </summary>
	void BreakingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		PlayerPrefs.SetInt("UnbrokenShield", 0);
		PlayerPrefs.SetInt("TempShieldDurability", 0);
		ShieldHudScr.RefreshBoolsM();
		OverState = OverStates.Broken;
		if (FlashRutine != null)
		{
			StopCoroutine(FlashRutine);
		}
		DrawFilter = false;
		gameObject.SetActive(false);
	}
	
	
	//The durability manager
	void ShieldDamageM()
	{
		//If our Durability have decreased...
		if (ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hidding 
		    && CompareDuability != ShieldDuability) 
		{
			//If we still can take damage...
			{
				//Make the numbers and chanage the color..
				Trackingtong.MakeShieldNumbers(gameObject, (CompareDuability - ShieldDuability).ToString());
				// Any change of ShieldDuability since the last processed value counts as a hit.
				// For example, going from 10 to 7 shows "3".
				ShieldState = ShieldStates.Hitted;
				if (!Amminator.IsPlaying("P Shield Hide 2")) 
				{
					Amminator.Play("P Shield Hide 2");
				}
				Trackingtong.PlayOneShotOnSecondary(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>()
				                                    .CharacterSounds[34].Clip);
				
				//Here we'll generate the block effect and light....
				EffectRotterM();
				BlockLight.intensity = LightIntent;
				BlockParts.Play();
				
				//And here we spawn the block FAB in the player too...
				GameObject.FindWithTag("Player").GetComponent<PlayerStaminaManagerScr>().SpawnBlockFabM();
				
				//Then stop the timer and  remove the damn screen filter for the playet.
				
				StopCoroutine(FlashRutine);
				DrawFilter = false;
				
				//Here we're going to make our comparer reconginze 
				//the new value for the next check.
				CompareDuability = ShieldDuability;
				
				if (FlashRutine != null)
				{
					StopCoroutine(FlashRutine);
				}
				DrawFilter = false;
				
				//Then we shall set the state of our Shield.
				ShieldStateSetterM();
			}

		}
	}
	
	//Here we'll set the the shield state from the durabilities.
	void ShieldStateSetterM()
	{
		//Check if it broke...
		if (ShieldDuability >= ShieldMaxDura / 3 * 2 && ShieldState != ShieldStates.Breaked) 
		{
			// Here the 2/3 bound is inclusive: with a maximum of 10, a durability of 6 is
			// OverHalf.
			if (ShieldState != ShieldStates.OverHalf) 
			{
				ShieldState = ShieldStates.OverHalf;
			}
		}
		else if (ShieldDuability >= (ShieldMaxDura / 3 * 1) 
		         && ShieldDuability < ShieldMaxDura / 3 * 2)
		{
			if (ShieldState != ShieldStates.LessHalf) 
			{
				ShieldState = ShieldStates.LessHalf;
			}
		}
		else if (ShieldDuability > 0 && ShieldDuability < ShieldMaxDura / 3 * 1) 
		{
			if (ShieldState != ShieldStates.Critical) 
			{
				ShieldState = ShieldStates.Critical;
			}
		}
		else if (ShieldDuability <= 0 && ShieldState != ShieldStates.Breaked) 
		{
			ShieldState = ShieldStates.Breaked;
		}
	}
	
	void ShieldSoundSetterM()
	{
		//Check if it broke...
		if (ShieldDuability >= ShieldMaxDura / 3 * 2) 
		{
			// The flags mirror the thirds: neither is set above 2/3, Cracked1 is set in the middle
			// third, and both are set below it or at zero.
			Cracked1 = false;
			Cracked2 = false;
		}
		else if (ShieldDuability >= (ShieldMaxDura / 3 * 1) 
		         && ShieldDuability < ShieldMaxDura / 3 * 2)
		{
			Cracked1 = true;
			Cracked2 = false;
		}
		else if (ShieldDuability > 0 && ShieldDuability < ShieldMaxDura / 3 * 1) 
		{
			Cracked1 = true;
			Cracked2 = true;
		}
		else if (ShieldDuability <= 0)
		{
			Cracked1 = true;
			Cracked2 = true;
		}
	}
	
	/// <summary>
	/// Never leaves Breaked, Hidding or Hitted, and never sets Breaked. The 2/3 bound is exclusive
	/// on both sides, so 6 out of 10 keeps the current state.
	/// </summary>
	void ShieldStateSetterM2()
	{
		//Check if it broke...
		if (ShieldDuability > ShieldMaxDura / 3 * 2 && ShieldState != ShieldStates.Breaked 
		    && ShieldState != ShieldStates.Hidding && ShieldState != ShieldStates.Hitted) 
		{
			if (ShieldState != ShieldStates.OverHalf) 
			{
				ShieldState = ShieldStates.OverHalf;
			}
		}
		else if (ShieldDuability >= (ShieldMaxDura / 3 * 1) 
		         && ShieldDuability < ShieldMaxDura / 3 * 2 && ShieldState != ShieldStates.Breaked 
		         		&& ShieldState != ShieldStates.Hidding && ShieldState != ShieldStates.Hitted)
		{
			if (ShieldState != ShieldStates.LessHalf) 
			{
				ShieldState = ShieldStates.LessHalf;
			}
		}
		else if (ShieldDuability > 0 && ShieldDuability < ShieldMaxDura / 3 * 1 
		         && ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hidding && 
		         ShieldState != ShieldStates.Hitted && ShieldState != ShieldStates.Critical) 
		{
			ShieldState = ShieldStates.Critical;
		}
	}
	
	//The effects rotation changer...
	void EffectRotterM()
	{
		if (GetComponent<tk2dSprite>().FlipX) 
		{
			// The block effects face the other way when the sprite is flipped.
			BlockEffects.transform.rotation = Quaternion.Euler(0, -90, 0);
		}
		else
		{
			BlockEffects.transform.rotation = Quaternion.Euler(0, 90, 0);
		}
	}
	
	//The effects rotation changer...
	void EffectRotterM2()
	{
		if (GetComponent<tk2dSprite>().FlipX) 
		{
			CounterEffects.transform.rotation = Quaternion.Euler(0, -90, 0);
		}
		else
		{
			CounterEffects.transform.rotation = Quaternion.Euler(0, 90, 0);
		}
	}
	
	
	//DOing this when we time-countered.
	public void MakeCounterEffects()
	{
		//Starting the rutine again.
		FlashRutine = FlashTimer();

		//Then we sync the timer value.
		MaxTimeHolder = Time.time + FilterTimer;
		
		//Then the Counter effects......
		EffectRotterM2();
		// MaxTimeHolder opens the window DrawFilterCheckM uses: a counter at time 12 with
		// FilterTimer 0.5 shows the filter until 12.5.
		CounterLight.intensity = CounterIntent;
		CounterParts.Play();
		
		//Here we make a stamina FAB spawn in the player myndcatcher..
		GameObject.FindWithTag("Player").GetComponent<PlayerStaminaManagerScr>().SpawnParryFabM();
	}
	
	void DrawFilterCheckM()
	{
		//If we reached the end time, well end the filter above.
		if (Time.time > MaxTimeHolder) 
		{
			if (DrawFilter) 
			{
				DrawFilter = false;
			}

		}
		else if (!DrawFilter)
		{
			// While Time.time is within the window, the filter is forced on every frame. Before
			// the first counter MaxTimeHolder is 0, so it stays off.
			DrawFilter = true;
		}
	}
	
	
	//Here is the timer for the filter.......
	private IEnumerator FlashTimer()
	{
		//Here we do our timer, and turn on the filter
		DrawFilter = true;
		// Turns the filter off FilterTimer seconds after it was turned on.
		yield return new WaitForSeconds(FilterTimer);
		DrawFilter = false;
	}






}
