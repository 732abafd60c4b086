/*
 * Serializable record that pairs a text with a Vector3 offset and a flag.
 */
using UnityEngine;

[System.Serializable]
public class StringAndOffsetBuilder{

	public string Texter;
	public Vector3 Offset;
	public bool Booler;
	
}
