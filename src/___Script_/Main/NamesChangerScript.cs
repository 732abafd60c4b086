using UnityEngine;

public class NamesChangerScript : MonoBehaviour {

    public string Name;

	// Use this for initialization
	void Start () {
        // Applied once in Start; later changes to Name do not rename the object.
        gameObject.transform.name = Name;
	}
	
	// Update is called once per frame
	void Update () {

    }
}
