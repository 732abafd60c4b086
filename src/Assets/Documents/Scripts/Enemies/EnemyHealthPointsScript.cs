/*
 * Per-frame behaviour steps for several enemy kinds share this component's fields: each step plays
 * an EnemyAnimator clip picked by which side the player is on, then sets CurrCombatState to choose
 * the next step. Timing lives in the shared Values array. Most steps store a start in Values[1]
 * and a deadline in Values[0] equal to that start plus a random span, and later steps compare
 * Time.time against Values[0]. Many steps only register a tk2d AnimationCompleted callback, so the
 * real transition happens in the matching Delgator method once the current clip ends; the property
 * holds one handler, so each registration replaces the last. Stunned steps wait on the same
 * Values[0] deadline, then rebuild combat prep or restore PreCombatState, and OtherKillM hands a
 * defeated enemy to its death component by enemy type.
 */
using UnityEngine;
//enemy script, used in differents types of enemies that cover several actions
public partial class EnemyHealthPointsScript : MonoBehaviour {

/// <summary>
/// Two-phase move on Attacks[3]: while Charging is false it plays the windup and enters
/// SecondMoveIn, and once Charging is true it plays the attack clip and enters SecondMoveOut.
/// Charging is not set here, so the switch between phases depends on whatever sets it between
/// calls.
/// </summary>
private void ElDuroMakeTheTrumpM()
{
if(Charging == true)
{
if(PlayerLeft == true)
{
EnemyAnimator.Play(Attacks[3].AttackAnimLeft);
}
  else
  {
EnemyAnimator.Play(Attacks[3].AttackAnimRight);
  }
CurrCombatState = CombatStates.SecondMoveOut;
}
else
{
// CanChase is cleared only on the windup branch; the attack branch leaves it as it is.
CanChase = false;
if(PlayerLeft == true)
{
EnemyAnimator.Play(Attacks[3].PreAttackAnimLeft);
}
else
{
EnemyAnimator.Play(Attacks[3].PreAttackAnimRight);
}
CurrCombatState = CombatStates.SecondMoveIn;
}
}
private void ElDuroMakeDuritosSpawningM()
{
Values[21].ParamValue = -0.002f;
// Both times are offsets from Values[2], not from Time.time: with Values[2] at 10 and
// Values[10..11] at 1..2, Values[1] lands between 11 and 12.
Values[1].ParamValue = Values[2].ParamValue + Random.Range(Values[10].ParamValue, Values[11].ParamValue);
Values[0].ParamValue = Values[2].ParamValue + Random.Range(Values[8].ParamValue, Values[9].ParamValue);
if(PlayerLeft == true)
{
EnemyAnimator.Play(Attacks[2].AttackAnimLeft);
}
else
{
EnemyAnimator.Play(Attacks[2].AttackAnimRight);
}
CurrCombatState = CombatStates.OtherAttacking;
}
/// <summary>
/// Roll prep copies Values[2] into Values[1], sets the Values[0] deadline a random Values[6..7]
/// span later, plays the Attacks[1] windup and enters Hinting; shockwave prep below does the same
/// with Values[4..5] and Attacks[0].
/// </summary>
private void ElDuroMakeRollPrepM()
{
Values[1].ParamValue = Values[2].ParamValue;
Values[0].ParamValue= Values[1].ParamValue + Random.Range(Values[6].ParamValue, Values[7].ParamValue);
if(PlayerLeft == true)
{
EnemyAnimator.Play(Attacks[1].PreAttackAnimLeft);
}
else
{
EnemyAnimator.Play(Attacks[1].PreAttackAnimRight);
}
CurrCombatState = CombatStates.Hinting;
}
private void ElDuroMakeShockwavePrepM()
{
Values[1].ParamValue = Values[2].ParamValue;
Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[4].ParamValue, Values[5].ParamValue);
if(PlayerLeft == true)
{
EnemyAnimator.Play(Attacks[0].PreAttackAnimLeft);
}
else
{
EnemyAnimator.Play(Attacks[0].PreAttackAnimRight);
}
CurrCombatState = CombatStates.Hinting;
}
private void ElDuroHoldTheX()//since we're using object animaitons that move around like crazy, this is really handy to make sure it keeps the intended position on the x axis
{
// Only x is overwritten; y and z keep whatever the animation set this frame.
transform.position = new Vector3(Values[24].ParamValue ,transform.position.y, transform.position.z);   
}
/// <summary>
/// AttackLimiter is reset first. Any player attack switches to combat prep with a fresh deadline
/// but without rerolling AttackingAll; otherwise the friendly clip is replayed on each call.
/// </summary>
private void ElDuroFriendlyM()
{
AttackLimiter = 0;
Explore_Movement Minator = Player.GetComponent<Explore_Movement>();
if(Minator.IsAttacking == true)
{
MakeCombatElDuroPrepM(true, false);
}
else
{
BeatableGhost = false;
if(PlayerLeft == true)
{
EnemyAnimator.Play(Anims[1].Text);
}
else
{
EnemyAnimator.Play(Anims[0].Text);
}
}   
}
/// <summary>
/// Two-clip idle loop per side. With AttackingAll, left uses Anims[2] then Anims[6] and right uses
/// Anims[3] then Anims[7]; without it, left uses Anims[4] then Anims[1] and right uses Anims[5]
/// then Anims[0]. If neither clip plays, the first starts. If the first is playing, a callback is
/// registered to start the second when it ends. While the second plays, nothing changes.
/// </summary>
private void ElDuroTopIdleAnimsM()
{
if(AttackingAll == true)
{
if(PlayerLeft == true)
{
if(EnemyAnimator.IsPlaying(Anims[2].Text) == false && EnemyAnimator.IsPlaying(Anims[6].Text) == false)
{
EnemyAnimator.Play(Anims[2].Text);
}
  else
  {
  if(EnemyAnimator.IsPlaying(Anims[6].Text) == false)
  {
  EnemyAnimator.AnimationCompleted = ElDuroEyeOpenDelgator;
  }
  else
  {

  }
  }
}
else
{
if(EnemyAnimator.IsPlaying(Anims[3].Text) == false && EnemyAnimator.IsPlaying(Anims[7].Text) == false)
{
EnemyAnimator.Play(Anims[3].Text);
}
  else
  {
  if(EnemyAnimator.IsPlaying(Anims[7].Text) == false)
  {
  EnemyAnimator.AnimationCompleted = ElDuroEyeOpenDelgator;
  }
  else
  {
  
  }
  }
}
}
else
{
if(PlayerLeft == true)
{
if(EnemyAnimator.IsPlaying(Anims[4].Text) == false && EnemyAnimator.IsPlaying(Anims[1].Text) == false)
{
EnemyAnimator.Play(Anims[4].Text);
}
  else
  {
  if(EnemyAnimator.IsPlaying(Anims[1].Text) == false)
  {
  EnemyAnimator.AnimationCompleted = ElDuroEyeCloseDelgator;
  }
  else
  {
  
  }
  }
}
else
{
if(EnemyAnimator.IsPlaying(Anims[5].Text) == false && EnemyAnimator.IsPlaying(Anims[0].Text) == false)
{
EnemyAnimator.Play(Anims[5].Text);
}
  else
  {
  if(EnemyAnimator.IsPlaying(Anims[0].Text) == false)
  {
  EnemyAnimator.AnimationCompleted = ElDuroEyeCloseDelgator;
  }
  else
  {
  
  }
  }
}
}

}
/// <summary>
/// Both callbacks ignore their arguments and read PlayerLeft when the clip ends, not when the
/// callback was registered.
/// </summary>
private void ElDuroEyeCloseDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
{
if(PlayerLeft == true)
{
EnemyAnimator.Play(Anims[1].Text);
}
else
{
EnemyAnimator.Play(Anims[0].Text);
}
}
private void ElDuroEyeOpenDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
{
if(PlayerLeft == true)
{
EnemyAnimator.Play(Anims[6].Text);
}
else
{
EnemyAnimator.Play(Anims[7].Text);
}
}
/// <summary>
/// Resetter starts a new countdown. MakeVulnerable rerolls AttackingAll; with it false, the idle
/// loop keeps its current variant.
/// </summary>
private void MakeCombatElDuroPrepM(bool Resetter, bool MakeVulnerable)
{
collider.isTrigger = false;
if(MakeVulnerable == true)
{
// The integer Random.Range excludes its upper bound, so the roll is 0..99999 and Values[3] acts as
// a percentage: Values[3] at 25 gives a threshold of 25000, so AttackingAll is set on about a
// quarter of rolls, and 100 or more always sets it.
if(Random.Range(0,100000) <= Values[3].ParamValue*1000)
{
AttackingAll = true;
}
else
{
AttackingAll = false;
}
}


// Without Resetter, the old Values[0] deadline stays, so prep resumes the countdown already
// running.
if(Resetter == true)
{
Values[1].ParamValue = Time.time;
Values[0].ParamValue = Values[1].ParamValue + Random.Range(AttackTimes[0],AttackTimes[1]);
}
transform.rotation = Quaternion.Euler(Vector3.zero);
CurrCombatState = CombatStates.Prepping;


}
private void OtherKillM()
{
// PvtSalty and Aminowanas also fall into the generic branch below, after their coroutines are
// stopped and Charging is cleared.
if(EnemyHealthPointsScript.TypesOfEnemies.PvtSalty == TypeOfEnemy || TypesOfEnemies.Aminowanas == TypeOfEnemy)
{
StopAllCoroutines();
Charging = false;
}
// Generic branch for every type outside these six: gravity and the collider are turned off, the
// tag is cleared, and DeadEnemyScript is marked Defeated and enabled before this component
// disables itself.
if(EnemyHealthPointsScript.TypesOfEnemies.Larvies != TypeOfEnemy && EnemyHealthPointsScript.TypesOfEnemies.PartyGhost != TypeOfEnemy && EnemyHealthPointsScript.TypesOfEnemies.ItzySpider != TypeOfEnemy && EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie != TypeOfEnemy && EnemyHealthPointsScript.TypesOfEnemies.Zompos != TypeOfEnemy && EnemyHealthPointsScript.TypesOfEnemies.Monitor != TypeOfEnemy)
{
  rigidbody.useGravity = false;
  collider.enabled = false;

    gameObject.tag = "Untagged";
  GetComponent<DeadEnemyScript>().Defeated = true;
  GetComponent<DeadEnemyScript>().enabled = true;
  enabled = false; 
}
  else
  {
  // Larvies hand off to KamikaseDeathScript instead and also turn off the CapsuleCollider and
  // BoxCollider.
  if(EnemyHealthPointsScript.TypesOfEnemies.Larvies == TypeOfEnemy)
  {
  StopAllCoroutines();
  rigidbody.useGravity = false;
  collider.enabled = false;
  GetComponent<CapsuleCollider>().enabled = false;
  GetComponent<BoxCollider>().enabled = false;
  GetComponent<KamikaseDeathScript>().Defeated = true;
  GetComponent<KamikaseDeathScript>().enabled = true;
  enabled = false;
  }
  else
  {
  // PartyGhost keeps gravity but freezes rotation and X/Z movement, so the body can only move
  // vertically while its death clip runs.
  if(EnemyHealthPointsScript.TypesOfEnemies.PartyGhost == TypeOfEnemy)
  {
  StopAllCoroutines();
CurrCombatState = CombatStates.ManualCOntrol;
 gameObject.layer =  26;
 BeatableGhost = true;
rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
  rigidbody.useGravity = true;
  collider.enabled = false;
    gameObject.tag = "Untagged";
    GetComponent<DeadEnemyScript>().SpecialAnim = true;
  // If neither PlayerLeft nor PlayerRight is set, AnimName keeps whatever value it already had.
  if(PlayerLeft == true)
 {
 GetComponent<DeadEnemyScript>().AnimName = "Party Ghost L Death";
 }
 else
 {
   if(PlayerRight == true)
 {
 GetComponent<DeadEnemyScript>().AnimName = "Party Ghost R Death";
 }
 }

  GetComponent<DeadEnemyScript>().Defeated = true;
  // Every Light under this object, including one on the object itself, is switched off.
  Light[] Lights = GetComponentsInChildren<Light>();
  int Whileator = 0;
  while(Whileator < Lights.Length)
  {
  Lights[Whileator].enabled = false;
  Whileator = Whileator + 1;
  }
  GetComponent<DeadEnemyScript>().enabled = true;
  enabled = false;
  }
  else
  {
  // ItzySpider is frozen in place with its rotation zeroed, and it takes its layer from
  // DeadEnemyScript.Layers.
  if(EnemyHealthPointsScript.TypesOfEnemies.ItzySpider == TypeOfEnemy)
  {
  StopAllCoroutines();
  transform.rotation = Quaternion.Euler(Vector3.zero);
  MovementVector = Vector3.zero;
   rigidbody.constraints = RigidbodyConstraints.FreezeAll;
   gameObject.layer = GetComponent<DeadEnemyScript>().Layers;
  collider.enabled = false;
    gameObject.tag = "Untagged";
  GetComponent<DeadEnemyScript>().Defeated = true;
    GetComponent<DeadEnemyScript>().enabled = true;
    MovementVector = Vector3.zero;
  enabled = false; 
  }
  else
  {
  // The audio source is stopped and cleared before ChaseSound is played as a one-shot, so any
  // looping clip doesn't continue under it.
  if(EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie == TypeOfEnemy)
  {
  StopAllCoroutines();
gameObject.layer = GetComponent<DeadEnemyScript>().Layers.value;
  BeatableGhost = true;
  collider.enabled = false;
    gameObject.tag = "Untagged";
    GetComponent<DeadEnemyScript>().SpecialAnim = true;
  if(PlayerLeft == true)
 {
 GetComponent<DeadEnemyScript>().AnimName = "Blowie L Vanish";
 }
 else
 {
   if(PlayerRight == true)
 {
 GetComponent<DeadEnemyScript>().AnimName = "Blowie R Vanish";
 }
 }
 audio.Stop();
  audio.loop = false;
  audio.clip = null;
  Trackington.PlayOneShotOnSpecific(audio, ChaseSound);
  GetComponent<DeadEnemyScript>().Defeated = true;
  Light[] Lights = GetComponentsInChildren<Light>();
  int Whileator = 0;
  while(Whileator < Lights.Length)
  {
  Lights[Whileator].enabled = false;
  Whileator = Whileator + 1;
  }
  GetComponent<DeadEnemyScript>().enabled = true;
  enabled = false; 
  }
  else
  {
  // Zompos leave Remains set; AnimName is assigned only for an object named exactly "Zompo", so
  // other Zompos keep their existing AnimName.
  if(EnemyHealthPointsScript.TypesOfEnemies.Zompos == TypeOfEnemy)
  {
   StopAllCoroutines();
   collider.enabled = false;
    gameObject.tag = "Untagged";
    GetComponent<DeadEnemyScript>().Defeated = true;
    GetComponent<DeadEnemyScript>().Remains = true;
    GetComponent<DeadEnemyScript>().SpecialAnim = true;
  if(gameObject.name == "Zompo")
 {
 GetComponent<DeadEnemyScript>().AnimName = "Zompo Defeat";
 }
      GetComponent<DeadEnemyScript>().enabled = true;
      Trackington.PlayOneShotOnSpecific(audio, ChaseSound);
  enabled = false; 
  }
  else
  {
  if(EnemyHealthPointsScript.TypesOfEnemies.Monitor == TypeOfEnemy)
  {
  StopAllCoroutines();
  Trackington.PlayOneShotOnSpecific(audio, ChaseSound);
  collider.enabled = false;
    gameObject.tag = "Untagged";
  GetComponent<DeadEnemyScript>().Defeated = true;
    GetComponent<DeadEnemyScript>().Remains = true;
  GetComponent<DeadEnemyScript>().SpecialAnim = true;
  enabled = false;
  }
  }
  }
  }
  }
  }
  }
}



