/*
 * A pooled ghost flies at a constant speed in a straight line from its spawn point to TargetPos,
 * with one or two random stop points along the way. At each stop it halts, plays the shooting
 * animation and spawns one pooled fist, then moves on once the animation completes. Near the goal
 * it recycles itself. TargetPos must be set before the component is enabled, because OnEnable
 * reads it.
 */
using UnityEngine;

public class GregFightGhostScript : MonoBehaviour {
	
	public Component FistFab;
	public string MovingAnim;
	public string ShootingAnim;
	
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Amminator;
	
	private Vector3 StartPos;
	private Vector3 MovingPos;
	public Vector3 TargetPos;
	
	public float Speed;
	
	private int Shots;
	private float[] Magnitudes;
	private bool[] Stops;
	private bool Launched;
	
	private float Offsetter = 0.12f;
	
	public enum Modes{Moving, Fisting}
	public Modes CurrState;
	
	void OnEnable () {
		CurrState = Modes.Moving;
		ObjectPool.CreatePool<Component>(FistFab);
		Spritter = GetComponent<tk2dSprite>();
		Amminator = GetComponent<tk2dSpriteAnimator>();
		
		// Integer Random.Range excludes its upper bound, so Shots is 1 or 2. Magnitudes[0] holds
		// the full distance and the later entries hold remaining-distance thresholds.
		Shots = Random.Range(1,3);
		Magnitudes = new float[1 + Shots];
		Stops = new bool[Shots];
		StartPos = transform.position;
		TargetPos = new Vector3(TargetPos.x, TargetPos.y, StartPos.z);
		
		MovingPos = (TargetPos - StartPos);
		Magnitudes[0] = MovingPos.magnitude;
		MovingPos = MovingPos.normalized;
		
		switch (Magnitudes.Length)
		{
		case 2:
			float Ofsetter = Random.Range(0.1f, 0.9f);
			Magnitudes[1] = Magnitudes[0] * Ofsetter;
			break;
			
		case 3:
			float Offsor = Random.Range(0.1f, 0.5f);
			Magnitudes[1] = Magnitudes[0] * Offsor;
			// The second threshold is larger than the first, so it is reached earlier. Example:
			// with a total of 10 and Offsor 0.3, one stop comes at 3 units left and the other
			// between 3.5 and 9 units left.
			Magnitudes[2] = Magnitudes[0] * Random.Range(Offsor + 0.05f, 0.9f);
			break;
		}
		
		Launched = false;
		
		FlipperMethod();
		
	}
	void Update () {
		OverMethod();
	}
	void OverMethod()
	{
		MovingMethod();
		switch (CurrState)
		{
		case Modes.Fisting:
			Amminator.Play(ShootingAnim);
			ShootingMethod();
			// The callback returns the ghost to Moving. Play is called on every Fisting frame, but
			// the fist spawns only once because of Launched.
			Amminator.AnimationCompleted = FistingDelegateMethod;
			break;
			
		case Modes.Moving:
			ShootingDetection();
			break;
		}
		RecyclerMethod();
	}
	void RecyclerMethod()
	{
		float DistFromGoal = (TargetPos - transform.position).magnitude;
		// Recycles once the remaining distance is at most 2.5% of the total, for example within
		// 0.25 units on a 10-unit path.
		if (Magnitudes[0] / 10.0f * 0.25f >= DistFromGoal)
		{
			ObjectPool.Recycle<GregFightGhostScript>(this);
		}
	}
	void MovingMethod()
	{
		switch (CurrState)
		{
		case Modes.Moving:
			MakeSpeed(new Vector3(MovingPos.x * Speed, MovingPos.y * Speed, 0.0f));
			break;
			
		case Modes.Fisting:
			MakeSpeed(Vector3.zero);
			break;
		}
	}
	void MakeSpeed(Vector3 Speed)
	{
		if (rigidbody.velocity != Speed)
		{
			rigidbody.velocity = Speed;
		}
	}
	void ShootingDetection()
	{
		for (int i = 0; i < Stops.Length; i++)
		{
			float DistFromGoal = (TargetPos - transform.position).magnitude;
			if (Magnitudes[1 + i] >= DistFromGoal && !Stops[i])
			{
				Stops[i] = true;
				Launched = false;
				CurrState = Modes.Fisting;
				break;
			}
		}
	}
	void ShootingMethod()
	{
		if (!Launched)
		{
			ObjectPool.Spawn<Component>(FistFab, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.001f));
			Launched = true;
		}
	}
	void FistingDelegateMethod (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		Amminator.Play(MovingAnim);
		CurrState = Modes.Moving;
	}
	void FlipperMethod()
	{
		if (TargetPos.x > StartPos.x)
		{
			if (Spritter.FlipX)
			{
				Spritter.FlipX = false;
			}
		}
		else
		{
			if (!Spritter.FlipX)
			{
				Spritter.FlipX = true;
			}
		}
		Amminator.Play(MovingAnim);
	}
}
