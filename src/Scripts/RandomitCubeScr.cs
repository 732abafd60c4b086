/*
 * Moves a pooled cube through three timed phases each time it is enabled. First it grows from zero
 * scale while sliding a random distance along one of six axis directions. Then it floats in place
 * following FloatCurve. Finally it shrinks to zero while sliding along a second random axis, and
 * recycles itself. StartTime and MaxTime bound the current phase, and InverseLerp of the current
 * time between them drives each interpolation. OnEnable sets the directions, the size and the
 * first phase's timing.
 */
using UnityEngine;

public class RandomitCubeScr : MonoBehaviour 
{
  public enum Staters
	{
		Appearing, Floating, Disappearing
	}

	private Vector3 SpawnDir;
	private Vector3 FadeDir; 
	private Vector3 PosHolder;   
	public float MinTransTime;
	public float MaxTransTime;
	public float MinFloatTime;
	public float MaxFloatTime;
	public float MinTransDist;
	public float MaxTransDist;
	private float DistHolder;
	public float MinTransSize;
	public float MaxTransSize;
	private Vector3 SizeHolder;
	public bool Rotts;
	public float RottSpeed;
	private Vector3 RottVect;
	public float FloatOffset;
	public AnimationCurve FloatCurve;

	private float StartTime;
	private float MaxTime;
	public Staters CurrState;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable()
	{
		transform.rotation = Quaternion.Euler(Vector3.zero);
		// About 40 percent of cubes spin, and only when Rotts is set: Range(0, 1000) gives 0..999,
		// and 401 of those values are at most 400.
		if (Random.Range(0, 1000) <= 400)
		{
			if (Rotts)
			{
				RottVect = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
			}
			else
			{
				RottVect = Vector3.zero;
			}
		}
		else
		{
			RottVect = Vector3.zero;
		}

		transform.localScale = Vector3.zero;
		PosHolder = transform.position;
		// Both start as unit axis vectors. SpawnDir becomes an absolute target point just below.
		// FadeDir is scaled and offset only when floating ends, from the position the cube has
		// reached by then.
		VectorTurner(ref SpawnDir);
		VectorTurner(ref FadeDir);

		DistHolder = Random.Range(MinTransDist, MaxTransDist);
		SpawnDir *= DistHolder;
		SpawnDir += PosHolder;

		float SizeHolder1 = Random.Range(MinTransSize, MaxTransSize);
		SizeHolder = new Vector3(SizeHolder1, SizeHolder1, SizeHolder1);
		StartTime = Time.time;
		MaxTime = StartTime + Random.Range(MinTransTime, MaxTransTime);
		CurrState = Staters.Appearing;
	}


	// Update is called once per frame
	void Update () 
	{
		UberM();
	}

	void UberM()
	{

		transform.Rotate(RottVect, RottSpeed * Time.deltaTime);

		switch (CurrState)
		{

			case Staters.Appearing:
			{
				AppearingM();
			}
			break;

			case Staters.Floating:
			{
				FloattingM();
			}
			break;

			case Staters.Disappearing:
			{
				DisappearingM();
			}
			break;
		}
	}

	void DisappearingM()
	{
		float TimeHolder = Time.time;
		if (TimeHolder > MaxTime)
		{
			// Once the shrink time is over, the cube goes back to the pool; its next OnEnable
			// restarts the cycle.
			ObjectPool.Recycle<Transform>(transform);
		}
		else
		{ 
		float LerpAmmount = Mathf.InverseLerp(StartTime, MaxTime, TimeHolder);
		transform.position = Vector3.Lerp(PosHolder, FadeDir, LerpAmmount);
		transform.localScale = Vector3.Lerp(SizeHolder, Vector3.zero, LerpAmmount);
		}
	}

	void FloattingM()
	{
		float TimeHolder = Time.time;
		if (TimeHolder > MaxTime)
		{
			// The slide out starts wherever the last float frame left the cube, curve offset
			// included.
			PosHolder = transform.position;
			DistHolder = Random.Range(MinTransDist, MaxTransDist);
			FadeDir *= DistHolder;
			FadeDir += PosHolder;
			StartTime = Time.time;
			MaxTime = StartTime + Random.Range(MinTransTime, MaxTransTime);
			CurrState = Staters.Disappearing;
		}
		else
		{
			// For example, FloatOffset 0.5 and a curve value of 0.4 place the cube 0.2 above its
			// resting height.
			float LerpAmmount = Mathf.InverseLerp(StartTime, MaxTime, TimeHolder);
			transform.position = new Vector3(PosHolder.x, PosHolder.y + (FloatOffset * FloatCurve.Evaluate(LerpAmmount)), PosHolder.z);
		}
	}

	void AppearingM()
	{
		float TimeHolder = Time.time;
		// The phase changes on the first frame past MaxTime, so the last Lerp frame can stop just
		// short of the target; the next phase starts from the actual position.
		if (TimeHolder > MaxTime)	
		{
			PosHolder = transform.position;
			StartTime = TimeHolder;
			// Floating has its own time range; both sliding phases use MinTransTime..MaxTransTime.
			MaxTime = StartTime + Random.Range(MinFloatTime, MaxFloatTime);
			CurrState = Staters.Floating;
		}
		else
		{
			float LerpAmmount = Mathf.InverseLerp(StartTime, MaxTime, TimeHolder);
			transform.position = Vector3.Lerp(PosHolder, SpawnDir, LerpAmmount);
			transform.localScale = Vector3.Lerp(Vector3.zero, SizeHolder, LerpAmmount);
		}
	}
	    
    /// <summary>
    /// Sets ToMod to one of six axis directions; a helper value that matches no case leaves ToMod
    /// unchanged.
    /// </summary>
    void VectorTurner(ref Vector3 ToMod)
    {
	int Suerteitor = Trackingtong.RandomizerMethod(6, 0, 3000, 0);

        switch (Suerteitor)
        {
		case 0:
		{
			ToMod = Vector3.left;
		}
		break;

        	case 1:
       		{
			ToMod = Vector3.right;
		}
		break;

		case 2:
		{
			ToMod = Vector3.up;
		}
		break;

		case 3:
		{
			ToMod = Vector3.down;
		}
		break;

		case 4:
		{
			ToMod = Vector3.forward;
		}
		break;

		case 5:
		{
			ToMod = Vector3.back;
		}
		break;

	}
    }
}
