using UnityEngine;

/// <summary>
/// Holds a ParentObjt reference and has no behaviour of its own.
/// </summary>
public class HeroesBulkManagerScr : MonoBehaviour {
	//fainei <to vasilio, to kalostavlini
	public GameObject ParentObjt;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