private void VolcHurtingM()
{
// The hurt clip starts before HurtingRecoveryM runs.
Trackington.MakeAnimPlay(EnemyAnimator, Anims[8].Text);
HurtingRecoveryM();
}
/// <summary>
/// The register-only methods below can run every frame; reassigning the same handler is harmless
/// because the property holds a single delegate.
/// </summary>
private void VolcFlipBtoA()
{

EnemyAnimator.AnimationCompleted = VolcFlipBtoADelgator;

}
private void VolcFlipBtoADelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
{
// When the flip clip ends, the enemy goes back to ground prep with a fresh deadline.
MakeCombatVolcanoidPrepM(true);
}
private void VolcLandingM()
{
EnemyAnimator.AnimationCompleted = VolcLandingDelgator;
}
private void VolcLandingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
{
// AttackLimiter at 1 makes VolcFlippedIdleM take the SecondMoveIn branch once the tired deadline
// passes.
AttackLimiter = 1;
MakeVolcanoidCombatPrepM2(true);
}
/// <summary>
/// Values[0] ends the top phase and Values[1] schedules the next lava wave: at Time 20 with
/// Values[6..7] at 0.5..1, the next wave falls between 20.5 and 21. Once Values[0] has passed,
/// Anims[10] plays and the state becomes MovingIn.
/// </summary>
private void VolcTopAttackingM()
{
float     TimeToChange = Time.time;    
if(TimeToChange > Values[0].ParamValue)
{
Trackington.MakeAnimPlay(EnemyAnimator, Anims[10].Text);
CurrCombatState = CombatStates.MovingIn;
}
else
{
if(TimeToChange > Values[1].ParamValue)
{
LavaWavingM();
Values[1].ParamValue = TimeToChange + Random.Range(Values[6].ParamValue, Values[7].ParamValue);
}
}

}
private void LavaWavingM()
{
Vector3 Shooter = transform.position;
// The Values[12]/[13] offset is not mirrored by side, unlike the offsets in LavaShootingM.
Shooter = Shooter + new Vector3(Values[12].ParamValue, Values[13].ParamValue, 0);
Shooter = Shooter + transform.forward * 0.001f;
ObjectPool.Spawn(SecondaryProjectileFab, Shooter, Quaternion.Euler(Vector3.zero));
// When the current clip ends, the callback plays Anims[11].
EnemyAnimator.AnimationCompleted = VolcLavaHurtDelgator;
}
private void VolcLavaHurtDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
{
Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text);
}
private void VolcTakeOffM()
{
EnemyAnimator.AnimationCompleted = VolcTakingOffDelgator;
}
private void VolcTakingOffDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
{
Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text);
// The callback sets the length of the top phase checked by VolcTopAttackingM.
Values[0].ParamValue = Time.time + Random.Range(Values[4].ParamValue, Values[5].ParamValue);
CurrCombatState = CombatStates.OtherAttacking;
}
private void VolcFlippedIdleM()
{
if(Time.time > Values[0].ParamValue)
{
// AttackLimiter 0, set by the A-to-B flip, leads to Anims[9] and MovingOut; 1, set by landing,
// leads to Anims[15] and SecondMoveIn.
if(AttackLimiter == 0)
{
Trackington.MakeAnimPlay(EnemyAnimator, Anims[9].Text);
   CurrCombatState = CombatStates.MovingOut;
}
else
{
Trackington.MakeAnimPlay(EnemyAnimator, Anims[15].Text);
CurrCombatState = CombatStates.SecondMoveIn;
}
}
}
private void VolcFlipAtoB()
{
EnemyAnimator.AnimationCompleted = VolcFlipAtoBDelgator;

}
private void VolcFlipAtoBDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
{
AttackLimiter = 0;
MakeVolcanoidCombatPrepM2(true);
}

