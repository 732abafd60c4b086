/*
 * Marks an object with one of three soil types chosen in the inspector.
 */
using UnityEngine;

public class FloorTypeScr : MonoBehaviour {

public enum SoilTypes {Normal, Snow, Sand}
public SoilTypes SoilType;

}
