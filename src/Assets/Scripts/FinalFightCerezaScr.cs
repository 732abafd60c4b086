/*
 * Drives a sprite character through the final fight. It is carried, falls until a short downward
 * ray hits ground, idles, and can rise to Values[3]. MakeAttackRiseM starts the attack chain: rise
 * from BackRisingStartPos, wait, tackle leftward while dragging MrStitches, rise again and idle at
 * BackIdlingPos facing him. Anims and Values are read by index, with Values[0] reused as a
 * deadline.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinalFightCerezaScr : MonoBehaviour {

	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Minator;
	
	public GameObject MrStitches;
	
	#region PlayerVariables
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	#endregion PlayerVariables

	public Vector3 BackRisingStartPos;
	public Vector3 TackleStaringPos;
	public Vector2 CarryingOffset;
	public Vector3 BackIdlingPos;
	public enum Staters{
		BeingCarried,
		Dropping,
		PreCombatIdling,
		FirstRise,
		AwaitingTurn,
		BackRising,
		AwaitingTackle,
		Tackling,
		TackleRising,
		BackIdling
	}
	public Staters CurrState;
	private float HeighHolder;
	public bool Hitted;
	
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	private RaycastHit Hitter;
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// Fires only when MrStitches touches it. The player is put in Interacting facing left, and his
	/// y is saved so TacklingM can restore it. The collider is disabled so the hit registers once.
	/// </summary>
	void OnTriggerEnter(Collider Detektor){
		if(Detektor.gameObject == MrStitches){
			HeighHolder = MrStitches.transform.position.y;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = true;
			Explorer.right = false;
			collider.enabled = false;
			Hitted = true;
		}
	}
	#region StandardMethods
	void Start () {
		Spritter = GetComponent("tk2dSprite") as tk2dSprite;
		Minator = GetComponent("tk2dSpriteAnimator") as tk2dSpriteAnimator;
		
		Trackingtong.PlayerFindingMethod2(ref PlayerS);
		Explorer = PlayerS.GetComponent<Explore_Movement>();
		Spritter.FlipX = true;
	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	#endregion StandardMethods
	
	#region PathfindingMethods
	void UberM(){
		switch (CurrState){
		case Staters.BeingCarried:
			BeingCarriedM();
			break;
		case Staters.Dropping:
			DroppingM();
			break;
		case Staters.PreCombatIdling:
			PreCombatIdleM();
			break;
		case Staters.FirstRise:
			FirstRiseM();
			break;
		case Staters.AwaitingTurn:
			break;
		case Staters.BackRising:
			BackRisingM();
			break;
		case Staters.AwaitingTackle:
			AwaitingTackleM();
			break;
		case Staters.Tackling:
			TacklingM();
			break;
		case Staters.TackleRising:
			TackleRisingM();
			break;
		case Staters.BackIdling:
			BackIdlingM();
			break;
		}
	}

	void BackIdlingM(){
		Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
		if(MrStitches.transform.position.x <= transform.position.x){
			Spritter.FlipX = true;
		}
		else{
			Spritter.FlipX = false;
		}
	}
	
	/// <summary>
	/// Snaps to BackIdlingPos on reaching the top height instead of rising further.
	/// </summary>
	void TackleRisingM(){
		Trackingtong.MakeAnimPlay(Minator, Anims[3].Text);
		if(transform.position.y >= Values[3].ParamValue){
			transform.position = BackIdlingPos;
			CurrState = Staters.BackIdling;
		}
		else{
			transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Ends the tackle once x reaches Values[5], putting MrStitches back at his saved height. Until
	/// then it moves left at Values[6] and, after a hit, pins him at CarryingOffset from itself.
	/// </summary>
	void TacklingM(){
		
		if(transform.position.x <= Values[5].ParamValue){
			MrStitches.transform.position = new Vector3(MrStitches.transform.position.x, HeighHolder, MrStitches.transform.position.z);
			CurrState = Staters.TackleRising;
		}
		else{
			Trackingtong.MakeAnimPlay(Minator, Anims[4].Text);
			transform.Translate(Vector3.left * Values[6].ParamValue * Time.deltaTime);
			if(Hitted){
				MrStitches.transform.position = new Vector3(transform.position.x + CarryingOffset.x, transform.position.y + CarryingOffset.y, MrStitches.transform.position.z);
			}
		}
	}
	
	/// <summary>
	/// Waits for the deadline set in BackRisingM and also for the player to be Fighting. Hitted is
	/// cleared so that only a new contact drags MrStitches.
	/// </summary>
	void AwaitingTackleM(){
		if(Time.time > Values[0].ParamValue && Explorer.Over_State == Explore_Movement.Player_States.Fighting){
			transform.position = TackleStaringPos;
			
			var Colder = GetComponent<BoxCollider>();
			// Box width becomes a fixed 0.475 and depth becomes 10. The collider, disabled in
			// MakeAttackRiseM, becomes active here for the tackle.
			Colder.size = new Vector3(0.475f, Colder.size.y, 10);
			Colder.enabled = true;
			Hitted = false;
			
			CurrState = Staters.Tackling;
		}
	}
	
	void BackRisingM(){
		Trackingtong.MakeAnimPlay(Minator, Anims[3].Text);
		if(transform.position.y >= Values[3].ParamValue){
			// Overwrites the inspector value in Values[0] with a deadline: at Time 30 with
			// Values[4] = 2, the tackle can start after 32.
			this.Values[0].ParamValue = Time.time + Values[4].ParamValue;
			CurrState = Staters.AwaitingTackle;
		}
		else{
			transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// The collider is a disabled trigger during the rise, so OnTriggerEnter cannot fire until
	/// AwaitingTackleM enables it.
	/// </summary>
	public void MakeAttackRiseM(){
		transform.position = BackRisingStartPos;
		rigidbody.useGravity = false;
		collider.isTrigger = true;
		collider.enabled = false;
		CurrState = Staters.BackRising;
	}
	
	void FirstRiseM(){
		// The first frame only turns off gravity and clears the fall velocity. Rising begins on
		// the next frame.
		if(rigidbody.useGravity){
			rigidbody.useGravity = false;
			rigidbody.velocity = Vector3.zero;
		}
		else{
			Trackingtong.MakeAnimPlay(Minator, Anims[3].Text);
			if(transform.position.y >= Values[3].ParamValue){
				CurrState = Staters.AwaitingTurn;
			}
			else{
				transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
			}
		}
	}
	
	void PreCombatIdleM(){
		transform.rotation = Quaternion.Euler(Vector3.zero);
		Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
	}
	
	void DroppingM(){
		transform.rotation = Quaternion.Euler(Vector3.zero);
		// The ray starts at the bottom of the collider and reaches 0.2 down, so landing is
		// detected just before or at contact.
		if(Physics.Raycast(new Vector3(transform.position.x, collider.bounds.min.y, transform.position.z), -transform.up, out Hitter, 0.2f)){
			Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
			CurrState = Staters.PreCombatIdling;
		}
		else{
			Trackingtong.MakeAnimPlay(Minator, Anims[1].Text);
		}
	}
	
	void BeingCarriedM(){
		Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
	}
	#endregion PathfindingMethods
}
