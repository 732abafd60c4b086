using UnityEngine;

public class PicaMeatBallScr : MonoBehaviour
{
	//A meat ball from the spawners: thrown with StartVelocity, it hurts the player it hits and goes back to the pool after LifeTime.
	//RigidbodyAndBounce ones bounce off the floors (MeatBallBouncerScr).
	public enum MoveTyper
	{
		JustRigidbody,
		RigidbodyAndBounce
	}
	public MoveTyper MoveType;
	public Vector3 StartVelocity;
	public int Damage;
	public float PushForce;
	public float LifeTime;
	private float DeathTime;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable()
	{
		rigidbody.useGravity = true;
		rigidbody.velocity = StartVelocity;
		DeathTime = Time.time + LifeTime;
	}

	void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			float Sider = (Detektor.gameObject.transform.position.x >= transform.position.x) ? 1f : -1f;
			Trackingtong.PlayerDamageAndToss(Detektor.gameObject, Damage, new Vector3(Sider, 0.5f, 0f), PushForce);
			ObjectPool.Recycle(transform);
		}
	}

	void Update()
	{
		if (Time.time > DeathTime)
		{
			ObjectPool.Recycle(transform);
		}
	}
}
