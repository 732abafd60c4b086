using UnityEngine;

public class GatePrefChecker : MonoBehaviour {
public string PrefToCheck;

	// Use this for initialization
	private void Start () 
	    {
	    // GetInt returns 0 for a missing key, so an unset key also recycles.
	    if(PlayerPrefs.GetInt(PrefToCheck) == 0){ObjectPool.Recycle(this);}
	    }
	
	// Update is called once per frame
	private void Update () 
	    {
	
	    }
}
