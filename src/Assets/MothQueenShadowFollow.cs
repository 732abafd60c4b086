/*
 * Each frame, keeps the Queen's x position plus a fixed offset, while holding its own height and
 * depth.
 */
using UnityEngine;

public class MothQueenShadowFollow : MonoBehaviour
{
	public GameObject Queen;

	void Start ()
	{

	}

	void Update ()
	{
		transform.position = new Vector3(Queen.transform.position.x+-0.08526134f,transform.position.y,transform.position.z);
	}
}
