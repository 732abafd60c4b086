/*
 * Every frame, points the door's ActionIcon at InteractIcon while the door is Locked and at
 * EnterIcon otherwise, and deactivates whichever icon is not in use. It never activates either
 * icon itself.
 */
using UnityEngine;

public class LockedDoorIconsManagerScr : MonoBehaviour
{
	//Singletons
	public EnterableDoorScript DoorScr;
	public GameObject InteractIcon;
	public GameObject EnterIcon;
	
	
	void Update()
	{
		if(DoorScr.TypeOfDoor==EnterableDoorScript.DoorTypes.Locked)
		{
			// Assigned only when different, to avoid rewriting the field every frame.
			if(DoorScr.ActionIcon != InteractIcon)
			{
				DoorScr.ActionIcon= InteractIcon;
			}
			if(EnterIcon.activeInHierarchy==true)
			{
				EnterIcon.SetActive(false);
			}
		}else
		{
			if(DoorScr.ActionIcon != EnterIcon)
			{
				DoorScr.ActionIcon= EnterIcon;
			}
			if(InteractIcon.activeInHierarchy==true)
			{
				InteractIcon.SetActive(false);
			}
		}
	}
}
