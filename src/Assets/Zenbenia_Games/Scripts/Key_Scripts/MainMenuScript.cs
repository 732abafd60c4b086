using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
	public string NameInput;
}
