/*
 * A component that only stores an int ItemId on its game object.
 */
using UnityEngine;

public class ItemIdHolderScript : MonoBehaviour
{
	public int ItemId;
}
