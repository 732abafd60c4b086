/*
 * A turret that waits for the player to enter a box, then fires pooled laser shots at intervals.
 * The targeting type also rotates and slides toward the player within an angle range. Start
 * registers the laser prefab with ObjectPool and caches the Anchor collider's world bounds. Update
 * finds the player lazily, then steps the Idle, Waiting and Firing states. MaxTime is the shared
 * timer: it is set to the entry time plus StartTime when the player enters, and moved ShotsTime
 * ahead after each shot.
 */
using System.Collections;
using UnityEngine;

public class FactoryTurrestScr : MonoBehaviour { public enum TurretStates { Idle, Waiting, Firing, StandBy, };
	public enum TurretTypes { StaticTurret, TargetingTurret, };

	public Component LaserFab;
	public Transform	SpawnPointTrans;
	public Transform	Anchor;
	public float	StartTime;
	public float	ShotsTime;
	private float 	MinX;
	private float	MaxX;
	private float	MinY;
	private float	MaxY;
	public float	MinAngle;
	public float	MaxAngle;
	public float	MidAngle;
	public Vector2 MinVect;
	public Vector2 MaxVect;
	private Vector2 IniVect;
	private GameObject 			PlayerS;
	private Explore_Movement	Explorer;
	public TurretTypes 	TurretType;
	public TurretStates	CurrTurretState;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private float 		MaxTime;
	
	private void Start () {
		ObjectPool.CreatePool(LaserFab);
		
		BoxCollider Anchorr	= Anchor.GetComponent<BoxCollider>();
		MinX				= Anchorr.bounds.min.x;
		MaxX				= Anchorr.bounds.max.x;
		MinY				= Anchorr.bounds.min.y;
		MaxY				= Anchorr.bounds.max.y;
		// The anchor box is read only for its bounds, which are cached in the four fields above
		// before the collider is removed.
		Destroy(Anchorr);
		
		switch(TurretType){
			case TurretTypes.StaticTurret:
				
				break;
			case TurretTypes.TargetingTurret:
				IniVect	= new Vector2(transform.localPosition.x, transform.localPosition.y);
				// Example: MinAngle -30 and MaxAngle 60 give MidAngle 15, the angle at which the
				// turret sits at IniVect.
				MidAngle	= Mathf.Lerp(MinAngle, MaxAngle, 0.5f);
				
				break;
			
			default:
				
				break;
		}
	}
	private void Update () {		
		switch(TurretType){
			case TurretTypes.StaticTurret:
				if(PlayerS == null){
					PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
				} else {
					if(Explorer == null){
						Explorer = PlayerS.GetComponent<Explore_Movement>();
					}
					switch(CurrTurretState){
						case TurretStates.Idle:
							RangeDetectingM();
							
							break;
						case TurretStates.Waiting:
							WaitingM();
							
							break;
						case TurretStates.Firing:
							RangeDetectingM();
							FiringM();
							
							break;
					}
				}
				
				break;
			case TurretTypes.TargetingTurret:
				if(PlayerS == null){
					PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
				} else {
					if(Explorer == null){
						Explorer = PlayerS.GetComponent<Explore_Movement>();
					}
					switch(CurrTurretState){
						case TurretStates.Idle:
							RangeDetectingM();
							
							break;
						case TurretStates.Waiting:
							TrackingM();
							WaitingM();
							
							break;
						case TurretStates.Firing:
							TrackingM();
							RangeDetectingM();
							FiringM();
							
							break;
					}
				}
				
				break;
		}
	}
	
