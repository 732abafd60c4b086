/*
 * Shifts this object away from the player's offset relative to its starting position, by up to
 * ParallaxingOffset on each axis. Each axis offset becomes a ratio from -1 to 1 over the distance
 * DetectionVal, using Mathf.InverseLerp, which clamps.
 */
using UnityEngine;

public class LocalParallaxerScr : MonoBehaviour 
{
	Vector3 IniPos;
	
	public float DetectionVal;
	public float ParallaxingOffset;
	
	GameObject PlayerS;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	// Use this for initialization
	void Start () 
	{
		IniPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		ParallaxerM();
	}
	
	void ParallaxerM()
	{
		if(PlayerS==null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
		}else
		{
			float Xer=0f;
			float Yer= 0f;
			
			if(PlayerS.transform.position.x >= IniPos.x)
			{
				// Example: IniPos.x 0, DetectionVal 10 and player x 4 give 0.4; beyond 10 the
				// ratio stays at 1.
				Xer = Mathf.InverseLerp(IniPos.x,IniPos.x + DetectionVal, PlayerS.transform.position.x);
			}else
			{
				// With b below a, InverseLerp still gives 0 to 1 as the player moves left, and it
				// is negated to mark that side.
				Xer = - Mathf.InverseLerp(IniPos.x,IniPos.x - DetectionVal, PlayerS.transform.position.x);
			}
			if(PlayerS.transform.position.y >= IniPos.y)
			{
				Yer = Mathf.InverseLerp(IniPos.y,IniPos.y + DetectionVal, PlayerS.transform.position.y);
			}else
			{
				Yer = - Mathf.InverseLerp(IniPos.y,IniPos.y - DetectionVal, PlayerS.transform.position.y);
			}
			
			// Example: ratio 0.4 with ParallaxingOffset 2 puts x at IniPos.x - 0.8; z keeps the
			// current value.
			Vector3 Resulter = new Vector3(IniPos.x + ParallaxingOffset * - Xer, IniPos.y + ParallaxingOffset * - Yer, transform.position.z);
			transform.position=Resulter;
		}
	}
}
