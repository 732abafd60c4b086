/*
 * Runs one timed laser shot. ActivateMeM finds the player on its first use, clears the hit flag
 * and starts Charging. Update shows Ray once ChargeTime has passed and tests the player's position
 * every frame while Shooting. It hides the ray and stops in Done after ShootTime. Enabling the
 * object resets it to Non_Active with the ray hidden, so ActivateMeM has to be called again for
 * every shot.
 */
using UnityEngine;

public class PoladroidBombLaserPointScr : MonoBehaviour 
{
	//One shooting point of the PolaDroid bomb: it charges, then fires its Ray along its up for ShootTime.
	//The player inside the ray is in range, and is hurt once per shot.
	public GameObject Ray;
	public float ChargeTime;
	public float ShootTime;
	public float Range;
	public float Width;
	public int Damage;
	public float PushForce;
	public bool PlayerInRange;
	GameObject PlayerS;
	float NextTime;
	bool Hitted;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public Staters CurrState;
	public enum Staters
	{
		Non_Active,
		Charging,
		Shooting,
		Done
	}

	void OnEnable()
	{
		Ray.SetActive(false);
		PlayerInRange = false;
		CurrState = Staters.Non_Active;
	}

	public void ActivateMeM()
	{
		if(PlayerS == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
		}
		Hitted = false;
		NextTime = Time.time + ChargeTime;
		CurrState = Staters.Charging;
	}

	void Update()
	{
		switch(CurrState)
		{
		case Staters.Charging:
			if(Time.time > NextTime)
			{
				Ray.SetActive(true);
				NextTime = Time.time + ShootTime;
				CurrState = Staters.Shooting;
			}
			break;

		case Staters.Shooting:
			RangeDetectM();
			if(PlayerInRange && !Hitted)
			{
				Hitted = true;
				Trackingtong.PlayerDamageAndToss(PlayerS, Damage, transform.up, PushForce);
			}
			if(Time.time > NextTime)
			{
				Ray.SetActive(false);
				PlayerInRange = false;
				CurrState = Staters.Done;
			}
			break;
		}
	}

	void RangeDetectM()
	{
		Vector3 ToPlayer = PlayerS.transform.position - transform.position;
		Vector3 Up = transform.up;
		// Dot product in the XY plane only. Along is the distance ahead along up, and Across is
		// the sideways remainder with z dropped. For example, with up (0,1) and a player offset of
		// (0.5,3), Along is 3 and Across is 0.5, so the player is in range when Range is above 3
		// and Width is above 0.5.
		float Along = ToPlayer.x * Up.x + ToPlayer.y * Up.y;
		Vector3 Across = ToPlayer - Up * Along;
		Across.z = 0f;
		PlayerInRange = Along > 0f && Along < Range && Across.magnitude < Width;
	}
}
