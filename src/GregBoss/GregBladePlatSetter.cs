/*
 * Keeps a platform attached to the boss object at a per-sprite-frame offset and picks its depth
 * from where the player is. Update runs four steps in order: it sets the facing sign from FlipX,
 * computes the target Z, moves the platform, and then switches MovingPlatformScript on only while
 * the player stands on it. The player and its movement component are looked up lazily, so the Z
 * and standing steps do nothing until both are found.
 */
using UnityEngine;
using System.Collections.Generic;

public class GregBladePlatSetter : MonoBehaviour {
	
	public GameObject Gregory;
	private tk2dSprite Spritter;
	
	public List<FloatsBuilder> OffsetsX = new List<FloatsBuilder>();
	public List<FloatsBuilder> OffsetsY = new List<FloatsBuilder>();
	
	private float Mulper;
	
	private float TobeZ;
	public float OffsetZ;
	
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	private MovingPlatformScript MoverUber;
	
	/// <summary>
	/// Set and cleared by collisions with the player; it decides whether MovingPlatformScript is
	/// enabled.
	/// </summary>
	public bool OnThis;
	
	public float OffsetY;
	
	void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject == PlayerS)
		{
			OnThis = true;
		}
	}
	void OnCollisionExit(Collision Detektor)
	{
		if (Detektor.gameObject == PlayerS)
		{
			OnThis = false;
		}
	}
	
	void Start () {
		Spritter = Gregory.GetComponent<tk2dSprite>();
		Mulper = 1.0f;
	}
	void Update () {
		MulperSetterMethod();
		
		ToBeZMethod();
		
		PlacingMethod();
		
		OnThisMethod();
	}
	void OnThisMethod()
	{
		if (Explorer == null)
		{
			Explorer = Trackingtong.ExploreFiller(Explorer);
		}
		else
		{
			if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
			{
				// A grounded player below the platform's origin cannot be standing on it, so a
				// missed exit collision is corrected here.
				if (PlayerS.transform.position.y < transform.position.y)
				{
					if (OnThis)
					{
						OnThis = false;
					}
				}
			}
			if (MoverUber == null)
			{
				MoverUber = GetComponent<MovingPlatformScript>();
			}
			switch (OnThis)
			{
			case false:
				if (MoverUber.enabled)
				{
					MoverUber.enabled = false;
				}
				break;
				
			case true:
				if (!MoverUber.enabled)
				{
					MoverUber.enabled = true;
				}
				break;
			}
		}
	}
	
	void PlacingMethod()
	{
		for (int i = 0; i < OffsetsX.Count; i++)
		{
			// OffsetsX and OffsetsY are paired by index, and only the first entry whose name
			// matches the current frame is used. For example, an X offset of 0.3 with Mulper at -1
			// puts the platform 0.3 left of the boss.
			if(Spritter.CurrentSprite.name == OffsetsX[i].ParamName)
			{
				if (transform.position != 
					new Vector3(Gregory.transform.position.x + (OffsetsX[i].ParamValue * Mulper),
					            Gregory.transform.position.y + OffsetsY[i].ParamValue,
					            TobeZ))
				{
					transform.position = new Vector3(Gregory.transform.position.x + (OffsetsX[i].ParamValue * Mulper),
				                    			 Gregory.transform.position.y + OffsetsY[i].ParamValue,
					                             TobeZ);
				}
				break;
			}
		}
	}
	
	void ToBeZMethod()
	{
		if (PlayerS == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}
		else
		{
			if (Explorer == null)
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			// At or above the platform top while grounded or falling, the player shares the
			// platform's Z so they can collide. Otherwise Z is the player's Z minus OffsetZ.
			if (PlayerS.transform.position.y >= transform.position.y + OffsetY)
			{
				if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne)
				{
					if (Explorer.Falling)
					{
						TobeZ = PlayerS.transform.position.z;
					}
					else
					{
						TobeZ = PlayerS.transform.position.z - OffsetZ;
					}
				}
				else if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
				{
					TobeZ = PlayerS.transform.position.z;
				}
			}
			else
			{
				TobeZ = PlayerS.transform.position.z - OffsetZ;
			}
		}
	}
	
	void MulperSetterMethod()
	{
		// An unflipped sprite gives -1, which mirrors the X offsets; a flipped sprite gives +1.
		switch (Spritter.FlipX)
		{
		case false:
			if (Mulper != -1.0f)
			{
				Mulper = -1.0f;
			}
			break;
			
		case true:
			if (Mulper != 1.0f)
			{
				Mulper = 1.0f;
			}
			break;
		}
	}
}
