/*
 * Places and rotates an aiming arrow on a circle of radius DistanceFromCenter around a point
 * offset from AnchorSpritter. Lerper1 and Lerper2, each in 0 to 1, are the aim. Each frame UberM
 * recomputes the centre, updates both from arrow keys or controller axes, mirrors OffsetValues.x
 * to the anchor's facing, sets position and rotation, and makes the sprite opaque. Enabling hides
 * the sprite, so it first shows after one Update has placed it.
 */
using UnityEngine;

public class TheSlingArrowScr : MonoBehaviour
{
	public enum Modes{GoingUp, GoingDown}

	private Explore_Movement Explorer;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private tk2dSprite Spritter; public tk2dSprite AnchorSpritter;
	private GameObject TheRangeObjt;
	private Vector3 TheCenterPos;
	public float PerPressLerper;
	public Vector3 OffsetValues;
	public float DistanceFromCenter;
	public float MaxRott;
	/// <summary>
	/// Start at 0.5 on the first enable only; Started keeps the aim across later re-enables.
	/// </summary>
	public float Lerper1, Lerper2;
	private float Tir, Aver;
	private float StepSpeed = 0.15f;
	private bool Started;
	public float Timer;
	private float MinTime, MaxTime;
	public float RangeCenterOffsetX, RangeCenterOffsetY;
	public Modes Stater;
	/// <summary>
	/// Compared with the squared length of the controller aim, so 0.25 means a stick length of 0.5.
	/// </summary>
	public float MagnitudeThresh;
	
	void Awake()
	{
		Spritter = GetComponent<tk2dSprite>();
	}
	
	void OnEnable()
	{
		if(Started == false)
		{
			Lerper1 = 0.5f;
			Lerper2= 0.5f;
			Started =true;
		}
		SetSpritterAlphaAt(0);
		
		
		if(TheRangeObjt == null)
		{
			TheRangeObjt = AnchorSpritter.gameObject;
		}
		// Stater is picked at random, and the window spans Tir minus and plus Timer times the
		// lerpers; for example, Timer 2 with both at 0.5 gives Tir-1 to Tir+1.
		Tir = Time.time;
		if(Random.Range(0, 10000) < 5000)
		{Stater = Modes.GoingUp;}
		else
		{Stater = Modes.GoingDown;}
		switch(Stater)
		{
		case Modes.GoingDown:
			MaxTime = Tir + (Timer * Lerper2);
			MinTime = Tir - (Timer * Lerper1);
			break;
		case Modes.GoingUp:
			MaxTime = Tir + (Timer * Lerper1);
			MinTime = Tir - (Timer * Lerper2);
			break;
		}
		
	}
	
	void OnDisable()
	{
		SetSpritterAlphaAt(0);
	}
	
	void Update()
	{UberM();}
	
	void SetSpritterAlphaAt(float To)
	{Spritter.color = new Color(Spritter.color.r, Spritter.color.g, Spritter.color.b, To);}
	
	void UberM()
	{
		RangeCenterFinderM();
		NewLerperSetterM();
		OffsetSetterM();
		PosSetterM();
		RottSetterM();
		AplhaCheckerM();
	}
	
	void AplhaCheckerM()
	{
		if(Spritter.color.a < 1.0f)
		{SetSpritterAlphaAt(1);}
	}
	
	/// <summary>
	/// The X offset is subtracted when the anchor is flipped, so the centre stays in front of it.
	/// </summary>
	void RangeCenterFinderM()
	{
		Vector3 center = TheRangeObjt.transform.position;
		if(AnchorSpritter.FlipX)
		{TheCenterPos = new Vector3(center.x - RangeCenterOffsetX, center.y + RangeCenterOffsetY, center.z);}
		else if(!AnchorSpritter.FlipX)
		{TheCenterPos = new Vector3(center.x + RangeCenterOffsetX, center.y + RangeCenterOffsetY, center.z);}
	}
	
