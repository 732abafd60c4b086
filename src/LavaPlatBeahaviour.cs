using UnityEngine;

public class LavaPlatBeahaviour : MonoBehaviour
{
	//Floating rests on the lava, Moving rides it while the lava level changes, Grounded stays where it is
	public enum LavaPlatStates {Floating, Moving, Grounded};
	public LavaPlatStates CurrState;
	
	public GameObject LavaObject;
	public float BobOffset;
	public float BobSpeed;
	float LavaOffset;
	
	void Start()
	{
		LavaOffset = transform.position.y - LavaObject.transform.position.y;
	}
	
	void Update()
	{
		switch(CurrState)
		{
		case LavaPlatStates.Floating:
			FollowLavaM(Mathf.Sin(Time.time * BobSpeed) * BobOffset);
			break;
		case LavaPlatStates.Moving:
			FollowLavaM(0);
			break;
		}
	}
	
	void FollowLavaM(float Bob)
	{
		transform.position = new Vector3(transform.position.x, LavaObject.transform.position.y + LavaOffset + Bob, transform.position.z);
	}
}
