/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;

public class XCorrecterOnSpriteFlip : MonoBehaviour
{
		void Start ()
		{

		}

		void Update ()
		{

		}
}
