/*
 * Makes the ghost Handy drift in a loop around its start position and face the way it moves.
 * Update moves it along CurveX and CurveY, scaled by OffsetX and OffsetY, over repeating cycles of
 * WanderTime seconds. LateUpdate compares the new x with the x saved before the move and flips the
 * sprite, candle and fire to match. Clearing Wander freezes it, and other scripts call FlipLeft
 * and FlipRight directly.
 */
using UnityEngine;

public class HandyWanderScr : MonoBehaviour {
	public bool Wander;
	public tk2dSprite Candle;
	public GameObject Fire;
	
	public float OffsetX;
	public AnimationCurve CurveX;
	public float OffsetY;
	public AnimationCurve CurveY;
	
	public float WanderTime;
	
	float StartTime;
	float MaxTime;
	
	tk2dSprite Spritter;
	Vector3 IniPos;
	float PreX;
	
	void Start () {
		IniPos = transform.position;
		Spritter = GetComponent<tk2dSprite>(); 
		
		Wander =true;
	}
	
	void Update () {
		if(Wander){
			PreX = transform.position.x;
			float CurrTimer = Time.time;
			// MaxTime starts at 0, so the first frame opens a cycle; the frame that starts each
			// cycle leaves the position unchanged.
			if(CurrTimer >MaxTime)
			{
				StartTime = CurrTimer;
				MaxTime = StartTime + WanderTime;
				
			}else 
			{
				
				float Lerper = Mathf.InverseLerp (StartTime, MaxTime, CurrTimer);
				float Xpos = CurveX.Evaluate (Lerper);
				float Ypos = CurveY.Evaluate (Lerper);
				transform.position = new Vector3 (IniPos.x+OffsetX *Xpos, IniPos.y+OffsetY *Ypos, IniPos.z);
			}
		}
	}

	void LateUpdate()
	{
		if(Wander)
		{
			//change sprite
			if(transform.position.x< PreX)
			{
				if(Spritter.FlipX==false)
				{
					FlipLeft();
				}

			}else if(transform.position.x > PreX)
			{
				if(Spritter.FlipX)
				{	FlipRight ();
				}
			}
		}
	}
	public void FlipRight ()
	{
		Spritter.FlipX=false;
		Candle.FlipX = false;
		if(Fire.transform.localPosition.x<0)
		{
			Fire.transform.localPosition = new Vector3 (-Fire.transform.localPosition.x, Fire.transform.localPosition.y,Fire.transform.localPosition.z);
		}
	}
	public void FlipLeft ()
	{
		Spritter.FlipX=true;
		Candle.FlipX = true;

		// The fire's local x is mirrored only when it is on the wrong side, so repeated calls
		// don't bounce it; 0.3 becomes -0.3 on FlipLeft.
		if(Fire.transform.localPosition.x>0)
		{
			Fire.transform.localPosition = new Vector3 (-Fire.transform.localPosition.x, Fire.transform.localPosition.y,Fire.transform.localPosition.z);
		}
	}
}
