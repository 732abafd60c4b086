/*
 * Each frame points TimScr.Dialogger2 at the first enabled DialogScript in Dialoggers, so the
 * earliest enabled entry wins; the field is assigned only when it changes.
 */
using UnityEngine;

public class TimAnimsDialogChangerScr : MonoBehaviour
{
	public TheTimsAnimsScr TimScr;

	public DialogScript[] Dialoggers;

	void Update()
	{
		if (TimScr != null && Dialoggers.Length > 0)
		{
			for (int Numby = 0; Numby < Dialoggers.Length; Numby++)
			{
				if (Dialoggers[Numby] != null && Dialoggers[Numby].enabled)
				{
					if (TimScr.Dialogger2 != Dialoggers[Numby])
					{
						TimScr.Dialogger2 = Dialoggers[Numby];
					}
						
					break;
				}
			}
		}
	}
}
