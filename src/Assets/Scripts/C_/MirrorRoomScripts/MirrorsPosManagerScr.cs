/*
 * Moves two mirror objects onto a pair of adjacent waypoints near the player. Each frame it looks
 * for the player until one is found, then uses UpHallwayPos when the player is above this object
 * and DownHallwayPos otherwise. MirrorsPositioningM scans consecutive pairs in the chosen array
 * and places LeftMirror on the lower-index point and RightMirror on the next one, keeping each
 * mirror's own z.
 */
using UnityEngine;

public class MirrorsPosManagerScr : MonoBehaviour 
{
	//Public Variables
	public GameObject LeftMirror;
	public GameObject RightMirror;
	/// <summary>
	/// The code reads the waypoints as ordered by increasing x. An array with fewer than two
	/// entries gives no pair, and the mirrors stay where they are.
	/// </summary>
	public Vector2[] UpHallwayPos;
	public Vector2[] DownHallwayPos;
	//Private Variables
	private GameObject PlayerS;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();	
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		MirrorPosSelectingM();
	}
	
	///////Custom Methods
	//Behavior Methods
	private void MirrorPosSelectingM()
	{
		// On a frame where the player is still missing, the method only searches, and positioning
		// starts on a later frame.
		if(PlayerS == null){Trackingtong.PlayerFindingMethod2(ref PlayerS);}
		else
		{
			if(PlayerS.transform.position.y > this.transform.position.y){MirrorsPositioningM(UpHallwayPos);}
			else{MirrorsPositioningM(DownHallwayPos);}			
		}
	}
	
	/// <summary>
	/// Example with x values 0, 10, 20. A player at -5 gets pair 0-1 from the first-pair check, and
	/// a player at 25 gets pair 1-2 from the last-pair check. At 14, i=0 fails every test and i=1
	/// takes pair 1-2. A player exactly on a waypoint's x passes no strict test, so the mirrors
	/// keep their last place.
	/// </summary>
	private void MirrorsPositioningM(Vector2[] Poosers)
	{
		for(int i = 0;i < Poosers.Length - 1; i++)
		{			
			float MidSection = Mathf.Lerp(Poosers[i].x,Poosers[i + 1].x,.5f);
						
			if(i == 0)
			{
				if(PlayerS.transform.position.x < Poosers[i].x)
				{
					Vector3 LeftPos = new Vector3(Poosers[i].x,Poosers[i].y,LeftMirror.transform.position.z);
					Vector3 RightPos = new Vector3(Poosers[i + 1].x,Poosers[i + 1].y,RightMirror.transform.position.z);
					
					// Assigns only when the position differs, so a mirror already in place is left
					// alone.
					if(LeftMirror.transform.position != LeftPos)
					{
						LeftMirror.transform.position = LeftPos;
					}
					if(RightMirror.transform.position != RightPos)
					{
						RightMirror.transform.position = RightPos;
					}
					
					// Stops the scan once a pair has been applied.
					break;
				}
			}
			
			if(i == (Poosers.Length - 2))
			{
				if(PlayerS.transform.position.x > Poosers[i + 1].x)
				{
					Vector3 LeftPos = new Vector3(Poosers[i].x,Poosers[i].y,LeftMirror.transform.position.z);
					Vector3 RightPos = new Vector3(Poosers[i + 1].x,Poosers[i + 1].y,RightMirror.transform.position.z);
					
					if(LeftMirror.transform.position != LeftPos)
					{
						LeftMirror.transform.position = LeftPos;
					}
					if(RightMirror.transform.position != RightPos)
					{
						RightMirror.transform.position = RightPos;
					}
					
					break;
				}
			}
									
		    if(PlayerS.transform.position.x > Poosers[i].x)
			{
				if(PlayerS.transform.position.x < Poosers[i + 1].x)
				{
					if(PlayerS.transform.position.x >= MidSection)
					{
						Vector3 LeftPos = new Vector3(Poosers[i].x,Poosers[i].y,LeftMirror.transform.position.z);
						Vector3 RightPos = new Vector3(Poosers[i + 1].x,Poosers[i + 1].y,RightMirror.transform.position.z);
						
						if(LeftMirror.transform.position != LeftPos)
						{
							LeftMirror.transform.position = LeftPos;
						}
						if(RightMirror.transform.position != RightPos)
						{
							RightMirror.transform.position = RightPos;
						}						
					}
					else
					{
						Vector3 LeftPos = new Vector3(Poosers[i].x,Poosers[i].y,LeftMirror.transform.position.z);
						Vector3 RightPos = new Vector3(Poosers[i + 1].x,Poosers[i + 1].y,RightMirror.transform.position.z);
						
						if(LeftMirror.transform.position != LeftPos)
						{
							LeftMirror.transform.position = LeftPos;
						}
						if(RightMirror.transform.position != RightPos)
						{
							RightMirror.transform.position = RightPos;
						}
					}		
					
					break;
				}
			}
		}
	}
}