private void MakeVolcanoidCombatPrepM2(bool Resetter)
{
Trackington.MakeAnimPlay(EnemyAnimator, Anims[4].Text); 
if(Resetter == true)
{
Values[1].ParamValue = Time.time;
// The deadline comes from TiredTimes, not AttackTimes, and VolcFlippedIdleM waits on it.
Values[0].ParamValue= Values[1].ParamValue + Random.Range(TiredTimes[0],TiredTimes[1]);
}
CurrCombatState = CombatStates.SecondaryIdle;
}

private void VolcanoidTurningToCenterM()
{
EnemyAnimator.AnimationCompleted = MovingToCenterVolcDelgator;
}

private void MovingToCenterVolcDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
{
// Both counters are reset so the next volley starts at the first entry with its shot latch open.
AttackLimiter = 0;
AttackNumber = 0;
MakeCombatVolcanoidPrepM(true);
}

/// <summary>
/// AttackLimiter latches one shot per clip: with AnimDamageFrame at 4, frames 4, 5 and 6 all pass
/// the check, but only frame 4 spawns. The callback reopens the latch when it advances to the next
/// entry.
/// </summary>
private void VolcanoidAttackingM()
{
if(EnemyAnimator.CurrentFrame >= AttacksArray[AttackNumber].AnimDamageFrame)
{
if(AttackLimiter == 0)
{
LavaShootingM();
AttackLimiter = 1;

}
}
 EnemyAnimator.AnimationCompleted = VolcanoidShootingDelgator;   

}
private void LavaShootingM()
{
Vector3 Shooter = transform.position;
// Attacks[0] uses the Values[8]/[9] offset and any other entry uses Values[10]/[11]; x is negated
// when the player is left, so Values[8] at 1.5 gives -1.5.
if(AttacksArray[AttackNumber] == Attacks[0])
{
Shooter = Shooter + new Vector3((Values[8].ParamValue)*((PlayerLeft == true) ? -1 :1), Values[9].ParamValue, 0);
}
else
{
Shooter = Shooter + new Vector3((Values[10].ParamValue)*((PlayerLeft == true) ? -1 :1), Values[11].ParamValue, 0);
}
Shooter = Shooter + transform.forward * 0.001f;
ObjectPool.Spawn(ProjectilePrefab, Shooter, Quaternion.Euler(Vector3.zero));

}
private void VolcanoidShootingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
{
// The last entry leads to the tired clip and the Tired state. The two side checks are separate
// ifs, so with neither flag set no clip plays, and with both set the right clip, played last,
// wins.
if(AttackNumber >= AttacksArray.Count-1)
{

if(PlayerLeft == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, Anims[13].Text);
}
if(PlayerRight == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, Anims[14].Text);
}

