using UnityEngine;
using System.Collections.Generic; // allows for lists

/// <summary>
/// Every frame, enables listed objects whose int pref is 1 and disables those at 0. Inverse swaps
/// the two.
/// </summary>
public class PrefUpdateEnabler : MonoBehaviour {
	// NOTE: THIS SCRIPT IS TO BE USED ON EVERY OBJECT THAT USES A PREF CHECK TO BE ENABLED


	// build a list and add
	public List<ObjectsAndPrefList> ObjectsList = new List<ObjectsAndPrefList>();
	// inverts the case
	public bool Inverse;
		

	// Use this for initialization
	void Start () {

	}
	

	void Update () {
		if (Inverse == false)
		{
			for (int i=0;i< ObjectsList.Count;i++)
			{
				// check pref at what part in  the list. 
				if (PlayerPrefs.GetInt( ObjectsList[i].ObjectPrefToCheck) == 1)
				{
					// turn on object
					ObjectTivator(ObjectsList[i].ObjectToEnable , true);
					
				}
				else if ( PlayerPrefs.GetInt( ObjectsList[i].ObjectPrefToCheck) == 0)
				{
					// turn off object
					ObjectTivator( ObjectsList[i].ObjectToEnable, false);
					
				}
			}
				
		}
		// this happens if the case is inverse
		else if (Inverse == true)
		{
			
			for (int i=0;i< ObjectsList.Count;i++)
			{
				// check pref at what part in  the list. 
				if (PlayerPrefs.GetInt( ObjectsList[i].ObjectPrefToCheck) == 1)
				{
					// turn off object
					ObjectTivator(ObjectsList[i].ObjectToEnable , false);
					
					
				}
				// if player does not have pref then check for how to manage nnxt tasks
				else if ( PlayerPrefs.GetInt( ObjectsList[i].ObjectPrefToCheck) == 0)
				{
					// turn on object
					ObjectTivator( ObjectsList[i].ObjectToEnable, true);
					
				}
			}
				
		}
			
	 
	}
	
	void ObjectTivator(GameObject Objt, bool Activer)
	// turn the objects on and off
	{
		// Unassigned list entries are skipped.
		if(Objt !=null)
		{
			Objt.SetActive(Activer);
		}
	}
}
