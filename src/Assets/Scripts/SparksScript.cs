/*
 * Places a spark effect beside its parent (the shield) on the side facing the player, and plays a
 * left or right spark clip while the player attacks with a sword or hammer.
 */
using UnityEngine;

public class SparksScript : MonoBehaviour 
{
	private Vector3 ShieldPos;       // What is the position of the player's shield?
	private Explore_Movement TriggerTot1; // Detects the false and true attack bool.
	private tk2dSpriteAnimator TriggerTot2; // Detects what sword animation is playing.
	public bool PlayerLeft;
	public bool PlayerRight;
	private tk2dSpriteAnimator Sparkly;
	
	/// <summary>
	/// The player's side is fixed once here; if both share the same x, neither flag is set and the
	/// sparks are never moved or played.
	/// </summary>
	void Start () 
	{
		if(GameObject.Find("Main Character(Clone)").transform.position.x < this.transform.position.x)
		{
			PlayerLeft = true;
		}
		if(GameObject.Find("Main Character(Clone)").transform.position.x > this.transform.position.x)
		{
			PlayerRight = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Sparkly == null)
		{
			Sparkly = GetComponent<tk2dSpriteAnimator>();
		}
		
		if(TriggerTot1 == null)
		{
			TriggerTot1 = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
		}
		if(TriggerTot2 == null)
		{
			TriggerTot2 = GameObject.Find("Main Character(Clone)").GetComponent<tk2dSpriteAnimator>();
		}
		// Keeps the last known parent position when there is no parent; if that is still zero,
		// falls back to this object's own position.
		ShieldPos = transform.parent != null ? transform.parent.position : ShieldPos;
		if(ShieldPos == Vector3.zero)
		{
			ShieldPos = transform.parent != null ? transform.parent.position : transform.position;
		}
		if(PlayerLeft)
		{
			// Mirrors the right-side offset on x so the spark sits toward the player; z is always
			// pinned to -0.3.
			transform.position = new Vector3(ShieldPos.x - 0.04170084f, ShieldPos.y -0.02175701f, -0.3f);
		}
		if(PlayerRight)
		{
			transform.position = new Vector3(ShieldPos.x + 0.04170084f, ShieldPos.y -0.02175701f, -0.3f);
		}
		if(TriggerTot1.IsAttacking)
		{
			// Runs every frame while one of these four clips plays, so the spark clip is requested
			// on each frame, not once per swing.
			if(TriggerTot2.IsPlaying("L Sword") || TriggerTot2.IsPlaying("R Sword") || TriggerTot2.IsPlaying("L Hammer") || TriggerTot2.IsPlaying("R Hammer"))
			{
				if(PlayerLeft)
				{
					Sparkly.Play("Sparks L");            
				}
				if(PlayerRight)
				{
					Sparkly.Play("Sparks R");            
				}
			}
		}
	}
}
