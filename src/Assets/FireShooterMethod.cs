using UnityEngine;

/// <summary>
/// Fires one shot per frame for Shots frames, then chains to the falling fire and deactivates
/// itself.
/// </summary>
public class FireShooterMethod : MonoBehaviour {
	public Component	FireFab;			//	Fireball (or water ball)
	public int	Shots;
	int	Counter;
	public GameObject	FallingFireManager;
	public GhostGregFightScript	Greg;	/*	Just in case I have to call back to my
										maleovelovely ghost, even though I don't 
										think I'll need to*/
	public AudioClip	ShootingSound;
	PlayerTrackingFunctions	Trackingtong = new PlayerTrackingFunctions();
	// Use this for initialization
	void Awake () {
		ObjectPool.CreatePool<Component>(FireFab);
	}
	
	void OnEnable(){
		// Resetting on enable lets the shooter fire a fresh volley each time it is activated.
		Counter = 0;
	}
	
	// Update is called once per frame
	void Update () {
		ShooterMethod();
	}
	
	void ShooterMethod(){
		if(Counter < Shots){
			ObjectPool.Spawn(FireFab, transform.position);
			Trackingtong.PlayOneShotOnSpecific(audio, ShootingSound);
			Counter++;
		}else{	//	When it's done I disable this, which disables the shooter
			//	If I have a reference to the falling fire it gets enabled
			if(FallingFireManager != null){
				// The falling fire is enabled before this object deactivates itself.
				FallingFireManager.SetActive(true);
			}
			//	If there is a reference to Greg try to call him
			//	I'll keep this page just in case, even if I don't end up using it
			if(Greg != null){
				
			}
			
			gameObject.SetActive(false);
		}
	}
}
