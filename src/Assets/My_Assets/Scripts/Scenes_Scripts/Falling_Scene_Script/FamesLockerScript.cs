/*
 * Keeps itself across scene loads and sets the frame-rate target back to 60 at startup and
 * whenever the loaded scene name changes.
 */
using UnityEngine;

public class FamesLockerScript : MonoBehaviour {

	void Awake(){
		DontDestroyOnLoad(this.gameObject);
		Application.targetFrameRate = 60;
	}

	private string SceneChecker;
	
	void Update () {
		if (Application.loadedLevelName != SceneChecker){
			Application.targetFrameRate = 60;
			SceneChecker = Application.loadedLevelName;
		}
	}
}
