/*
 * Draggable on-screen joystick knob that is kept within MovementRadius of the object named
 * Joystick Back. It reports Right, Left and Interacting flags from its offset to that base.
 * Dragging farther than seven radii from the base cancels the drag and pins the knob to the center
 * until the mouse is released. The base is looked up by name with GameObject.Find on each use.
 */
using UnityEngine;

public class Joystick_Restrict : MonoBehaviour 
{
	public bool CanDrag = true;
	public float MovementRadius = 0.5f;

	private Vector3 InitialScreenPos;
	private Vector3 InitialPos;
	private float speedtest = 0.15f;

	public bool Right, Left, Interacting;

	void OnMouseDown() 
	{
		InitialScreenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		InitialPos = transform.position;
	}
	
	void OnMouseDrag() 
	{
		if (CanDrag) 
		{
			var currentScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, InitialScreenPos.z);
			
			var currentPosition = Camera.main.ScreenToWorldPoint(currentScreenSpace);
			
			gameObject.transform.position = currentPosition;
			
			Vector3 newPosition1 = currentPosition - GameObject.Find("Joystick Back").transform.position;
			float Distance = newPosition1.magnitude;

			// Clamps the knob to the circle by normalizing the offset and scaling it to
			// MovementRadius. Example: with radius 0.5, dragging 2 units right places the knob at
			// the base plus (0.5, 0).
			if (Distance > MovementRadius) 
			{
				transform.position = GameObject.Find("Joystick Back").transform.position + 
					(newPosition1 / Distance) * (MovementRadius);
			}
			else 
			{
				transform.position = currentPosition;
			}

			if (Distance > MovementRadius * 7) 
			{
				CanDrag = false;
			}

		}

		if (!CanDrag) 
		{
			transform.position = GameObject.Find("Joystick Back").transform.position;
		}
		
	}
	
	void OnMouseUp() 
	{
		Screen.showCursor = true;
		CanDrag = true;
		transform.position = GameObject.Find("Joystick Back").transform.position;
	}
	
	void Start () 
	{
		InitialPos = transform.position;
	}
	

	void Update () 
	{
		// Right and Left need the knob more than half the radius off center sideways, which leaves
		// a dead zone of 0.25 on each side at the default radius of 0.5.
		if (transform.position.x > GameObject.Find("Joystick Back").transform.position.x + (MovementRadius / 2)) 
		{
			Right = true;
			Left = false;
		}
		else 
		{
			Right = false;
		}

		if (transform.position.x < GameObject.Find("Joystick Back").transform.position.x - (MovementRadius / 2)) 
		{
			Right = false;
			Left = true;
		}
		else 
		{
			Left = false;
		}

		// Interacting changes only when the knob is exactly at the base's x. It turns on above two
		// thirds of the radius; at any other x it keeps its last value.
		if (transform.position.x == GameObject.Find("Joystick Back").transform.position.x) 
		{
			if (transform.position.y > GameObject.Find("Joystick Back").transform.position.y + ((MovementRadius/3)*2)) 
			{
				Interacting = true;
			}
		}

		if (transform.position.x == GameObject.Find("Joystick Back").transform.position.x) 
		{
			if (transform.position.y < GameObject.Find("Joystick Back").transform.position.y + ((MovementRadius/3)*2)) 
			{
				Interacting = false;
			}
		}

		// Exact centering clears all three flags.
		if (transform.position == GameObject.Find("Joystick Back").transform.position) 
		{
			Right = false;
			Left = false;
			Interacting = false;
		}

	}
}