	void RottSetterM()
	{
		bool Ture = true;
		// The first frame only fetches Explorer, so that frame's rotation is not updated.
		if(Explorer == null)
		{Explorer = Trackingtong.ExploreFiller(Explorer);}
		else
		{
			switch(Explorer.CurrentInput)
			{
			case Explore_Movement.InputType.MouseAndKey:
				// Tilts away from vertical in proportion to Lerper1, clockwise when facing right
				// and counter-clockwise when flipped.
				if(OffsetValues.x > 0)
				{transform.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(0, -MaxRott, 
				                                                      Lerper1));}
				else
				{transform.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(0, MaxRott,
				                                                      Lerper1));}
				break;
				
				
			case Explore_Movement.InputType.PcController:
				float X, Y, TheAngle;
				X = Lerper1;
				Y = Lerper2;
				TheAngle = 0;
				bool flipped = AnchorSpritter.FlipX;
				if(flipped == false)
				{
					if(X > 0 || Y > 0)
					{
						if(Y <= 0)
						{Y = 0;}
						// Atan2(-X, Y) gives 0 degrees for X 0, Y 1, and -90 for X 1, Y 0; aims
						// below the threshold reset the angle to 0.
						if(new Vector2(X, Y).sqrMagnitude >= MagnitudeThresh)
						{TheAngle = Mathf.Atan2(-X,Y) * Mathf.Rad2Deg;}
					}
				}
				else if(flipped == Ture)
				{
					if(X > 0 || Y > 0)
					{
						if(Y < 0)
						{Y = 0;}
						if(new Vector2(X, Y).sqrMagnitude >= MagnitudeThresh)
						{TheAngle = Mathf.Atan2(X,Y) * Mathf.Rad2Deg;}
					}
				}
				transform.rotation = Quaternion.Euler(0, 0, TheAngle);
				break;
			}
		}
	}
		
	void PosSetterM()
	{
		Vector3 Pos = new Vector3();
		// The lerpers weight the offset's direction, and normalizing then fixes the distance;
		// offset (1,1,0) with both at 0.5 points at 45 degrees. A zero offset normalizes to zero
		// and leaves the arrow on the centre.
		Pos = TheCenterPos + new Vector3(OffsetValues.x * Lerper1, 
		                                 OffsetValues.y * Lerper2, 
		                                 OffsetValues.z);
		float yodoo = Vector3.Distance(TheCenterPos, Pos);
		Vector3 nohr = (Pos - TheCenterPos).normalized;
		Pos = TheCenterPos + (nohr * DistanceFromCenter);
		transform.position = Pos;
	}
	
	/// <summary>
	/// Keeps the sign of OffsetValues.x matching the facing: negative when flipped, positive
	/// otherwise.
	/// </summary>
	void OffsetSetterM()
	{
		if(AnchorSpritter.FlipX)
		{
			if(OffsetValues.x > 0)
			{OffsetValues = new Vector3(-OffsetValues.x, OffsetValues.y, OffsetValues.z);}
		}
		else if(!AnchorSpritter.FlipX)
		{
			if(OffsetValues.x < 0)
			{OffsetValues = new Vector3(-OffsetValues.x, OffsetValues.y, OffsetValues.z);}
		}
	}
	
	void NewLerperSetterM()
	{
		bool Ture = true;
		if(Explorer == null)
		{Explorer = Trackingtong.ExploreFiller(Explorer);}
		else
		{
			switch(Explorer.CurrentInput)
			{
			case Explore_Movement.InputType.MouseAndKey:
				float Pluser, Minuser;
				Pluser = 0;
				Minuser = 0;
				bool flipped = AnchorSpritter.FlipX;
				if(flipped == false)
				{
					if(Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftArrow))
					{Pluser = 1;}
					else if(Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow))
					{Pluser = -1;}
					
					if(Input.GetKey(KeyCode.DownArrow) && !Input.GetKey(KeyCode.UpArrow))
					{Minuser = -1;}
					else if(Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow))
					{Minuser = 1;}
				}
				else if(flipped == Ture)
				{
					if(Input.GetKey(KeyCode.RightArrow) == false
					   && Input.GetKey(KeyCode.LeftArrow) == true)
					{Pluser = 1;}
					else if(Input.GetKey(KeyCode.RightArrow) == true
					        && Input.GetKey(KeyCode.LeftArrow) == false)
					{Pluser = -1;}
					
					if(Input.GetKey(KeyCode.DownArrow) == false
					   && Input.GetKey(KeyCode.UpArrow) == true)
					{Minuser = 1;}
					else if(Input.GetKey(KeyCode.DownArrow) == true
					        && Input.GetKey(KeyCode.UpArrow) == false)
					{Minuser = -1;}
				}
				// Forward raises Lerper1 and lowers Lerper2, up does the reverse; with
				// PerPressLerper 1 and a 0.02 s frame, holding forward moves them from 0.5/0.5 to
				// 0.52/0.48.
				Lerper1 += Pluser * PerPressLerper * Time.deltaTime;
				Lerper2 -= Pluser * PerPressLerper * Time.deltaTime;
				Lerper2 += Minuser * PerPressLerper * Time.deltaTime;
				Lerper1 -= Minuser * PerPressLerper * Time.deltaTime;
				Lerper1 = Mathf.Clamp(Lerper1, 0, 1);
				Lerper2 = Mathf.Clamp(Lerper2, 0, 1);
				break;
				
				
			case Explore_Movement.InputType.PcController:
				float XAxis, YAxis;
				XAxis = Input.GetAxis("X axis");
				YAxis = Input.GetAxis("Y axis");
				flipped = AnchorSpritter.FlipX;
				if(flipped == false)
				{
					if(XAxis > 0 || YAxis > 0)
					{
						// Only a stick pushed forward or up moves the aim, easing toward the axis
						// values with t 0.15; a released stick leaves the last aim in place.
						Lerper1 = Mathf.Clamp(Mathf.SmoothStep(Lerper1, XAxis, StepSpeed), 0, 1);
						Lerper2 = Mathf.Clamp(Mathf.SmoothStep(Lerper2, YAxis, StepSpeed), 0, 1);
					}
				}
				else if(flipped == Ture)
				{
					if(XAxis < 0 || YAxis > 0)
					{
						Lerper1 = Mathf.Clamp(Mathf.SmoothStep(Lerper1, -XAxis, StepSpeed), 0, 1);
						Lerper2 = Mathf.Clamp(Mathf.SmoothStep(Lerper2, YAxis, StepSpeed), 0, 1);
					}
				}
				break;
			}
		}
	}
	
	void LerpersFixerM()
	{
		Aver = (Lerper1 + Lerper2)/2;
		if(Lerper1 > Lerper2)
		{Lerper1 = Aver; Lerper2 = 1 - Aver;}
		else
		{Lerper2 = Aver; Lerper1 = 1 - Aver;}

	}
	
	void LerperSetterM()
	{
		switch(Stater)
		{
		case Modes.GoingDown:
			Lerper1 = Mathf.InverseLerp(MinTime, MaxTime, Tir);
			Lerper2 = 1 - Lerper1;
			break;
			
		case Modes.GoingUp:
			Lerper2 = Mathf.InverseLerp(MinTime, MaxTime, Tir);
			Lerper1 = 1 - Lerper2;
			break;
		}
	}
	
	void TimeSetterM()
	{
		Tir = Time.time;
		if(Tir >= MaxTime)
		{
			MinTime = Tir;
			MaxTime = MinTime + Timer;
			switch(Stater)
			{
			case Modes.GoingDown:
				Stater = Modes.GoingUp;
				break;
				
			case Modes.GoingUp:
				Stater = Modes.GoingDown;
				break;
			}
		}
	}
}
