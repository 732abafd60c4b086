using System.Collections.Generic;
using UnityEngine;

/**This script is what differentiates the player from other characters.
*It controls when and how he gets stamina and how much we ge,
* */

[System.Serializable]
public class PlayerStaminaChinksBuilder
{
	//This is the essence of this script....
	//A PlayerStaminaChinksBuilder consists of the "chunk" of stamina it yields once fed into 
	//the bar. AND it tells us wether or not it's time to deplete it into the main meter...
	public bool CanConsume;//For detcing wether we can consume it into our stamina meter
	/// <summary>
	/// Drained by AddSpeed each frame. It can go below zero on the last step, and the chunk is
	/// removed then.
	/// </summary>
	public float StaminaYield;//The actual stamina given
	
	//Cunstructore...
	public PlayerStaminaChinksBuilder(float Value)
	{
		//Declaring the incomming amount...
		StaminaYield = Value;
		
		//Making sure we're not slugging it down right away....
		CanConsume = false;
	}
}

/// <summary>
/// Feeds queued stamina chunks into Explore_Movement.CurrStamina, only while fighting or paused.
/// </summary>
public class PlayerStaminaManagerScr : MonoBehaviour 
{
	//Enums
	public enum Staters{Idle, AwaitingFab, AddingStamina}
	
	//The settings
	public Staters CurrState;//The state we're in...
	public List<PlayerStaminaChinksBuilder> Chunks = new List<PlayerStaminaChinksBuilder>();//The list of chunks we're adding..
	private Explore_Movement Explorer;//THe cogcatcher.. 
	public float AddSpeed;//Much like putting water into a bucket. If you pour all of it in there at once? It's gonna overflow.
	public Component FlashyFab;//The lightning FAB
	public Vector3 SpawnPosOffset;//The offset to the spawned FAB
	public Component[] LetterFabs;//The letters FABs
	public Component BlockFab;//The block FAB.
	public Component ParryFab;//The counter effects FAB.
	public StaminaBarAnimScr BarAnimer;//The script that handles the bar's animations and the meter animations too....
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	
	//Starting..
	void Start()
	{
		//The leg get.....
		Explorer = GetComponent<Explore_Movement>();
		// Pools are created here, so SpawnBlockFabM, SpawnParryFabM and the chunk methods need
		// Start to have run.
		ObjectPool.CreatePool<Component>(FlashyFab);
		for (int V = 0; V < LetterFabs.Length; V++) 
		{
			ObjectPool.CreatePool<Component>(LetterFabs[V]);
		}
		ObjectPool.CreatePool<Component>(BlockFab);
		ObjectPool.CreatePool<Component>(ParryFab);
		
		//Making sure that any left-over chunks in the previous batlle...
		//Don't mix back in.....
		Chunks.Clear();
	}
	
	void Update() 
	{
		UberM();
	}
	
	//Checking to wether we're in war mode on nah?
	void UberM()
	{
		// Paused counts as combat, so queued chunks survive a pause.
		if (Explorer.Over_State == Explore_Movement.Player_States.Fighting 
		    || Explorer.Over_State == Explore_Movement.Player_States.Paused) 
		{
			CombattingM();
		}
		else
		{
			NomCombattingM();
		}
	}
	
	//This spawns the BLYOCK FAB.
	public void SpawnBlockFabM()
	{
		ObjectPool.Spawn(BlockFab, transform.position);
	}
	
	//THis the COUNTER EFFECTS FAB....
	public void SpawnParryFabM()
	{
		ObjectPool.Spawn(ParryFab, transform.position);
	}

	//The method for when we're adding.
	public void MakeChunkAddingM(float ToAdd)
	{
		//Inserting a chunk...
		Chunks.Add(new PlayerStaminaChinksBuilder(ToAdd));
		
		//Spawning the obligatory lightning and letter FABS...
		ObjectPool.Spawn(FlashyFab, transform.position+SpawnPosOffset);//THis lightning FAB
		ObjectPool.Spawn(LetterFabs[Trackingtong.RandomizerMethod(LetterFabs.Length, 0, 200 * LetterFabs.Length, 0)], transform.position);

		//Sounding it off......
		Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[24].Clip);
		
