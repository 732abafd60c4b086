/*
 * Holds helper routines and the state enums for the enemy component. UpperDownerEnemy runs each
 * frame for an enemy that rises and sinks between BottomPos and TopPos. It sets the vertical
 * speed, stretches the colliders with height, and keeps AttackAllTimer firing while the exploring
 * player is near. When the player leaves, it swaps that for UpDownTimer, which flips the target
 * end. The ghost, balloon and Blowie helpers toggle objects from BeatableGhost, LampBounds and the
 * player-side flags, and the animation helpers pick clips from Anims by comparing CompareHP with
 * HP.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Random = UnityEngine.Random;

public partial class EnemyHealthPointsScript : MonoBehaviour {
	
	//
	// Enemy Section
	public enum TypesOfEnemies	{Aminowanas, PvtSalty, Larvies, PartyGhost, ItzySpider, DavidBlowie, Battys, Zompos, Interacting, Mothys, AntRovers, Volcanoid, ElDuro, Monkan, Volcarilla, Monitor, PolaDroid};
	//
	// Enemy States Section
	public enum EnemyStates {Grounded, Airborne, Hiding};
	//
	// UpperDowner Section
	public enum UpperDownerPos {Top, Bottom};

	//
	// Functions for All Enemies
	private void UpperDownerEnemy(){
		// The state changes between Airborne and Grounded only while HeighDiff is positive, and
		// the line between them is BottomPos plus HeightUpperDiffer.
		if(transform.position.y > BottomPos + HeightUpperDiffer){
			if(CurrEnemyState != EnemyStates.Airborne && HeighDiff > 0){
				CurrEnemyState = EnemyStates.Airborne;
			}
		}else{
			if(CurrEnemyState != EnemyStates.Grounded && HeighDiff > 0){
				CurrEnemyState = EnemyStates.Grounded;
			}
		}
		// CurrUpDowPos picks the end to move toward; the enemy moves at ChaseSpeed until it passes
		// that end, then stops and its sound source is stopped.
		switch(CurrUpDowPos){
		case UpperDownerPos.Top:
			if(transform.position.y < TopPos){
				MovementVector.y = ChaseSpeed;
				Trackington.PlayOneShotOnSpecific(audio, IdleSound);
			}else{
				MovementVector.y = 0f;
				Trackington.AuSourceStopper(audio);
			}
			break;
		case UpperDownerPos.Bottom:
			if(transform.position.y > BottomPos){
				MovementVector.y = - ChaseSpeed;
				Trackington.PlayOneShotOnSpecific(audio, IdleSound);
			}else{
				MovementVector.y = 0f;
				Trackington.AuSourceStopper(audio);
			}
			break;
		}
		//
		// To set the CapsCapsule
		//
		if(BoxerBox == null){
			IniBoxer = GetComponent<BoxCollider>().size.y;
			BoxerBox = GetComponent<BoxCollider>();
		}
		if(CapsCap == null){
			IniCaps = GetComponent<CapsuleCollider>().height;
			CapsCap = GetComponent<CapsuleCollider>();
		}else if(CapsCap != null && BoxerBox != null){
			// With BottomPos 0, TopPos 2 and y 1, InverseLerp gives 0.5, so a CollsDiffer of 0.4
			// adds 0.2 to both starting heights; InverseLerp clamps, so the addition stays between
			// 0 and CollsDiffer.
			float Addition = CollsDiffer * Mathf.InverseLerp(BottomPos,TopPos, transform.position.y);
			float New = IniBoxer + Addition;
			BoxerBox.size = new Vector3(BoxerBox.size.x, New, BoxerBox.size.z);
			CapsCap.height = IniCaps + Addition;			
		}
		//
		// Now to start the attack all battery
		//
		if(Player != null){
			// The player counts as in range inside a box DistanceDiff to each side and 1.5 units
			// above and below the enemy.
			PlayerInBounds = Trackington.IfObjectInBounds(PlayerInBounds, Player, transform.position.x - DistanceDiff, transform.position.x + DistanceDiff, transform.position.y - 1.5f,transform.position.y + 1.5f);
			if(PlayerInBounds && Player.GetComponent<Explore_Movement>().enabled == true && Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring){
				if(AttackingAll == false){
					StartCoroutine(AttackAllTimer());
					AttackingAll = true;
				}
			}else{
				if(AttackingAll == true){
					// StopAllCoroutines ends every coroutine on this component, the attack loop
					// included, before the up-down cycle restarts.
					StopAllCoroutines();
					StartCoroutine(UpDownTimer());
					AttackingAll = false;
				}
			}
		}
	}
	/// <summary>
	/// Spawns a pooled projectile for the two spider object names, with Pushes set on the prefab
	/// true only outside combat, then restarts itself after AttackTime, so it repeats until
	/// stopped.
	/// </summary>
	IEnumerator AttackAllTimer(){
		if(gameObject.name == "Itzi Spider"){
			if(InCombat == false){
				ProjectilePrefab.GetComponent<GhostFistFabScript>().Pushes = true;
			}else{
				ProjectilePrefab.GetComponent<GhostFistFabScript>().Pushes = false;
			}
			ObjectPool.Spawn(ProjectilePrefab, new Vector3(transform.position.x, transform.position.y - 0.09f, transform.position.z));
			Trackington.PlayOneShotOnSpecific(audio, AttackSound);		
		}
		if(gameObject.name == "Super Itzi Spider"){
			if(InCombat == false){
				ProjectilePrefab.GetComponent<GhostFistFabScript>().Pushes = true;
			}else{
				ProjectilePrefab.GetComponent<GhostFistFabScript>().Pushes = false;
			}
			ObjectPool.Spawn(ProjectilePrefab, new Vector3(transform.position.x, transform.position.y - 0.2f, transform.position.z));

		}
		yield return new WaitForSeconds(AttackTime);
		StartCoroutine (AttackAllTimer ());
	}
	/// <summary>
	/// After UppingTime it sends the enemy to the bottom, after another UppingTime back to the top,
	/// then restarts itself.
	/// </summary>
	IEnumerator UpDownTimer(){
		yield return new WaitForSeconds (UppingTime);
		CurrUpDowPos = UpperDownerPos.Bottom;
		yield return new WaitForSeconds (UppingTime);
		CurrUpDowPos = UpperDownerPos.Top;
		StartCoroutine (UpDownTimer ());
	}

	IEnumerator PartyGhostLoadRutine(){
		yield return new WaitForSeconds(1.5f);
		GetComponent<BlackScreenFader>().enabled = true;
		yield return new WaitForSeconds(1f);
		PlayerTempprefSaver.PrefSaver();
		PlayerPrefs.SetInt("TakenByGhost", 1);
		Application.LoadLevel(PartyGhostTargetScene);
	}
	//
	// Ghost Buster Seekers Section
	//
	private void GhostCheckForHandyInCombat(){
		// With candle time left the ghost is beatable; with none, or no object named Mr Handy, and
		// LampBounds false, it is not, and a PartyGhost turns Interacting; with the object
		// present, no candle time and LampBounds true, nothing changes.
		GameObject seeker = GameObject.Find("Mr Handy");
		if(seeker != null){
			if(seeker.GetComponent<MrHandyCharacterScript>().CandleLifeTime <= 0 && LampBounds == false){
				BeatableGhost = false;
				if(TypeOfEnemy == TypesOfEnemies.PartyGhost){
					TypeOfEnemy = TypesOfEnemies.Interacting;
				}
			} else if(seeker.GetComponent<MrHandyCharacterScript>().CandleLifeTime > 0){
				BeatableGhost = true;
			}
		}else if(seeker == null && LampBounds == false){
			BeatableGhost = false;
			if(TypeOfEnemy == TypesOfEnemies.PartyGhost){
				TypeOfEnemy = TypesOfEnemies.Interacting;
			}
		}else if(seeker == null && LampBounds == true){
			BeatableGhost = true;
		}
	}
	//
	// Clue Section For Center Enemy
	private void BalloonOn(){
		// Each balloon appears on the side opposite the player.
		if(PlayerLeft == true ){
			RightBalloon.SetActive(true);
		}
		if(PlayerRight == true ){
			LeftBalloon.SetActive(true);
		}
	}
	private void BalloonOff(){
		LeftBalloon.SetActive(false);
		RightBalloon.SetActive(false);
	}
	//
	// Blowie's Methods
	//
	private void BlowieCanTalkMethod(){
		if(BeatableGhost == true && BlowieNpcObject.activeInHierarchy == true){
			BlowieNpcObject.SetActive(false);
		}else if(BeatableGhost == false && BlowieNpcObject.activeInHierarchy == false){
			BlowieNpcObject.SetActive(true);
		}
	}
    //
    // Clue Section
    //
    public enum CombatStates {Friendly, Responding, Prepping, Hinting, Attacking, Stunned, Tired, OtherAttacking, Hurting, MovingIn, MovingOut, SecondMoveIn, SecondMoveOut, SecondaryIdle, SecondResponding, ManualCOntrol };
    private void EnemyPreppingAnimsM(){
        // While HP differs from CompareHP the clip at index 15 or 14 plays for the player's side;
        // otherwise the completion callback, replacing any earlier handler, plays index 1 or 0.
        if (CompareHP != HP){
            if(PlayerLeft == true && EnemyAnimator.IsPlaying(Anims[15].Text) == false){
                EnemyAnimator.Play(Anims[15].Text);
            }
            if(PlayerRight == true && EnemyAnimator.IsPlaying(Anims[14].Text) == false){
                EnemyAnimator.Play(Anims[14].Text);
            }
        }else{
			EnemyAnimator.AnimationCompleted = DamageAnimDelgator;
        }
    }
    private void DamageAnimDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
        if(PlayerLeft == true ){
            EnemyAnimator.Play(Anims[1].Text);
        }else if(PlayerRight == true){
            EnemyAnimator.Play(Anims[0].Text);
        }
    }
    private void EnemyTiredAnimsM(){
        if (CompareHP != HP){
            if(PlayerLeft == true && EnemyAnimator.IsPlaying(Anims[15].Text) == false){
                EnemyAnimator.Play(Anims[15].Text);
            }
            if(PlayerRight == true && EnemyAnimator.IsPlaying(Anims[14].Text) == false){
                EnemyAnimator.Play(Anims[14].Text);
            }
        }else{
            // A clip still at index 15 or 14 finishes first and the callback then plays 13 or 12;
            // if neither is playing, 13 or 12 starts at once.
            if(EnemyAnimator.IsPlaying(Anims[15].Text) || EnemyAnimator.IsPlaying(Anims[14].Text)){
                EnemyAnimator.AnimationCompleted = TiredAnimDelgator;
            }else{
                if(PlayerLeft == true){
                    EnemyAnimator.Play(Anims[13].Text);
                }
                if(PlayerRight == true){
                    EnemyAnimator.Play(Anims[12].Text);
                }
            }
        }
    }
    private void TiredAnimDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
        if(PlayerLeft == true ){
            EnemyAnimator.Play(Anims[13].Text);
        }else if(PlayerRight == true){
            EnemyAnimator.Play(Anims[12].Text);
        }
    }
    public enum HideStates {Hidden, Rising, Outside, Hiding, RisingDecoy, DecoySet, DecoyUse, DecoyHide};
    public enum ShieldSpawnModes {AtStart, OnAgro, WhenCritical};
    public enum TacklingPos {AtInitial, AtSecondary};
    public enum TacklingStates {StandingBy, Tackling, Waiting, Returning};
    public enum TypeOfEnemyInteraction {PartyGhostInteracting};
}
