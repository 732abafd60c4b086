using UnityEngine;

public class GravityNormalizerScript : MonoBehaviour {

	void OnTriggerEnter(Collider Unols)
    {

        if (Unols.gameObject.tag == "Player")
        {
            // This replaces the global gravity for every rigidbody, including whatever
            // GravityFallScript set earlier.
            Physics.gravity = new Vector3(0, -0.92f, 0);
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	

	}
}
