using UnityEngine;

public class DialogPlatsManagerScr : MonoBehaviour
{
	//The first dialog platforms of the Ends fight, laid out when this is enabled; the player picks them up by standing on them.
	public GameObject[] Platters;

	void OnEnable()
	{
		for (int i = 0; i < Platters.Length; i++)
		{
			Platters[i].SetActive(true);
		}
	}
}
