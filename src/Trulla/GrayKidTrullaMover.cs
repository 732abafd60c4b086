/*
 * Moves an object along its local X axis, since Translate defaults to self space, until its world
 * X passes TargetPos.x, then shows the optional garbage object. Once the fight manager reports
 * Done, it hides that object and keeps moving back the way it came on every later frame.
 */
using UnityEngine;

public class GrayKidTrullaMover : MonoBehaviour {
	
	public enum Sidest{Left,Right}
	
	public Sidest Side;
	public float Speed;
	
	public Vector3 TargetPos;
	
	public GrayKidFightManager Manager;
	
	private bool Arrived;
	
	public GameObject GarbageObjt;
	void Start () {
		Arrived = false;
	}
	void Update () {
		if (Manager.CurrManage != GrayKidFightManager.GrayManagerStates.Done)
		{
			switch (Side)
			{
			case Sidest.Left:
				// Arrival means passing the target's X rather than matching it, so the object can
				// overshoot by up to Speed × deltaTime.
				if (transform.position.x > TargetPos.x)
				{
					if (GarbageObjt != null)
					{
						GarbageObjt.SetActive(true);
					}
					Arrived = true;
				}
				else
				{
					transform.Translate(Vector3.right * Speed * Time.deltaTime);
				}
				break;
				
			case Sidest.Right:
				if (transform.position.x < TargetPos.x)
				{
					if (GarbageObjt != null)
					{
						GarbageObjt.SetActive(true);
					}
					Arrived = true;
				}
				else
				{
					transform.Translate(Vector3.left * Speed * Time.deltaTime);
				}
				break;
			}
		}
		else
		{
			if (GarbageObjt != null)
			{
				if (GarbageObjt.activeInHierarchy)
				{
					GarbageObjt.SetActive(false);
				}
			}
			if (Side == Sidest.Left)
			{
				transform.Translate(Vector3.left * Speed * Time.deltaTime);
			}
			else
			{
				transform.Translate(Vector3.right * Speed * Time.deltaTime);
			}
		}
	}
}
