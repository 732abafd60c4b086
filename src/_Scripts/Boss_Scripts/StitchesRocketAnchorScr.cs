/*
 * Each enable places the anchor at Pooser, with x mirrored when the parent sprite is flipped. It
 * resets Rocket onto the anchor and aims at where the player is at that moment, with z dropped.
 * Growing moves Rocket in a straight line at Speed and stops either on a hit within HitDistance,
 * which hurts the player once, or after MaxDistance travelled. Receding pulls it back to the
 * anchor until it sits at zero in Done. MakeRecedeM only acts while Growing.
 */
using UnityEngine;

public class StitchesRocketAnchorScr : MonoBehaviour
{
	//The rocket fist: shot at where the player was, it comes back when it hits him, flies MaxDistance or is told to recede.
	private tk2dSprite MrSpritter;
	private GameObject PlayerS;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public Vector3 Pooser;
	public GameObject Rocket;
	public float Speed;
	public float MaxDistance;
	public float HitDistance;
	public int Damage;
	public float PushForce;
	private Vector3 Direction;
	private float Travelled;

	public Staters CurrState;
	public enum Staters
	{
		Growing, Receding, Done
	}

	void OnEnable()
	{
		if (PlayerS == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			MrSpritter = GetComponentInParent<tk2dSprite>();
		}
		PosMakerM();
		Rocket.transform.localPosition = Vector3.zero;
		Direction = (PlayerS.transform.position - Rocket.transform.position).normalized;
		Direction.z = 0;
		Travelled = 0;
		CurrState = Staters.Growing;
	}

	void Update()
	{
		// Rerun every frame so the anchor follows the sprite's flip.
		PosMakerM();
		switch (CurrState)
		{
			case Staters.Growing: GrowingM(); break;
			case Staters.Receding: RecedingM(); break;
		}
	}

	public void MakeRecedeM()
	{
		if (CurrState == Staters.Growing)
		{
			CurrState = Staters.Receding;
		}
	}

	private void GrowingM()
	{
		Rocket.transform.position += Direction * Speed * Time.deltaTime;
		Travelled += Speed * Time.deltaTime;
		if (Vector3.Distance(Rocket.transform.position, PlayerS.transform.position) < HitDistance)
		{
			Trackingtong.PlayerDamageAndToss(PlayerS, Damage, new Vector3(Direction.x, 0.5f, 0), PushForce);
			CurrState = Staters.Receding;
		}
		else if (Travelled >= MaxDistance)
		{
			CurrState = Staters.Receding;
		}
	}

	private void RecedingM()
	{
		Vector3 Backer = Rocket.transform.localPosition;
		// Snaps home when the remaining distance is within one step, so it never passes the
		// anchor. For example, with 0.2 left and a step of 0.5, it lands at zero.
		if (Backer.magnitude <= Speed * Time.deltaTime)
		{
			Rocket.transform.localPosition = Vector3.zero;
			CurrState = Staters.Done;
		}
		else
		{
			Rocket.transform.localPosition = Backer - Backer.normalized * Speed * Time.deltaTime;
		}
	}

	private void PosMakerM()
	{
		if (!MrSpritter.FlipX)
		{
			transform.localPosition = new Vector3(Pooser.x, Pooser.y, Pooser.z);
		}
		else
		{
			transform.localPosition = new Vector3(-Pooser.x, Pooser.y, Pooser.z);
		}
	}
}
