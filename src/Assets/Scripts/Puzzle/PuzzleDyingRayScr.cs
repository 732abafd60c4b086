using UnityEngine;

/// <summary>
/// From Start, grows from scale 1 to a random Sizer over a random time and slides against
/// transform.up by up to Sizer.y. Its color flickers every 0.05 s. Setup runs in Start only, not on
/// re-enable.
/// </summary>
public class PuzzleDyingRayScr : MonoBehaviour {


	// vectors
	public Vector2 MinSizer;
	public Vector2 MaxSizer;
	Vector3 Sizer;
	// timers
	public float MinGrowTime;
	public float MaxGrowTime;
	float StartTimeHolder;
	float MaxTimeHolder;
	// position
	Vector3 StartPos;
	float PosOffsetter;

	// color changing 
	float ColorTimeHolder;
	public Color[] RayColors;


	// sprite references
	tk2dSprite Spritter;


	// trackig functions
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


	// Use this for initialization
	void Start () {

		// get references
		Spritter = this.GetComponent<tk2dSprite>();


		// get nosition start
		StartPos = this.transform.localPosition;

		// establish sizing
		Sizer = new Vector3(Random.Range(MinSizer.x,MaxSizer.x),Random.Range(MinSizer.y,MaxSizer.y),1);

		// establish timers
		StartTimeHolder = Time.time;
		MaxTimeHolder = StartTimeHolder + Random.Range(MinGrowTime,MaxGrowTime);

		// pannel drag force start increase
		PosOffsetter = Sizer.y;

	}
	
	// Update is called once per frame
	void Update () {

		// run manageers
		GrowingM ();
		ColorChangingM ();
	}

	void ColorChangingM()
	{
		// change color
		float Timer = Time.time;

		if (Timer > ColorTimeHolder)
		{

			int ColorNumber = Trackingtong.RandomizerMethod(RayColors.Length,0,RayColors.Length*100,0);

			// check if different, to keep from changing it when it already has that color
			if (Spritter.color != RayColors[ColorNumber])
			{	
				// change color
				Spritter.color = RayColors[ColorNumber];
				// set next color change time
				ColorTimeHolder = Timer + 0.05f;
					
			}
			 
		}
	}

	void GrowingM()
	// grows a random vector over a random time for pannel dragger scr
	{	
		float TimeNow = Time.time;
		// Stops updating after MaxTimeHolder, so the last frame may leave Pez just under 1. For
		// example, Sizer.y 3 halfway through gives an offset of 1.5.
		if (TimeNow <= MaxTimeHolder)
		{
			// lerper
			float Pez = Mathf.InverseLerp(StartTimeHolder , MaxTimeHolder, TimeNow );
			// scale it
			this.transform.localScale = Vector3.Lerp(new Vector3(1,1,1),Sizer ,Pez);
			// y pos in local scale
			this.transform.localPosition =  StartPos + -this.transform.up * (PosOffsetter* Pez);
		}

	}
}
