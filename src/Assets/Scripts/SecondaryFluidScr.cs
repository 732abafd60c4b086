/*
 * Bobs the object up and down: it rises at Speed units per second until local y reaches 0.025,
 * then sinks until local y is at or below OffsetY, and repeats.
 */
using UnityEngine;

public class SecondaryFluidScr : MonoBehaviour 
{
	public enum Directions
	{
		Upping,
		Downing,
	}

	public float OffsetY;
	public float Speed;
	public Directions Direction;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(Direction)
		{
			case Directions.Upping:
			{
				if (transform.localPosition.y < 0.025F)
				{
					transform.Translate(Vector3.up*Speed*Time.deltaTime);
				}
				else
				{
					Direction = Directions.Downing;
				}
			}
			break;
			case Directions.Downing:
			{
				if (transform.localPosition.y > OffsetY)
				{
					transform.Translate(Vector3.down*Speed*Time.deltaTime);
				}
				else
				{
					Direction = Directions.Upping;
				}
			}
			break;
		}
	}
}
