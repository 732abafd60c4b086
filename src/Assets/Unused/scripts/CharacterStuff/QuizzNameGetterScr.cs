/*
 * On start, sets this object's UI Text to the PlayerPrefs string keyed by "FileName" plus the
 * stored "CurrentFilePref" number.
 */
using UnityEngine;

public class QuizzNameGetterScr : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetString("FileName" + PlayerPrefs.GetInt("CurrentFilePref"));
	}
}
