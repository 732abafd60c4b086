using UnityEngine;

public class PoladroidLaserPointScr : MonoBehaviour
{
	//The PolaDroid's plain warning: its laser point follows the player for AimTime, stays put for LockTime,
	//then the shot lands on it and the PolaDroid gets ready again.
	public Transform Pointer;
	public float AimTime;
	public float LockTime;
	public int Damage;
	public float PushForce;
	public float ExplRadius;
	private float AimEnd;
	private float ShotTime;
	private GameObject PlayerS;
	private EnemyHealthPointsScript EnemScr;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public Staters CurrState;
	public enum Staters
	{
		Inactive, Aiming, Locked
	}

	public void StartItM()
	{
		if (PlayerS == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			EnemScr = GetComponentInParent<EnemyHealthPointsScript>();
		}
		AimEnd = Time.time + AimTime;
		ShotTime = AimEnd + LockTime;
		Pointer.gameObject.SetActive(true);
		CurrState = Staters.Aiming;
	}

	void Update()
	{
		switch (CurrState)
		{
			case Staters.Aiming:
				Pointer.position = PlayerS.transform.position;
				if (Time.time > AimEnd)
				{
					CurrState = Staters.Locked;
				}
				break;
			case Staters.Locked:
				if (Time.time > ShotTime)
				{
					Trackingtong.PlayerDamageAndExplosionToss(Pointer.position, PlayerS, Damage, PushForce, ExplRadius);
					Pointer.gameObject.SetActive(false);
					CurrState = Staters.Inactive;
					EnemScr.MakeCombatPoladroidPrepM(true);
				}
				break;
		}
	}
}
