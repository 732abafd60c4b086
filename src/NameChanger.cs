using UnityEngine;

public class NameChanger : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        // Start runs after every Awake, so name lookups during Awake still see the old name.
        GetComponent<Transform>().name = "Main Character(Clone)";
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
