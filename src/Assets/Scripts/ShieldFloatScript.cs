/*
 * Floats the object vertically in world space between CenterDiff above and below its starting
 * height, at MoveSpeed units per second.
 */
using UnityEngine;

public class ShieldFloatScript : MonoBehaviour 
{
	public Vector3 InitialPos;
	private float MaxHeigh;
	private float MinimHeigh;
	public float CenterDiff;
	public bool UP;
	public bool DOWN;
	public float MoveSpeed;

	void Start () 
	{
		InitialPos = transform.position;
		MaxHeigh = InitialPos.y + CenterDiff;
		MinimHeigh = InitialPos.y - CenterDiff;

		if (UP == false && DOWN == false)
		{
			// Integer Range excludes 50, so 0–24 start upward and 25–49 downward, an even split.
			int Tems = Random.Range(0, 50);
			if (Tems < 25)
			{
				UP = true;
			}
			else
			{
				DOWN = true;
			}
		}

	}

	void Update () 
	{
		if (transform.position.y >= MaxHeigh)
		{
			UP = false;
			DOWN = true;
		}

		// Checked after the upper bound, so if CenterDiff is 0 both tests pass and the object
		// starts upward.
		if (transform.position.y <= MinimHeigh)
		{
			UP = true;
			DOWN = false;
		}	

		if (UP == true)
		{
			transform.Translate(Vector3.up*MoveSpeed*Time.deltaTime, Space.World);
		}

		if (DOWN == true)
		{
			transform.Translate(Vector3.down*MoveSpeed*Time.deltaTime, Space.World);
		}
	}
}
