/*
 * While Active, the object slides horizontally between MinX and MaxX, turns around at each bound
 * and counts its arrivals there; after NumberOfCharges + 1 arrivals it hands the fight back to
 * BossManager in the Flying state. Update calls Charger first, which moves the object along
 * whichever direction flag is set, and then ChargesChecker, which reads the new position to turn,
 * count or finish. OnTriggerEnter damages and knocks back the player at most once per pass,
 * because Hitted is cleared only when a bound is reached. The looping audio plays only while
 * Active.
 */
using UnityEngine;
using System.Collections;

public class ChargingMothQueenScript : MonoBehaviour 
{
	//Refrences
	public MoothQueenFightManager BossManager;
	
	//Activation Settings
	public bool Active;
	
	//Stats Variables
	public int Damage;
	
	//Pos Variables
	public float MinX;
	public float MaxX;
	/// <summary>
	/// Candidate y positions: each turn snaps the object to one of these at random, so the array
	/// needs at least one entry.
	/// </summary>
	public float[] Heighs;
	
	//Speed Variables
	public int NumberOfCharges;
	public float Speed;
	
	//Movement Variables
	public bool LeftCharge;
	public bool RightCharge;
	
	//Animation State Variables
	private int currentcharge;
	/// <summary>
	/// Latch so each arrival at a bound counts once; it is cleared only while x lies strictly
	/// between MinX and MaxX.
	/// </summary>
	private bool addedcharge;
	
	//Animator
	private tk2dSpriteAnimator Animars;
	
	//Status Bool
	private bool Hitted;
	
	//Trailer
	public GameObject Trailer;
	
	//Player Return Coroutine
	private IEnumerator  PlayerRestore(GameObject Player)
	{
		// The player stays in the Tossed state for 0.3 seconds before being put back to Exploring.
		yield return new WaitForSeconds(0.3f);
		
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
	}
	
	//The Player Detector
	void OnTriggerEnter(Collider Triggertote)
	{
		// Hitted blocks repeat hits until ChargesChecker clears it at a bound, so one pass deals
		// Damage once.
		if(Triggertote.gameObject.tag == "Player" && Hitted == false)
		{
			//Bool Activation
			Hitted = true;
			
			//Damage the Dude
			Triggertote.gameObject.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
			
			//Ensure there's no Visible Dialog
			if(Triggertote.gameObject.GetComponent<DialogScript>().enabled == true)
			{
				Triggertote.gameObject.GetComponent<DialogIconScript>().enabled = false;
				Triggertote.gameObject.GetComponent<DialogBoxScript>().enabled = false;
				Triggertote.gameObject.GetComponent<DialogScript>().enabled = false;
			}
			
			//Toss the Dude
			Triggertote.gameObject.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;;
			// Impulse along the XY offset from this object to the player, scaled by 4; a player 2
			// right and 1 above gets (8,4,0), so farther contacts push harder.
			Triggertote.gameObject.rigidbody.AddForce(new Vector3(Triggertote.gameObject.transform.position.x
				- this.transform.position.x,
				Triggertote.gameObject.transform.position.y 
				- this.transform.position.y,
				0)* 4,ForceMode.Impulse);
			
			//Player Start back
			StartCoroutine(PlayerRestore(Triggertote.gameObject));
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		currentcharge = 0;
		Animars = this.GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Active == true)
		{
			if(this.audio.isPlaying == false)
				this.audio.Play();
			
			// Moving before checking means a bound crossed this frame is handled in the same
			// frame.
			Charger();
			ChargesChecker();
		}
		else if(this.audio.isPlaying == true)
			this.audio.Stop();
	}
	
	void Charger()
	{
		if(LeftCharge == true)
		{
			// World-space translate, so the object's rotation does not change the direction; Speed
			// is in units per second.
			this.transform.Translate(Vector3.left*Speed*Time.deltaTime,Space.World);
			Animars.Play("Moth Queen L Charge");
		}
		
		if(RightCharge == true)
		{
			this.transform.Translate(Vector3.right*Speed*Time.deltaTime,Space.World);
			Animars.Play("Moth Queen R Charge");
		}
	}
	
