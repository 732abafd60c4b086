/*
 * Serializable named array of GameObjects, editable as a list entry.
 */
using System;
using UnityEngine;

[Serializable()]
public class ObjectsArrayBuilder
{
    
	public string Name;
	public GameObject[] Objects;
       
}