	private void TrackingM(){
		Vector3	Destiny	= PlayerS.transform.position - transform.position;
		Destiny.Normalize();
		
		// Adding 90 makes a player straight below read 0, to the right 90 and above 180. Results
		// of 180 or more are wrapped down by 360, so a player to the left reads -90. The parent's
		// z rotation is then added in the wrapped branch and subtracted otherwise.
		float Ganso	= (Mathf.Atan2(Destiny.y, Destiny.x) * Mathf.Rad2Deg);
		Ganso		+= 90.0f;
		if(Ganso >= 180.0f){
			Ganso -= 360.0f;
			Ganso += transform.parent.transform.rotation.eulerAngles.z;
		} else {
			Ganso -= transform.parent.transform.rotation.eulerAngles.z;
		}
		// Mathf.Clamp needs its lower bound first, so the two limits are ordered here whichever is
		// larger.
		if(MaxAngle > MinAngle){
			Ganso	= Mathf.Clamp(Ganso, MinAngle, MaxAngle);
		} else {
			Ganso	= Mathf.Clamp(Ganso, MaxAngle, MinAngle);
		}
		
		// The local position slides toward MaxVect above MidAngle and toward MinVect below it, in
		// proportion to the distance from MidAngle. Example: with Mid 15 and Max 60, an angle of
		// 37.5 lands halfway between IniVect and MaxVect.
		if(Ganso >= MidAngle && Ganso <= MaxAngle){
			Vector2	Vec2	= Vector2.Lerp(IniVect, MaxVect, Mathf.InverseLerp(MidAngle, MaxAngle, Ganso));
			transform.localPosition	= new Vector3(Vec2.x, Vec2.y, transform.localPosition.z);
		} else if(Ganso < MidAngle && Ganso >= MinAngle){
			Vector2	Vec2	= Vector2.Lerp(IniVect, MinVect, Mathf.InverseLerp(MidAngle, MinAngle, Ganso));
			transform.localPosition	= new Vector3(Vec2.x, Vec2.y, transform.localPosition.z);
		}
		
		transform.localRotation	= Quaternion.Euler(0.0f, 0.0f, Ganso);
	}
	private void RangeDetectingM(){
		// Inside the bounds, only an Idle turret changes, moving to Waiting with its first shot
		// due StartTime seconds later.
		if(PlayerS.transform.position.x >= MinX){
			if(PlayerS.transform.position.x <= MaxX){
				if(PlayerS.transform.position.y >= MinY){
					if(PlayerS.transform.position.y <= MaxY){
						if(CurrTurretState == TurretStates.Idle){
							MaxTime					= Time.time + StartTime;
							CurrTurretState	= TurretStates.Waiting;
						}
						return;
					}
				}
			}
		}
		// Leaving the bounds resets only a Firing turret. Waiting never runs this check, so its
		// first shot comes even if the player has left. When Firing is reset, MaxTime becomes now,
		// so FiringM, called right after in the same frame, still fires one last shot.
		if(CurrTurretState == TurretStates.Firing){
			MaxTime					= Time.time;
			CurrTurretState 	= TurretStates.Idle;
		}
	}
	private void FiringM(){
		if(Time.time >= MaxTime){
			ShootM();
			MaxTime	= Time.time + ShotsTime;
		}
	}
	private void WaitingM(){
		if(Time.time >= MaxTime){
			ShootM();
			
			MaxTime					= Time.time + ShotsTime;
			CurrTurretState	= TurretStates.Firing;
		}
	}
	private IEnumerator WaitToStartR(){
		yield return new WaitForSeconds(StartTime);
		
		ShootM();
		
		StartCoroutine(WaitTofireR());
	}
	private IEnumerator WaitTofireR(){
		yield return new WaitForSeconds(ShotsTime);
		
		ShootM();
		
		StartCoroutine(WaitTofireR());
	}
	private void ShootM(){
		// Rotation and direction are written to the prefab's component, then copied onto the
		// spawned instance before OnEnable is sent to it. The direction runs from the turret
		// centre to the spawn point, so it follows the turret's current rotation.
		FactoryLaserScr	Laser	= LaserFab.GetComponent<FactoryLaserScr>();
		Laser.RottVal						= transform.rotation.eulerAngles.z;
		
		Vector3 MovVec3					= (SpawnPointTrans.position - transform.position).normalized;
		
		Laser.MoveVect					= Vector3.zero;
		Laser.MoveVect					= new Vector3(MovVec3.x, MovVec3.y, 0.0f);
		
		FactoryLaserScr Shot = ObjectPool.Spawn(LaserFab, new Vector3(SpawnPointTrans.position.x, SpawnPointTrans.position.y, -200.0f * 0.000464f)).GetComponent<FactoryLaserScr>();
		Shot.RottVal = Laser.RottVal;
		Shot.MoveVect = Laser.MoveVect;
		Shot.SendMessage("OnEnable");
	}
}