	void ChargesChecker()
	{
		if(this.transform.position.x > MinX)
		{
			if(this.transform.position.x < MaxX)
				addedcharge = false;
		}
		
		if(this.transform.position.x >= MaxX)
		{
			Hitted = false;
			// Trace with NumberOfCharges = 2: arrivals at counts 0, 1 and 2 turn the object and
			// raise the count to 1, 2 and 3; at 3 the block below fires in the same frame.
			if(currentcharge <= NumberOfCharges)
			{
				RightCharge = false;
				LeftCharge = true;
				
				if(addedcharge == false)
				{
					currentcharge += 1;
					addedcharge = true;
					// Random.Range with ints excludes the max, so any index from 0 to Length-1 can
					// be picked.
					this.transform.position = new Vector3 (this.transform.position.x, Heighs[Random.Range(0,Heighs.Length)], 
					                                       this.transform.position.z);
				}
			}
			
			if(currentcharge > NumberOfCharges)
			{
				// Needs a scene object named "Flying Moth Queen". The second test reads the
				// position already set by the first, so the final x depends on where WaitPos.x - 6
				// lies relative to this object.
				if(GameObject.Find("Flying Moth Queen").transform.position.x 
				   > this.transform.position.x)
					GameObject.Find("Flying Moth Queen").transform.position = new Vector3(BossManager.WaitPos.x - 6 , BossManager.WaitPos.y - 1.1f
					                                                                      , GameObject.Find("Flying Moth Queen").transform.position.z);
				if(GameObject.Find("Flying Moth Queen").transform.position.x
				   < this.transform.position.x)
					GameObject.Find("Flying Moth Queen").transform.position = new Vector3(BossManager.WaitPos.x + 6 , BossManager.WaitPos.y - 1.1f
					                                                                      , GameObject.Find("Flying Moth Queen").transform.position.z);
				// Ends the sequence: resets flags and counters so a later activation starts fresh.
				// Clearing Active makes the next Update stop the audio and the movement.
				BossManager.CurrentState = MoothQueenFightManager.MothQueenFightState.Flying;
				RightCharge = false;
				LeftCharge = false;
				currentcharge = 0;
				addedcharge = false;
				Active = false;
				Trailer.SetActive(false);
			}
		}
		
		// Mirrors the MaxX branch with the turn reversed. When it finishes, the right-hand
		// placement uses WaitPos.y - 2 instead of - 1.1, and Trailer is left as it is.
		if(this.transform.position.x <= MinX)
		{
			Hitted = false;
			if(currentcharge <= NumberOfCharges)
			{
				RightCharge = true;
				LeftCharge = false;
				
				if(addedcharge == false)
				{
					currentcharge += 1;
					addedcharge = true;
					this.transform.position = new Vector3 (this.transform.position.x, Heighs[Random.Range(0,Heighs.Length)], 
					                                       this.transform.position.z);
				}
			}
			
			if(currentcharge > NumberOfCharges)
			{
				if(GameObject.Find("Flying Moth Queen").transform.position.x 
				   > this.transform.position.x)
					GameObject.Find("Flying Moth Queen").transform.position = new Vector3(BossManager.WaitPos.x - 6 , BossManager.WaitPos.y - 1.1f
					                                                                      , GameObject.Find("Flying Moth Queen").transform.position.z);
				if(GameObject.Find("Flying Moth Queen").transform.position.x
				   < this.transform.position.x)
					GameObject.Find("Flying Moth Queen").transform.position = new Vector3(BossManager.WaitPos.x + 6 , 
					                                                                      BossManager.WaitPos.y - 1f - 1f
					                                                                      , GameObject.Find("Flying Moth Queen").transform.position.z);
				
				BossManager.CurrentState = MoothQueenFightManager.MothQueenFightState.Flying;
				RightCharge = false;
				LeftCharge = false;
				currentcharge = 0;
				addedcharge = false;
				Active = false;
			}
		}
	}
}
