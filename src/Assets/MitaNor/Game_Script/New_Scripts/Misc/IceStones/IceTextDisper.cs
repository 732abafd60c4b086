/*
 * Floats upward at Speed units per second and returns itself to the ObjectPool after Timert
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class IceTextDisper : MonoBehaviour 
{
	public float Speed;
	public float Timert;

	void Start ()
	{
		StartCoroutine (DispTimer ());
	}
	
	void Update ()
	{
		transform.Translate (Vector3.up * Speed * Time.deltaTime);
	}
	
	IEnumerator DispTimer ()
	{
		yield return new WaitForSeconds (Timert);
		
		ObjectPool.Recycle <IceTextDisper> (this);
	}
}
