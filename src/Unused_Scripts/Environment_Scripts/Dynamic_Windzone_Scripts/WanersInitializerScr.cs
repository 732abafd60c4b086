using UnityEngine;

//WANER Sotware Delopment Base Version. Is sotware required for the correct phase time syncrhonization of light waners.


public class WanersInitializerScr : MonoBehaviour
{
		public LightWanerScr[] SameWaners;

		void Awake ()
		{
				// Every waner gets the same offset, taken from the first one's WaneTime, so they
				// stay in phase; the array must not be empty.
				float Offtim = Random.Range(0f,SameWaners[0].WaneTime);
				for (int i = 0;i < SameWaners.Length;i ++)
				{
						SameWaners[i].Offset = Offtim;
				}
		}
}
