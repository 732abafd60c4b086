using UnityEngine;

public class SecondaryCameraScr : MonoBehaviour 
{
	public Camera MainCam;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Copies the zoom every frame while enabled, so both cameras keep the same orthographic
		// size.
		if (camera.enabled == true)
		{
			camera.orthographicSize = MainCam.orthographicSize;
		}
	}
}
