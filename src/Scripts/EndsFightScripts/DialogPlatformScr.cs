using UnityEngine;

public class DialogPlatformScr : MonoBehaviour
{
	//A dialog box the player can stand on. Picked up ones go away once the player has stood on them for StandTime (0 keeps them).
	public bool PlayerOnThis;
	public float StandTime;
	private float LeaveTime;

	void OnCollisionEnter(Collision IsOn)
	{
		if (IsOn.gameObject.tag == "Player")
		{
			PlayerOnThis = true;
			LeaveTime = Time.time + StandTime;
		}
	}

	void OnCollisionExit(Collision IsOn)
	{
		if (IsOn.gameObject.tag == "Player")
		{
			PlayerOnThis = false;
		}
	}

	void OnEnable()
	{
		PlayerOnThis = false;
	}

	void Update()
	{
		if (PlayerOnThis && StandTime > 0 && Time.time > LeaveTime)
		{
			PlayerOnThis = false;
			gameObject.SetActive(false);
		}
	}
}