CurrCombatState = CombatStates.Tired;

}
else
{
AttackLimiter = 0;
AttackNumber = AttackNumber + 1;
if(PlayerLeft == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].AttackAnimLeft);
}
if(PlayerRight == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].AttackAnimRight);
}
}




}
private void MovingToSideVolcanoidM()
{
 EnemyAnimator.AnimationCompleted = MovingToSideVolcDelgator;   

}

private void MovingToSideVolcDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
{
// The callback starts the volley at entry 0 and enters Attacking.
AttackLimiter = 0;
AttackNumber = 0;
if(PlayerLeft == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].AttackAnimLeft);
}
if(PlayerRight == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].AttackAnimRight);
}
CurrCombatState = CombatStates.Attacking;
}
private void HintingVolcanoidM()
{
 EnemyAnimator.AnimationCompleted = HintingVolcDelgator;   

}

/// <summary>
/// Pre-attack clips are walked through AttacksArray one entry per clip end, and after the last one
/// the state becomes Responding. AttackNumber must be 0 on entering Hinting, which
/// MakeVolcanoidGroundShootM ensures.
/// </summary>
private void HintingVolcDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
{
if(AttackNumber >= AttacksArray.Count-1)
{

if(PlayerLeft == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, Anims[5].Text);
}
if(PlayerRight == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, Anims[6].Text);
}

