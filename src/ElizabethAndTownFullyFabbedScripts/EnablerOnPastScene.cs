/*
 * Keeps or deactivates this object at Start by comparing the PastScene string in PlayerPrefs with
 * CompareSceneName under the chosen mode. When the object stays, only this component is disabled.
 */
using UnityEngine;

public class EnablerOnPastScene : MonoBehaviour {

	public enum Enablers
	{
		EnableIfMatch,
		DisableIfMatch
	}
	
	public string CompareSceneName;
	
	public Enablers EnablerON;
	
	void Start () {
		string EscapedScene = PlayerPrefs.GetString("PastScene");
		switch( EnablerON )
		{
		case Enablers.EnableIfMatch:
			if( EscapedScene == CompareSceneName ) { enabled = false; } 
			else { gameObject.SetActive( false ); }
			break;
		case Enablers.DisableIfMatch:
			if( EscapedScene == CompareSceneName ) { gameObject.SetActive( false ); } 
			else { enabled = false; }
			break;
		}
	}
	
	void Update () {
	
	}
}