		//If we're not adding, then we have to add,
		//And we let the timer gors from there....
		if (CurrState == Staters.Idle) 
		{
			// Only Idle moves on to AwaitingFab. A chunk added while stamina is already being
			// added just joins the queue.
			CurrState = Staters.AwaitingFab;
		}
	}
	
	//The method for when we're adding without the letter...
	public void MakeChunkAddingNoLettersM(float ToAdd)
	{
		//Inserting a chunk...
		Chunks.Add(new PlayerStaminaChinksBuilder(ToAdd));
		
		//Spawning the obligatory lightning and letter FABS...
		ObjectPool.Spawn(FlashyFab, transform.position+SpawnPosOffset);//THis lightning FAB
		
		//Sounding it off......
		Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[24].Clip);
		
		//If we're not adding, then we have to add,
		//And we let the timer gors from there....
		if (CurrState == Staters.Idle) 
		{
			CurrState = Staters.AwaitingFab;
		}
	}
	
	//The Combat state
	void CombattingM()
	{
		//Checking the state and activtating 
		switch (CurrState) 
		{
			//First one
			case Staters.Idle:
				IdleM();
			break;
			
			//Second one
			case Staters.AwaitingFab:
				AwaitingFabM();
			break;
			
			//Third one
			case Staters.AddingStamina:
				AddingStaminaM();
			break;
		}
	}

	//The initail stamina state state.
	void IdleM()
	{
		//Deactivating the Bar here.
		if (BarAnimer != null && BarAnimer.CurrState != StaminaBarAnimScr.Staters.Idle
		    && BarAnimer.CurrState != StaminaBarAnimScr.Staters.Shrinking) 
		{
			BarAnimer.DeactivateM();
		}
	}
	
	//The Adding the state sate
	void AddingStaminaM()
	{
		//Consuming if we can....
		CheckIfCanConsumeM();
		
		//Checking to see if we ran out....
		if (Chunks.Count > 0) 
		{
			if (Chunks[0].CanConsume) 
			{
				// Yield 10 at AddSpeed 0.5 takes 20 frames. The yield keeps draining at full
				// stamina, so the surplus is lost.
				if (Explorer.CurrStamina < Explorer.MaxStamina) 
				{
					Explorer.CurrStamina += AddSpeed;
				}

				//Yielding some more...
				Chunks[0].StaminaYield -= AddSpeed;
				
				//Deactivating this chunking....
				if (Chunks[0].StaminaYield <= 0) 
				{
					// Chunks are removed from the front, so they are consumed in arrival order.
					Chunks.RemoveAt(0);
				}
			}
		}
		//Yes, we ran out.
		else
		{
			//Deactivating the Bar here.
			BarAnimer.DeactivateM();
			CurrState = Staters.Idle;
		}
	}
	
	//This is for figuring out what to do with the data we have...
	void CheckIfCanConsumeM()
	{
		//First we see wether we're trying to consume...
		GameObject[] Sablers = GameObject.FindGameObjectsWithTag("Stamina Counter");
		if (Sablers.Length > 0) 
		{
			for (int V = 0; V < Sablers.Length; V++) 
			{
				FlashyStaminaFabScr Counter = Sablers[V].GetComponent<FlashyStaminaFabScr>();
				// An Inactive counter is a finished lightning FAB. Marking it InPool before
				// recycling keeps it from being counted again.
				if (Counter.CurrState == FlashyStaminaFabScr.Staters.Inactive) 
				{
					//Make it nominty...
					Counter.CurrState = FlashyStaminaFabScr.Staters.InPool;
					ObjectPool.Recycle(Sablers[V].transform);
					
					//Make the chunk consumable!
					PlayerStaminaChinksBuilder Waiting = Chunks.Find(C => !C.CanConsume);
					// Unlocks the oldest locked chunk, at most one per frame because of the break.
					// The sound plays even when no chunk is waiting.
					if (Waiting != null) Waiting.CanConsume = true;
					SoundChunkFeedingM();
					break;
				}
			}
		}
	}

	//The awaing fab state
	void AwaitingFabM()
	{
		//First we see wether we're trying to consume...
		GameObject[] Sablers = GameObject.FindGameObjectsWithTag("Stamina Counter");
		if (Sablers.Length > 0) 
		{
			for (int V = 0; V < Sablers.Length; V++) 
			{
				FlashyStaminaFabScr Counter = Sablers[V].GetComponent<FlashyStaminaFabScr>();
				if (Counter.CurrState == FlashyStaminaFabScr.Staters.Inactive) 
				{
					//Make it nominty...
					Counter.CurrState = FlashyStaminaFabScr.Staters.InPool;
					// Chunks[0] exists here: AwaitingFab is entered only after a chunk is added,
					// and the list is cleared only together with the reset to Idle.
					ObjectPool.Recycle(Sablers[V].transform);

					//Make the chunk consumable!
					Chunks[0].CanConsume = true;
					SoundChunkFeedingM();
					
					//Activating the Bar here.
					BarAnimer.ActivateM();
					
					CurrState = Staters.AddingStamina;
					
					break;
				}
			}
		}
	}

	//The sound of the chunk feeding
	public void SoundChunkFeedingM()
	{
		Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[26].Clip);
	}

	//For when we're not combatting
	void NomCombattingM()
	{
		//Console...If any chunks remained...
		if (Chunks.Count > 0) 
		{
			// Leftover chunks are dropped outside combat, so the next fight starts from Idle with
			// an empty queue.
			CurrState = Staters.Idle;
			Chunks.Clear();
		}
	}
	
	
}
