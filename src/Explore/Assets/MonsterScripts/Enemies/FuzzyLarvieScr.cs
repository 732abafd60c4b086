/*
 * Drives a pooled enemy that sinks straight down while spinning, lands at a set height, rolls
 * sideways toward the far bound with random hops, then rises and is recycled; touching the player
 * or another of its kind makes it explode instead. Update picks the behaviour for the current
 * state and sets MoveVect and spin, while FixedUpdate copies MoveVect into the rigidbody velocity.
 * OnEnable must run first, since it caches the animator and seeds speed and direction. All tuning
 * and runtime numbers live in Values by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FuzzyLarvieScr : MonoBehaviour
{
	public enum Directions : int
	{
		LeftToRight,
		RightToLeft
	}

	public enum Staters : int
	{
		Idle,
		Exploding
	}

	public enum MoveStates : int
	{
		Downing,
		AtGround,
		Upping
	}

	/// <summary>
	/// Read by index, so it needs at least 19 entries: 0 and 1 are the left and right x bounds, 2
	/// the ground y, 3 the top y, 18 the ground-probe length. Entries 4, 8, 12 and 13 are
	/// overwritten at runtime.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private tk2dSpriteAnimator Minator;

	public string IdleAnim;

	public string ExplodingAnim;

	public int Damage;

	public float ExplosionRadious;

	public float ExplosionForce;

	private Vector3 MoveVect;

	public AudioClip ExplodingSound;

	public FuzzyLarvieScr.Staters CurrState;

	public FuzzyLarvieScr.Directions CurrDirection;

	public FuzzyLarvieScr.MoveStates CurrMoveState;

	/// <summary>
	/// Jumped and Landed together track one hop cycle in JumperM.
	/// </summary>
	private bool Jumped = true;

	private bool Landed;

	/// <summary>
	/// Checking for Idle means a larva that is already exploding is not set off again. Hitting
	/// another larva also explodes, so touching larvae can set each other off.
	/// </summary>
	private void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Player" && this.CurrState == FuzzyLarvieScr.Staters.Idle)
		{
			this.ExplodeMeM();
		}
		else if (Detektor.gameObject.GetComponent<FuzzyLarvieScr>() && this.CurrState == FuzzyLarvieScr.Staters.Idle)
		{
			this.ExplodeMeM();
		}
	}

	/// <summary>
	/// Only the first collider tagged Player in the sphere is hurt, tossed and pushed. The break
	/// stops a player with several colliders from taking the damage more than once.
	/// </summary>
	public void ExplodeMeM()
	{
		base.rigidbody.angularVelocity = Vector3.zero;
		this.Minator.Play(this.ExplodingAnim);
		this.Trackingtong.TrySinglePlayOnObjtOrSecond(base.gameObject, this.ExplodingSound);
		Collider[] array = Physics.OverlapSphere(base.transform.position, this.ExplosionRadious);
		GameObject[] array2 = new GameObject[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array2[i] = array[i].gameObject;
		}
		if (array2.Length > 0)
		{
			for (int j = 0; j < array2.Length; j++)
			{
				if (array2[j].tag == "Player")
				{
					PlayerHeatlhScript component = array2[j].GetComponent<PlayerHeatlhScript>();
					component.CurrentHealth -= this.Damage;
					// If a dialog is running on the player, its three dialog components are
					// switched off before the player is tossed.
					if (array2[j].GetComponent<DialogScript>().enabled)
					{
						array2[j].GetComponent<DialogIconScript>().enabled = false;
						array2[j].GetComponent<DialogBoxScript>().enabled = false;
						array2[j].GetComponent<DialogScript>().enabled = false;
					}
					array2[j].GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
					array2[j].rigidbody.AddExplosionForce(this.ExplosionForce, base.transform.position, this.ExplosionRadious, 0.1f, ForceMode.Impulse);
					break;
				}
			}
		}
		// Once Exploding, FixedUpdate holds velocity at zero and UberM waits for the explosion
		// clip to finish before recycling.
		this.CurrState = FuzzyLarvieScr.Staters.Exploding;
	}

	private void OnEnable()
	{
		if (this.Minator == null)
		{
			this.Minator = base.GetComponent<tk2dSpriteAnimator>();
		}
		base.rigidbody.useGravity = false;
		base.rigidbody.velocity = Vector3.zero;
		this.Minator.Play(this.IdleAnim);
		// The direction comes from which bound the spawn x is within 0.5 of. A spawn between the
		// bounds keeps whatever CurrDirection it already had.
		if (base.transform.position.x <= this.Values[0].ParamValue + 0.5f)
		{
			this.CurrDirection = FuzzyLarvieScr.Directions.LeftToRight;
		}
		else if (base.transform.position.x >= this.Values[1].ParamValue - 0.5f)
		{
			this.CurrDirection = FuzzyLarvieScr.Directions.RightToLeft;
		}
		this.CurrMoveState = FuzzyLarvieScr.MoveStates.Downing;
		// Values[12] maps the speed onto 0..1 of its range. For example, with a range of 2..4 and
		// a pick of 3 it is 0.5, so the spin is half of Values[5] and faster larvae spin faster.
		this.Values[4].ParamValue = UnityEngine.Random.Range(this.Values[6].ParamValue, this.Values[7].ParamValue);
		this.Values[12].ParamValue = Mathf.InverseLerp(this.Values[6].ParamValue, this.Values[7].ParamValue, this.Values[4].ParamValue);
		this.MoveVect = new Vector3(0f, -this.Values[4].ParamValue, 0f);
		switch (this.CurrDirection)
		{
		case FuzzyLarvieScr.Directions.LeftToRight:
			base.rigidbody.angularVelocity = new Vector3(0f, 0f, this.Values[5].ParamValue * this.Values[12].ParamValue);
			break;
		case FuzzyLarvieScr.Directions.RightToLeft:
			base.rigidbody.angularVelocity = new Vector3(0f, 0f, -this.Values[5].ParamValue * this.Values[12].ParamValue);
			break;
		}
		// Freezing X during the descent leaves only the y axis free to move.
		base.rigidbody.constraints = (RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX);
		this.CurrState = FuzzyLarvieScr.Staters.Idle;
	}

	private void Update()
	{
		this.UberM();
	}

	private void FixedUpdate()
	{
		// Each physics step applies MoveVect. On the ground only x is overwritten, so gravity and
		// hop impulses still shape y.
		FuzzyLarvieScr.Staters currState = this.CurrState;
		if (currState != FuzzyLarvieScr.Staters.Idle)
		{
			if (currState == FuzzyLarvieScr.Staters.Exploding)
			{
				base.rigidbody.velocity = Vector3.zero;
			}
		}
		else
		{
			switch (this.CurrMoveState)
			{
			case FuzzyLarvieScr.MoveStates.Downing:
				base.rigidbody.velocity = this.MoveVect;
				break;
			case FuzzyLarvieScr.MoveStates.AtGround:
				if (base.rigidbody.velocity.x != this.MoveVect.x)
				{
					base.rigidbody.velocity = new Vector3(this.MoveVect.x, base.rigidbody.velocity.y, base.rigidbody.velocity.z);
				}
				break;
			case FuzzyLarvieScr.MoveStates.Upping:
				base.rigidbody.velocity = this.MoveVect;
				break;
			}
		}
	}

	private void UberM()
	{
		FuzzyLarvieScr.Staters currState = this.CurrState;
		if (currState != FuzzyLarvieScr.Staters.Idle)
		{
			if (currState == FuzzyLarvieScr.Staters.Exploding)
			{
				this.ExplodingM();
			}
		}
		else
		{
			switch (this.CurrMoveState)
			{
			case FuzzyLarvieScr.MoveStates.Downing:
				this.DowningM();
				break;
			case FuzzyLarvieScr.MoveStates.AtGround:
				this.AtGroundM();
				break;
			case FuzzyLarvieScr.MoveStates.Upping:
				this.UppingM();
				break;
			}
		}
	}

	private void ExplodingM()
	{
		// Assigning the delegate rather than adding to it means repeated frames leave a single
		// handler, and the recycle runs when the exploding clip completes.
		this.Minator.AnimationCompleted = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(this.ExplosionDelgator);
	}

	private void ExplosionDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
	{
		ObjectPool.Recycle<Transform>(base.transform);
	}

	/// <summary>
	/// Spin is reapplied every frame while rising. The larva is returned to the pool once its y
	/// reaches Values[3].
	/// </summary>
	private void UppingM()
	{
		this.MoveVect = new Vector3(0f, this.Values[4].ParamValue, 0f);
		switch (this.CurrDirection)
		{
		case FuzzyLarvieScr.Directions.LeftToRight:
			base.rigidbody.angularVelocity = new Vector3(0f, 0f, this.Values[5].ParamValue * this.Values[12].ParamValue);
			break;
		case FuzzyLarvieScr.Directions.RightToLeft:
			base.rigidbody.angularVelocity = new Vector3(0f, 0f, -this.Values[5].ParamValue * this.Values[12].ParamValue);
			break;
		}
		if (base.transform.position.y >= this.Values[3].ParamValue)
		{
			ObjectPool.Recycle<Transform>(base.transform);
		}
	}

	/// <summary>
	/// MoveVect and spin are refreshed every frame. Reaching the bound on the side it is heading
	/// toward starts the rise; before that, JumperM handles hopping.
	/// </summary>
	private void AtGroundM()
	{
		switch (this.CurrDirection)
		{
		case FuzzyLarvieScr.Directions.LeftToRight:
			this.MoveVect = new Vector3(this.Values[8].ParamValue, 0f, 0f);
			base.rigidbody.angularVelocity = new Vector3(0f, 0f, this.Values[9].ParamValue * this.Values[12].ParamValue);
			if (base.transform.position.x >= this.Values[1].ParamValue)
			{
				this.MakeRiseM();
			}
			else
			{
				this.JumperM();
			}
			break;
		case FuzzyLarvieScr.Directions.RightToLeft:
			this.MoveVect = new Vector3(-this.Values[8].ParamValue, 0f, 0f);
			base.rigidbody.angularVelocity = new Vector3(0f, 0f, -this.Values[9].ParamValue * this.Values[12].ParamValue);
			if (base.transform.position.x <= this.Values[0].ParamValue)
			{
				this.MakeRiseM();
			}
			else
			{
				this.JumperM();
			}
			break;
		}
	}

	/// <summary>
	/// A downward linecast of length Values[18] stands in for a ground check. Once landed, the hop
	/// waits for Time.time to pass Values[13] and needs ground under the larva; then it applies a
	/// random impulse from Values[16]..Values[17]. While airborne, Jumped is set only after the
	/// linecast misses. Landing therefore counts only after the larva has truly left the ground, so
	/// the frame right after the impulse cannot register a false landing.
	/// </summary>
	private void JumperM()
	{
		if (this.Landed)
		{
			if (Time.time > this.Values[13].ParamValue && Physics.Linecast(base.transform.position, base.transform.position + Vector3.down * this.Values[18].ParamValue))
			{
				base.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(this.Values[16].ParamValue, this.Values[17].ParamValue), ForceMode.Impulse);
				this.Jumped = false;
				this.Landed = false;
			}
		}
		else
		{
			if (!Physics.Linecast(base.transform.position, base.transform.position + Vector3.down * this.Values[18].ParamValue))
			{
				this.Jumped = true;
			}
			if (this.Jumped && Physics.Linecast(base.transform.position, base.transform.position + Vector3.down * this.Values[18].ParamValue))
			{
				this.Landed = true;
				this.Jumped = false;
				// The next hop is scheduled at a random delay between Values[14] and Values[15].
				this.Values[13].ParamValue = Time.time + UnityEngine.Random.Range(this.Values[14].ParamValue, this.Values[15].ParamValue);
			}
		}
	}

	/// <summary>
	/// Turns a rolling larva into a rising one: gravity off, a new random vertical speed, x snapped
	/// exactly to the bound and then frozen, and the state set to Upping.
	/// </summary>
	private void MakeRiseM()
	{
		base.rigidbody.useGravity = false;
		base.rigidbody.velocity = Vector3.zero;
		this.Values[4].ParamValue = UnityEngine.Random.Range(this.Values[6].ParamValue, this.Values[7].ParamValue);
		this.Values[12].ParamValue = Mathf.InverseLerp(this.Values[6].ParamValue, this.Values[7].ParamValue, this.Values[4].ParamValue);
		this.MoveVect = new Vector3(0f, this.Values[4].ParamValue, 0f);
		switch (this.CurrDirection)
		{
		case FuzzyLarvieScr.Directions.LeftToRight:
			base.transform.position = new Vector3(this.Values[1].ParamValue, base.transform.position.y, base.transform.position.z);
			base.rigidbody.angularVelocity = new Vector3(0f, 0f, this.Values[5].ParamValue * this.Values[12].ParamValue);
			break;
		case FuzzyLarvieScr.Directions.RightToLeft:
			base.transform.position = new Vector3(this.Values[0].ParamValue, base.transform.position.y, base.transform.position.z);
			base.rigidbody.angularVelocity = new Vector3(0f, 0f, -this.Values[5].ParamValue * this.Values[12].ParamValue);
			break;
		}
		base.rigidbody.constraints = (RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX);
		this.CurrMoveState = FuzzyLarvieScr.MoveStates.Upping;
	}

	/// <summary>
	/// Keeps sinking at Values[4]. At or below Values[2] it snaps to that height and switches to
	/// rolling.
	/// </summary>
	private void DowningM()
	{
		this.MoveVect = new Vector3(0f, -this.Values[4].ParamValue, 0f);
		switch (this.CurrDirection)
		{
		case FuzzyLarvieScr.Directions.LeftToRight:
			base.rigidbody.angularVelocity = new Vector3(0f, 0f, this.Values[5].ParamValue * this.Values[12].ParamValue);
			break;
		case FuzzyLarvieScr.Directions.RightToLeft:
			base.rigidbody.angularVelocity = new Vector3(0f, 0f, -this.Values[5].ParamValue * this.Values[12].ParamValue);
			break;
		}
		if (base.transform.position.y <= this.Values[2].ParamValue)
		{
			base.transform.position = new Vector3(base.transform.position.x, this.Values[2].ParamValue, base.transform.position.z);
			this.Values[8].ParamValue = UnityEngine.Random.Range(this.Values[10].ParamValue, this.Values[11].ParamValue);
			// Values[12] is now measured against the horizontal speed range, so the rolling spin
			// scales with Values[8] just as the falling spin scaled with Values[4].
			this.Values[12].ParamValue = Mathf.InverseLerp(this.Values[10].ParamValue, this.Values[11].ParamValue, this.Values[8].ParamValue);
			switch (this.CurrDirection)
			{
			case FuzzyLarvieScr.Directions.LeftToRight:
				this.MoveVect = new Vector3(this.Values[8].ParamValue, 0f, 0f);
				base.rigidbody.angularVelocity = new Vector3(0f, 0f, this.Values[9].ParamValue * this.Values[12].ParamValue);
				break;
			case FuzzyLarvieScr.Directions.RightToLeft:
				this.MoveVect = new Vector3(-this.Values[8].ParamValue, 0f, 0f);
				base.rigidbody.angularVelocity = new Vector3(0f, 0f, -this.Values[9].ParamValue * this.Values[12].ParamValue);
				break;
			}
			// It counts as already landed, so the first hop waits only for the scheduled time.
			this.Landed = true;
			this.Jumped = false;
			this.Values[13].ParamValue = Time.time + UnityEngine.Random.Range(this.Values[14].ParamValue, this.Values[15].ParamValue);
			base.rigidbody.useGravity = true;
			// X is released here so the larva can roll, and gravity is on so hops fall back down.
			base.rigidbody.constraints = (RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionZ);
			this.CurrMoveState = FuzzyLarvieScr.MoveStates.AtGround;
		}
	}
}
