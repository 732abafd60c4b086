using UnityEngine;

public class DeadEnemyScript : MonoBehaviour {
	
	///  Enabled when the enemy is done for (EnemyHealthPointsScript, KamikaseDeathScript, traps and cutscenes).
	///  - Defeated: beaten by the player, who gets GivenEXP while his level is under CapForXP
	///  - SpecialAnim: plays AnimName as it goes
	///  - Remains: the body stays in the scene, otherwise the enemy is gone once done
	
	public bool Defeated;
	public bool Remains;
	public bool SpecialAnim;
	public string AnimName;
	public LayerMask Layers;
	
	public int GivenEXP;
	public int CapForXP = 99;
	
	public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	private bool GaveEXP;
	private bool Done;
	private int EnabledFrame;
	
	void OnEnable () {
		EnabledFrame = Time.frameCount;
		Done = false;
		
		if(rigidbody != null){
			rigidbody.velocity = Vector3.zero;
		}
		
		tk2dSpriteAnimator Animator = GetComponent<tk2dSpriteAnimator>();
		if(SpecialAnim && !string.IsNullOrEmpty(AnimName) && Animator != null){
			Animator.Play(AnimName);
			Animator.AnimationCompleted = DeathDelegate;
		}else{
			Done = true;
		}
		
		if(Defeated && !GaveEXP){
			GaveEXP = true;
			GameObject PlayerS = Trackingtong.PlayerFindingMethod3();
			if(PlayerS != null){
				PlayerExperienceTracker EXP_Tracker = PlayerS.GetComponent<PlayerExperienceTracker>();
				if(EXP_Tracker != null && EXP_Tracker.PlayerLevel < CapForXP){
					EXP_Tracker.LevelEXP += GivenEXP;
					EXP_Tracker.TotalEXP += GivenEXP;
					Trackingtong.MakeExpNumbers(PlayerS, GivenEXP.ToString());
				}
			}
		}
	}
	
	void DeathDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		Minator.AnimationCompleted = null;
		Done = true;
	}
	
	void LateUpdate () {
		//a frame later, so the ones watching (EnemyNoRespawn) see it enabled
		if(Done && !Remains && Time.frameCount > EnabledFrame){
			gameObject.SetActive(false);
			Destroy(gameObject);
		}
	}
}
