using UnityEngine;
using System.Collections.Generic;

public class DialogStringsVariantsScr : MonoBehaviour
{
	//the "$$" + 8 letters occurrences in the dialog lines and what they turn into for each input
	public List<DialogStringsVariantsBuilder> Posibilities = new List<DialogStringsVariantsBuilder>();
}
