/*
 * Moves a chain segment in step with the inside elevator. It reads a speed once from
 * Manager.Vals[0] in Start, then each frame translates along local up or down while the manager is
 * Ascending or Descending, and stays still in any other state.
 */
using UnityEngine;

public class VolcanoElevChainScr : MonoBehaviour 
{
	public VolcanoInsideElevManager Manager;
	private float Speed;
	public enum Directions
	{
		GoUp, GoDown
	}
	public Directions Direction;


	// Use this for initialization
	void Start () 
	{
		// Speed is read only once, so later changes to the manager's value do not reach the chain.
		Speed = Manager.Vals[0].ParamValue;

	}
	
	// Update is called once per frame
	void Update () 
	{
		
		switch(Direction)
		{
		// GoDown chains move in the direction the manager's state names, and GoUp chains move the
		// opposite way, so the two kinds run against each other.
		case Directions.GoDown:
			if(Manager.MoveState == VolcanoInsideElevManager.MovingStaters.Ascending)
			{
				transform.Translate(Vector3.up * Speed * Time.deltaTime);
			}else if(Manager.MoveState == VolcanoInsideElevManager.MovingStaters.Descending)
			{
				transform.Translate(Vector3.down * Speed * Time.deltaTime);
			}
			break;
		case Directions.GoUp:
			if(Manager.MoveState == VolcanoInsideElevManager.MovingStaters.Ascending)
			{
				transform.Translate(Vector3.down * Speed * Time.deltaTime);
			}else if(Manager.MoveState == VolcanoInsideElevManager.MovingStaters.Descending)
			{
				transform.Translate(Vector3.up * Speed * Time.deltaTime);
			}
			break;
		}
		
		
	}
}
