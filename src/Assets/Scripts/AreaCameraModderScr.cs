/*
 * While the player is inside this trigger, the camera's explore distance and height are set to
 * ExpSize and ExpHeigh. They are restored on exit to the values the camera had before the first
 * change. Stay repeats the Enter logic, so the values are applied again if something else changes
 * the distance while the player is inside.
 */
using UnityEngine;

public class AreaCameraModderScr : MonoBehaviour 
{
	bool Setted;
	public float ExpSize, ExpHeigh, Xoffset;
	float ExpSizeHolder, ExpHeighHolder, XoffsetHolder;
	Character_Follow CameraMan;

	void OnTriggerEnter(Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			if(CameraMan == null)
			{
				CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			}
			if(CameraMan.Explore_Distance != ExpSize)
			{
				// Setted is never cleared, so the holders record the camera values from the first
				// visit only, and every later exit restores those values.
				if(!Setted)
				{
					ExpSizeHolder =  CameraMan.Explore_Distance;
					ExpHeighHolder = CameraMan.Heigh_for_Explore;
					Setted = true;
				}
				CameraMan.MakeHeighHolder1(ExpHeigh);
				CameraMan.Explore_Distance = ExpSize;
			}
		}
	}

	void OnTriggerStay(Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			if(CameraMan == null)
			{
				CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			}
			if(CameraMan.Explore_Distance != ExpSize)
			{
				if(!Setted)
				{
					ExpSizeHolder =  CameraMan.Explore_Distance;
					ExpHeighHolder = CameraMan.Heigh_for_Explore;
					Setted = true;
				}
				CameraMan.MakeHeighHolder1(ExpHeigh);
				CameraMan.Explore_Distance = ExpSize;
			}
		}
	}

	void OnTriggerExit(Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			if(CameraMan == null)
			{
				CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			}
			// Without Setted the holders would still be zero, so nothing is restored unless values
			// were recorded.
			if(Setted && CameraMan.Explore_Distance != ExpSizeHolder)
			{
				CameraMan.MakeHeighHolder1(ExpHeighHolder);
				CameraMan.Explore_Distance = ExpSizeHolder;
			}
		}
	}
}
