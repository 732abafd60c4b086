/*
 * Jump button driven by both mouse and touch. It sets Jumping while pressed and plays the matching
 * button animation. A coroutine clears Jumping after Jump_Time so holding the button cannot extend
 * a jump. For touches, that coroutine starts only when the player is already Airborne.
 */
using UnityEngine;
using System.Collections;

public class Jump_Button : MonoBehaviour 
{
	public bool JumpEN = true;
	public bool Jumping;
	public float Jump_Time = 1.2f;

	public Explore_Movement EXPploreScript;

	private tk2dSpriteAnimator Boton;
	RaycastHit hit = new RaycastHit(); 

	private float Seconds;

	IEnumerator No_Holding()
	{
		yield return new WaitForSeconds(Jump_Time);
		
		Jumping = false;
	}

	void OnMouseDown() 
	{
		Boton.Play ("Button Down");
		Jumping = true;
		StopAllCoroutines();
		StartCoroutine(No_Holding());
	}
	
	void OnMouseUp() 
	{
		Boton.Play ("Button Up");
		Jumping = false;
	}

	void Start () 
	{
		Boton = this.GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		for (int i = 0; i < Input.touchCount; i++) 
		{
			if (Input.GetTouch(i).phase.Equals(TouchPhase.Began)) 
			{
				// Construct a ray from the current touch coordinates
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
				// A touch counts only when the raycast's first hit is this button's own collider.
				if (Physics.Raycast(ray, out hit) && hit.collider ==gameObject.collider) 
				{
					Boton.Play ("Button Down");
					Jumping = true;
					StopAllCoroutines();
					if (EXPploreScript.Exp_State == Explore_Movement.Exploring_States.Airborne) 
					{
						StartCoroutine(No_Holding());
					}
				}
			}
			
			// Any touch ending, on any finger, releases the button.
			if(Input.GetTouch(i).phase.Equals(TouchPhase.Ended)) 
			{
				Boton.Play ("Button Up");
				Jumping = false;
			}
		}

	}
}
