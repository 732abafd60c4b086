using UnityEngine;

/// <summary>
/// Hides this object once ToCheck is active in the hierarchy; nothing here shows it again.
/// </summary>
public class CheckIfEnabledDisablerScr : MonoBehaviour 
{
	//Variables
	public GameObject ToCheck;
	
	// Update is called once per frame
	void Update () 
	{
		if(ToCheck.activeInHierarchy == true)
			gameObject.SetActive(false);
	}
}
