/*
 * On start, moves each object to its same-index target when a saved integer is 1 or 0, depending
 * on the check type, then disables itself.
 */
using UnityEngine;

public class MoveObjectOnPref : MonoBehaviour
{
	public string PrefToCheck;
	public GameObject[] ObjectsToMove;
	public Vector3[] TargetVectors;
	public TypeOfCheck CheckFor;

	public enum TypeOfCheck
	{
		CheckForActive,CheckForInactive
	}

	void Start ()
	{
		switch(CheckFor)
		{
		case TypeOfCheck.CheckForActive:
			if(PlayerPrefs.GetInt(PrefToCheck)==1)
			{
				for(int i = 0;i<ObjectsToMove.Length;i++)
				{
					ObjectsToMove[i].transform.position = TargetVectors[i];
				}
			}
			break;

		case TypeOfCheck.CheckForInactive:
			// An unset key reads as 0, so this case also moves the objects when the preference was
			// never saved.
			if(PlayerPrefs.GetInt(PrefToCheck)==0)
			{
				for(int i = 0;i<ObjectsToMove.Length;i++)
				{
					ObjectsToMove[i].transform.position = TargetVectors[i];
				}
			}
			break;
		}
		enabled = false;
	}
}
