using UnityEngine;

public class PuzzleShockwaveScr : MonoBehaviour 
{

	public int Damage; 
	public float PushForce; 

	public GameObject[] Lines; 

	public float MinAlpha; 
	public float MaxAlpha;
	float AlphaHolder; 

	Vector3 SizeHolder;
	float DistHolder; 
	float WidthHolder; 
	float HeighHolder; 

	public float MinGrowSpeed;
	public float MaxGrowSpeed;
	
	float GrowSpeed; 

	public float MinWidth; 
	public float MaxWidth;

	float TargetWidth; 

	public float MinHeight; 
	public float MaxHeight; 
	float TargetHeigh; 

	public Color[] LineColors; 

	public enum Staters
	{
		Growing, 
		Fading
	}

	public float MaxAllowedSize; 
	public Staters CurrState; 

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions(); 

	float BlinkerTimer; 
	bool Damaged; 

	/// <summary>
	/// Damaged is reset in OnEnable, so a reused wave can hit again.
	/// </summary>
	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player" && !Damaged)
		{
			Trackingtong.PlayerDamageAndToss(Detektor.gameObject, Damage, Vector3.up, PushForce); 
			Damaged = true; 
		}
	}

	void OnEnable ()
	{
		Damaged = false; 

		AlphaHolder = Random.Range(MinAlpha, MaxAlpha); 

		SizeHolder = Vector3.zero; 
		MakeLinesSizes(SizeHolder); 

		DistHolder = 0; 
		WidthHolder = 0; 
		HeighHolder = 0; 


		transform.localRotation = Quaternion.Euler(0, Random.Range(0f, 90f), 0); 

		TargetWidth = Random.Range(MinWidth, MaxWidth); 
		TargetHeigh = Random.Range(MinHeight, MaxHeight); 
		GrowSpeed = Random.Range(MinGrowSpeed, MaxGrowSpeed); 

		CurrState = Staters.Growing; 
	}

	void Update ()
	{
		ColorChangingM(); 

		switch (CurrState)
		{
		case Staters.Growing:
			AdderM(); 
			FarAwayM(); 
			SizerM(); 
			SizeCheckerM(); 
			break; 
		case Staters.Fading:
			Reducer();
			FarAwayM(); 
			SizerM(); 
			break; 
		}
	}

	void SizeCheckerM()
	{
		// Lines needs at least four entries for this check and FarAwayM.
		if (Lines[3].transform.localScale.z > MaxAllowedSize)
		{
			CurrState = Staters.Fading; 
		}
	}

	void SizerM()
	{
		// Z scale is twice the push distance: a DistHolder of 1.5 gives Z 3.
		SizeHolder = new Vector3(WidthHolder, HeighHolder, DistHolder*2); 
		MakeLinesSizes(SizeHolder); 
	}

	void FarAwayM()
	{
		Lines[0].transform.localPosition = PushInDirectionM(new Vector3(-1, 0, 0)); 

		Lines[1].transform.localPosition = PushInDirectionM(new Vector3(1, 0, 0)); 

		Lines[2].transform.localPosition = PushInDirectionM(new Vector3(0, 0, -1)); 

		Lines[3].transform.localPosition = PushInDirectionM(new Vector3(0, 0, 1)); 
	}

	Vector3 PushInDirectionM(Vector3 PushDir)
	{
		Vector3 Pusher = new Vector3();  

		Pusher += PushDir * DistHolder; 

		return Pusher; 
	}

	/// <summary>
	/// Steps are per frame and not scaled by time; width and height can pass their targets by up to
	/// one step (target 1, speed 0.3: 0.3, 0.6, 0.9, 1.2).
	/// </summary>
	void AdderM()
	{
		DistHolder += GrowSpeed; 

		if (HeighHolder < TargetHeigh)
		{
			HeighHolder += GrowSpeed; 
		}

		if (WidthHolder < TargetWidth)
		{
			WidthHolder += GrowSpeed; 
		}
	}

	/// <summary>
	/// Alpha drops by a tenth of the grow speed each frame: from 0.8 at speed 0.2, that is 0.02 per
	/// frame, which takes about 40 frames.
	/// </summary>
	void Reducer()
	{
		DistHolder -= GrowSpeed; 

		if (HeighHolder > 0)
		{
			HeighHolder -= GrowSpeed; 
		}

		if (WidthHolder > 0)
		{
			WidthHolder -= GrowSpeed; 
		}

		AlphaHolder -= GrowSpeed * 0.1f ;

		if (AlphaHolder <= 0)
		{
			ObjectPool.Recycle(transform); 
		}
	}

	void MakeLinesSizes(Vector3 MakeSize)
	{
		for (int i = 0; i < Lines.Length; i++)
		{ 
			Lines[i].transform.localScale = MakeSize; 		
		}
	}

	/// <summary>
	/// A new colour is picked once Time.time passes the timer; the timer only moves 0.05 s ahead
	/// when the colour actually changes, so a repeated pick is retried next frame. The fading alpha
	/// is shown only when a colour is applied.
	/// </summary>
	void ColorChangingM()
	{
		float Timer = Time.time; 

		if (Timer > BlinkerTimer)
		{
			int RandomCol = Trackingtong.RandomizerMethod (LineColors.Length, 0, LineColors.Length*1000, 0) ; 
			Color MakeHolder = LineColors[RandomCol]; 

			MakeHolder.a = AlphaHolder;  

			if (Lines [Lines.Length - 1].renderer.material.color != MakeHolder)
			{
				for (int i = 0; i < Lines.Length; i++)
				{ 
					Lines[i].renderer.material.color = MakeHolder; 
				}
				BlinkerTimer = Timer + 0.05f ;
			}
		}
	}
}