CurrCombatState = CombatStates.Responding;

}
else
{
AttackNumber = AttackNumber + 1;
if(PlayerLeft == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].PreAttackAnimLeft);
}
if(PlayerRight == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].PreAttackAnimRight);
}
}


}

private void PreppingVolcanoidM()
{
 // While the decoy is active, KillItM is called once, guarded by AttackLimiter, and the deadline
 // is ignored. The latch depends on AttackLimiter being 0 when prep begins.
 if(DecoyExplosion.activeInHierarchy == true)
 {
 if(AttackLimiter == 0)
 {
 DecoyExplosion.GetComponent<VolcanoidSalsaBurstManagerScr>().KillItM();
 AttackLimiter = 1;
 }
 }
 else
 {
 if(Time.time > Values[0].ParamValue)
{
MakeVolcanoidAttackM();
}
 }
}

private void MakeVolcanoidAttackM()
{
// Results 0–2 pick the ground shot and 3–5 the flip; any other result matches no case and leaves
// the state at Prepping.
int Whileator = Trackington.RandomizerMethod(6, 0, 60000, 0);
switch(Whileator)
{
case 0:

MakeVolcanoidGroundShootM();
break;
case 1:
MakeVolcanoidGroundShootM();

break;
case 2:
MakeVolcanoidGroundShootM();
break;
case 3:

MakeVolcanoidFlipM();

break;
case 4:
MakeVolcanoidFlipM();

break;
case 5:

MakeVolcanoidFlipM();
break;


}
}


