/*
 * Makes a sprite pulse by stepping its x and y scale up and down around the size it had at Awake.
 * Each time the object is enabled, the scale resets and a random starting direction is picked.
 */
using UnityEngine;

public class EmotionSpritsAnims : MonoBehaviour {
	public enum Staters
	{
		Growing,
		Shrinking
	}

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private float BaseSize;
	
	public Staters Stater;
	public float Offsetter; public float Speed;
	
	tk2dSprite Spritter;

	void Awake () {
		Spritter = GetComponent<tk2dSprite>();
		// BaseSize is read from x only and then used for all three axes on enable.
		BaseSize = Spritter.scale.x;
	}
	
	void OnEnable()
	{
		Spritter.scale = new Vector3( BaseSize, BaseSize, BaseSize );
		int Randy = Trackingtong.RandomizerMethod( 2, 0, 500, 0 );
		switch( Randy )
		{
		case 0:
			Stater = Staters.Growing;
			break;
		case 1:
			Stater = Staters.Shrinking;
			break;
		}
	}

	void Update () {
		SizerM();
	}
	
	void SizerM()
	{
		switch( Stater )
		{
		case Staters.Growing:
			// Example: BaseSize 1, Offsetter 0.2 and Speed 0.05 grow x through 1.05, 1.1 and so on
			// until it reaches about 1.2, then shrink it to about 0.8 and back. Steps are per
			// frame, not scaled by frame time.
			if( Spritter.scale.x < BaseSize + Offsetter )
			{ 
				Spritter.scale = new Vector3( Spritter.scale.x + Speed, Spritter.scale.y + Speed, 
				                                 Spritter.scale.z );
			}
			else
			{ 
				Stater = Staters.Shrinking;
			}
			break;
		case Staters.Shrinking:
			if( Spritter.scale.x > BaseSize - Offsetter )
			{
				Spritter.scale = new Vector3( Spritter.scale.x - Speed, Spritter.scale.y - Speed, 
				                                 Spritter.scale.z );
			} 
			else
			{ 
				Stater = Staters.Growing; 
			}
			break;
			
		}
	}
}
