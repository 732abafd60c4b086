/*
 * Each frame mirrors OriginalObjt's active-in-hierarchy state onto MemeObjt, calling SetActive
 * only when the two differ.
 */
using UnityEngine;

public class SecondaryStoreLightsManagerScr : MonoBehaviour 
{
	public GameObject MemeObjt;
	public GameObject OriginalObjt;	

	void Update () 
	{
		if(OriginalObjt.activeInHierarchy==false)
		{
			if (MemeObjt.activeInHierarchy == true)
			{
				MemeObjt.SetActive(false);
			}
		}
		else
		{
			if (MemeObjt.activeInHierarchy == false)
			{
				MemeObjt.SetActive(true);
			}
		}		
	}
}
