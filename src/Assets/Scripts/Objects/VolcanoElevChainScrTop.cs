/*
 * Applies the same chain motion to the top elevator. Speed comes once from Manager.Values[2] in
 * Start, and each frame the chain translates up or down in local space according to the manager's
 * CurrState, standing still otherwise.
 */
using UnityEngine;

public class VolcanoElevChainScrTop : MonoBehaviour 
{
	public VolcanoTopElevManager Manager;
	private float Speed;
	public enum Directions
	{
		GoUp, GoDown
	}
	public Directions Direction;
	// Use this for initialization
	void Start () 
	{
		Speed = Manager.Values[2].ParamValue;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// As with the inside chains, GoDown follows the state's direction and GoUp moves the other
		// way.
		switch(Direction)
		{
		case Directions.GoDown:
			if(Manager.CurrState == VolcanoTopElevManager.Staters.Descending)
			{
				transform.Translate(Vector3.down * Speed * Time.deltaTime);
			}else if(Manager.CurrState == VolcanoTopElevManager.Staters.Ascending)
			{
				transform.Translate(Vector3.up * Speed * Time.deltaTime);
			}
			break;
		case Directions.GoUp:
			if(Manager.CurrState == VolcanoTopElevManager.Staters.Ascending)
			{
				transform.Translate(Vector3.down * Speed * Time.deltaTime);
			}else if(Manager.CurrState == VolcanoTopElevManager.Staters.Descending)
			{
				transform.Translate(Vector3.up * Speed * Time.deltaTime);
			}
			break;
		}
		
		
	}
}
