/*
 * Moves this object toward a target each frame by the fraction Speed of the remaining distance.
 * Speed 0.1 closes a tenth of the gap per frame, so the pace depends on frame rate. PlayerTarget
 * looks up the object tagged Player while none is set.
 */
using UnityEngine;

public class TransformLerperScr : MonoBehaviour
{
	public enum Targets
	{
		PlayerTarget,
		OtherTarget,
	}

	public GameObject Target;
	public Targets ToTarget;

	public float Speed;

	void Start()
	{

	}

	void Update()
	{
		switch (ToTarget)
		{
			case Targets.PlayerTarget:
			{
				// The lookup frame doesn't move the object; movement starts on the next frame.
				if (Target == null)
				{
					Target = GameObject.FindWithTag("Player");
				}
				else
				{
					LerpToM();
				}
				break;
			}
			case Targets.OtherTarget:
			{
				if (Target != null)
				{
					LerpToM();
				}
				break;
			}
		}
	}

	void LerpToM()
	{
		transform.position = Vector3.Lerp(transform.position, Target.transform.position, Speed);
	}
}
