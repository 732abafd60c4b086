using UnityEngine;

public class CameraCrowdScr : MonoBehaviour
{
	//A crowd that walks into the shot when enabled, then idles there.
	public Vector3 TargetPos;
	public float Speed;

	public Staters CurrState;
	public enum Staters
	{
		Away, Arriving, Idle
	}

	void OnEnable()
	{
		CurrState = Staters.Arriving;
	}

	void Update()
	{
		if (CurrState == Staters.Arriving)
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition, TargetPos, Speed * Time.deltaTime);
			if (Vector3.Distance(transform.localPosition, TargetPos) < 0.005f)
			{
				CurrState = Staters.Idle;
			}
		}
	}
}
