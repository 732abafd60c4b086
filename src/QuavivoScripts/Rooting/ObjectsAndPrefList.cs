/*
 * Serializable record naming an object to enable and a preference key to check.
 */
using UnityEngine;
using System;

[Serializable()]
public class ObjectsAndPrefList 
{
    public string ObjectToEnableName;

    public string ObjectPrefToCheck;

    public GameObject ObjectToEnable;
	
}
