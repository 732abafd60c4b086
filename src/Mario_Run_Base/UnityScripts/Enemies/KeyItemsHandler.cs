/*
 * Collects objects tagged Key Item on collision into the first empty KeyItems slot, growing the
 * array by one when no slot is free, then deactivates the picked object.
 */
using UnityEngine;

public class KeyItemsHandler : MonoBehaviour 
{
	public GameObject[] KeyItems;
	bool SavedObject;
	void OnCollisionEnter (Collision Picker) 
	{
		if (Picker.gameObject.tag == "Key Item") 
		{	
			for (int i = 0; i < KeyItems.Length; i++)
			{
				// SavedObject stops the loop from writing the same item into later empty slots; it
				// is cleared again after each pickup.
				if (KeyItems[i] == null && !SavedObject) 
				{
					KeyItems[i] = Picker.gameObject;
					SavedObject = true;
				}
			}

			if (!SavedObject) 
			{
				System.Array.Resize(ref KeyItems, KeyItems.Length + 1);
				KeyItems[KeyItems.Length - 1] = Picker.gameObject;
				SavedObject = true;
			}
			
			
			if (SavedObject) 
			{
				Picker.gameObject.SetActive(false);

				SavedObject = false;
			}
		}
	}	

	// Use this for initialization
	void Start () 
	{
		SavedObject = false;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