private void MakeVolcanoidFlipM()
{
AttackNumber = 0;
Trackington.MakeAnimPlay(EnemyAnimator, Anims[7].Text);
 CurrCombatState = CombatStates.SecondMoveOut;

}
private void MakeVolcanoidGroundShootM()
{
// AttackNumber first holds the volley length: with Values[2..3] at 2..4, rounding yields 2, 3 or
// 4, and the end values are less likely because only half an interval rounds to each.
AttackNumber = Mathf.RoundToInt(Random.Range(Values[2].ParamValue, Values[3].ParamValue));
AttacksArray.Clear();
int Picker = 0;
int Whileator = 0;
while(Whileator < AttackNumber)
{
Picker = Trackington.RandomizerMethod(4, 0, 40000, 0);
// Cases 0 and 2 add Attacks[0], and cases 1 and 3 add Attacks[1].
switch(Picker)
{
case 0:

AttacksArray.Add(Attacks[0]);

break;
case 1:
AttacksArray.Add(Attacks[1]);

break;
case 2:
AttacksArray.Add(Attacks[0]);


break;
case 3:

AttacksArray.Add(Attacks[1]);

break;



}
Whileator = Whileator + 1;
}
// AttackNumber is reused from here on as the index of the current entry.
AttackNumber = 0;
if(PlayerLeft == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].PreAttackAnimLeft);
}
if(PlayerRight == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].PreAttackAnimRight);
}
CurrCombatState = CombatStates.Hinting;
}

