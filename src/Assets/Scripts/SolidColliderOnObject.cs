using UnityEngine;

public class SolidColliderOnObject : MonoBehaviour
{
	//Script to make a collider solid whenever a gameobject objt is active, or the other way
	//around, when inactive. Used in wt5b for Ash & Cool Apple blocking rocks.
	public GameObject TargetObject;
	public string TargetName;
	public bool Found;
	public GameObject OtherObjt;
	void Update()
	{
		if (TargetObject == null)
		{
			// GameObject.Find only returns active objects, so nothing changes until the target has
			// been found active once.
			TargetObject = GameObject.Find(TargetName);
		}
		else
		{
			if (TargetObject.activeInHierarchy==false)
			{
				// The collider and OtherObjt only change on transitions, and OtherObjt always
				// follows the collider's state.
				if (GetComponent<BoxCollider>().enabled==true)
				{
					if (OtherObjt != null && OtherObjt.activeInHierarchy == true)
					{
						OtherObjt.SetActive(false);
					}
					GetComponent<BoxCollider>().enabled=false;
				}
			}
			else
			{
				if (GetComponent<BoxCollider>().enabled==false)
				{
					if (OtherObjt != null && OtherObjt.activeInHierarchy == false)
					{
						OtherObjt.SetActive(true);
					}
					GetComponent<BoxCollider>().enabled=true;
				}
			}
		}
	}
}
