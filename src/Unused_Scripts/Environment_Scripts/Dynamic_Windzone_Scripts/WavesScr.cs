/*
 * Grows this object's y scale from 0 by Speed each frame until it reaches 1 or more, then shrinks
 * it by 1.1 × Speed per frame and recycles it to the pool once y is 0 or below.
 */
using UnityEngine;

public class WavesScr : MonoBehaviour
{
		public enum Staters {Rising,Falling};
		public Staters CurrState;
		
		public float Speed;

		void OnEnable()
		{
				transform.localScale = new Vector3(1f,0f,1f);
				CurrState = Staters.Rising;
		}

		void Update ()
		{
				switch (CurrState)
				{
						case Staters.Rising:
							if (transform.localScale.y < 1f)
							{
									transform.localScale = new Vector3(1f,transform.localScale.y + Speed,1f);
							}
							else
							{
									CurrState = Staters.Falling;
							}
						break;
						case Staters.Falling:
							if (transform.localScale.y > 0f)
							{
									transform.localScale = new Vector3(1f,transform.localScale.y - (Speed * 1.1f),1f);
							}
							else
							{
									ObjectPool.Recycle(transform);
							}
						break;
				}
		}
}