private void FriendlyVolcanoidM()
{
AttackLimiter = 0;
Explore_Movement Minator = Player.GetComponent<Explore_Movement>();
// A player attack starts combat prep; otherwise the ground idle clip is reapplied.
if(Minator.IsAttacking == true)
{
MakeCombatVolcanoidPrepM(true);
}
else
{
VolcanoidGroundAIdleAnimsM();
}
}
private void MakeCombatVolcanoidPrepM(bool Resetter)
{
// The collider stops being a trigger so combat collisions apply again.
collider.isTrigger = false;

VolcanoidGroundAIdleAnimsM();
if(Resetter == true)
{
Values[1].ParamValue = Time.time;
Values[0].ParamValue = Values[1].ParamValue + Random.Range(AttackTimes[0],AttackTimes[1]);
}
transform.rotation = Quaternion.Euler(Vector3.zero);
CurrCombatState = CombatStates.Prepping;

}
private void VolcanoidGroundAIdleAnimsM()
{

// The side checks are separate ifs, so if both flags are set the right clip, played last, is the
// one that stays.
if(PlayerLeft == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, Anims[2].Text);
}
if(PlayerRight == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, Anims[3].Text);
}
}

private void LarvieStunnedM()
{

// When the deadline passes, the state returns to Prepping without a new deadline, so the old
// Values[0], already past, still applies. Until then the stun clip is replayed on each call:
// Anims[12] on the right and Anims[13] on the left.
if(Time.time > Values[0].ParamValue)
{
CurrCombatState = CombatStates.Prepping;
}
else
{
if(PlayerRight == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, Anims[12].Text);
}
if(PlayerLeft == true)
{
Trackington.MakeAnimPlay(EnemyAnimator, Anims[13].Text);
}
}
}
private void ZompoStunnedM()
{
  if(Time.time > Values[0].ParamValue)
 {
 MakeCombatZompoPrepM(true);
 }
 else
 {
Trackington.MakeAnimPlay(EnemyAnimator, Anims[12].Text);
 }
}
 private void ItzyStunnedM()
 {
 // The stun clip is played on every call, including the call that leaves the stun.
 EnemyAnimator.Play(Anims[2].Text);
 if(Time.time > Values[0].ParamValue)
 {
 MakeCombatItzyPrepM(true);
 }
 }
 private void PartyGhostStunnedM()
 {
 // After the stun, Friendly restarts prep with a fresh deadline, Hinting reruns the arrival step,
 // and any other state is resumed as it was.
 if(Time.time > Values[0].ParamValue)
 {
 if(PreCombatState == CombatStates.Friendly)
 {
 MakePartyGhostPrepM(true);
 }
 else
 {
 if(PreCombatState == CombatStates.Hinting)
 {
 PartyGhostArrivedAtAttackPosM();
 }
 else
 {
 CurrCombatState = PreCombatState;
 }
 }
 }
 else
 {
   if(PlayerRight == true)
 {
 Trackington.MakeAnimPlay(EnemyAnimator, Anims[14].Text);
 }
 else
 {
 Trackington.MakeAnimPlay(EnemyAnimator, Anims[15].Text);
 }
 }
 }
 private void BlowieStunnedM()
 {
 if(Time.time > Values[0].ParamValue)
 {
 if(PreCombatState == CombatStates.Friendly)
 {
 MakeCombatBlowiePrepM(true);
 }
 else
 {
 CurrCombatState = PreCombatState;
 }
 }
 else
 {
   if(PlayerRight == true)
 {
 Trackington.MakeAnimPlay(EnemyAnimator, Anims[20].Text);
 }
 else
 {
 Trackington.MakeAnimPlay(EnemyAnimator, Anims[21].Text);
 }
 }
 }

private void VolcanoidStunnedM()
{
 if(Time.time > Values[0].ParamValue)
 {
 // The states Friendly, Prepping, Hinting and Attacking restart ground prep and use Anims[16]/[17]
 // while stunned; any other state is resumed with Anims[18]/[19] while stunned.
 if(PreCombatState == CombatStates.Friendly || PreCombatState == CombatStates.Prepping || PreCombatState == CombatStates.Hinting || PreCombatState == CombatStates.Attacking)
 {
 MakeCombatVolcanoidPrepM(true);
 }
  else
 {
 CurrCombatState = PreCombatState;
 }
 }
 else
 {

if(PreCombatState == CombatStates.Friendly || PreCombatState == CombatStates.Prepping || PreCombatState == CombatStates.Hinting || PreCombatState == CombatStates.Attacking)
 {
   if(PlayerRight == true)
 {
 Trackington.MakeAnimPlay(EnemyAnimator, Anims[17].Text);
 }
 else
 {
 Trackington.MakeAnimPlay(EnemyAnimator, Anims[16].Text);
 }
 }

 else
 {


   if(PlayerRight == true)
 {
 Trackington.MakeAnimPlay(EnemyAnimator, Anims[19].Text);
 }
 else
 {
 Trackington.MakeAnimPlay(EnemyAnimator, Anims[18].Text);
 }

 }
 
 }
}
 private void ItormonStunnedM()
 {
    // No stun clip is played here; the enemy only waits for the deadline.
    if(Time.time > Values[0].ParamValue)
 {
 MakeItormonCombatPrepM();
 }
 }
  private void ElDuroStunnedM()
 {
    if(Time.time > Values[0].ParamValue)
 {
// Passing MakeVulnerable as true rerolls AttackingAll after each stun.
MakeCombatElDuroPrepM(true, true);
 }
 else
 {
  if(PlayerLeft == true)
 {
 Trackington.MakeAnimPlay(EnemyAnimator, Anims[18].Text);
 }
 else
 {
 Trackington.MakeAnimPlay(EnemyAnimator, Anims[19].Text);
 }
 }
 }
  private void VolcarillaStunnedM()
 {
    // This stun ends when Values[2] exceeds Values[0], not when Time.time does, and nothing here
    // changes Values[2].
    if(Values[2].ParamValue > Values[0].ParamValue)
 {
MakeCombatVolcarillaPrepM(true);
 }
 else
 {
  if(PlayerLeft == true)
 {
 Trackington.MakeAnimPlay(EnemyAnimator, Anims[20].Text);
 }
 else
 {
 Trackington.MakeAnimPlay(EnemyAnimator, Anims[21].Text);
 }
 }
 }
}
