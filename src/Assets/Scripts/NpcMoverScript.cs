/*
 * Walks an NPC back and forth along x between MinX and MaxX using its Rigidbody. Awake picks a
 * random start x and a random first direction. StraightShooter walks to a bound, waits WaitTime
 * and turns. Stopper also runs a coroutine chain, StoppingTimer then FlipsTime: after a random
 * stroll time it stops, flips in place a random number of times, then picks a new direction and
 * restarts. While the DialogScript on this object is enabled, the body is frozen and the idle
 * animation plays. StopAll and Resume let other scripts halt and restart the chain.
 */
using UnityEngine;
using System.Collections;

public class NpcMoverScript : MonoBehaviour {
	public enum MovingStates {Right, Left, Looking, Flipping}
	public string MovingAnim;
	public string IdleAnim;
	public float MinX, MaxX;
	public float Speed;
	tk2dSprite Spritter;
	tk2dSpriteAnimator Amminator;
	public float WaitTime;
	/// <summary>
	/// Two-element range in seconds passed to the float Random.Range.
	/// </summary>
	public float[] StrollingTimes;	//0 works as min, 1 works as max
	public float FlipTime;
	/// <summary>
	/// Passed to the int Random.Range, whose upper bound is exclusive: {2,5} gives 2, 3 or 4 flips.
	/// </summary>
	public int[] StrollFlips;	// same as above
	int FlipsCounter, MaxFlips;
	/// <summary>
	/// True when the unflipped art faces left; FlipX is set so the sprite faces the walking
	/// direction.
	/// </summary>
	public bool LooksLeft;
	Vector3 OriPos;
	public MovingStates State;
	/// <summary>
	/// Ground distance below the spawn point, used as the limit for the random start position.
	/// </summary>
	float CastDist;
	MovingStates PreState;
	/// <summary>
	/// Set by another script to restart the Stopper chain on the next undisturbed frame.
	/// </summary>
	public bool Resume;

	public enum TypesOfMovement {StraightShooter, Stopper}
	public TypesOfMovement TypeOfMover;

	void OnTriggerEnter (Collider Detektor) {
	}
	void OnTriggerExit (Collider Detektor) {
	}
	void Awake () {
		OriPos = transform.position;
		RaycastHit Hits;
		if (Physics.Raycast (new Vector3 (transform.position.x, GetComponent <CapsuleCollider> ().bounds.min.y, GetComponent <CapsuleCollider> ().center.z), -Vector3.up, out Hits)) {
			CastDist = Hits.distance;		
		}
		// The random x is kept only if ground lies below it no farther than at spawn; a miss or a
		// deeper drop restores OriPos. If the spawn cast missed, CastDist stays 0 and any hit
		// farther than 0 also restores.
		transform.position = new Vector3 (Random.Range (MinX,MaxX),transform.position.y,transform.position.z);
		if (Physics.Raycast (new Vector3 (transform.position.x, GetComponent <CapsuleCollider> ().bounds.min.y, GetComponent <CapsuleCollider> ().center.z), -Vector3.up, out Hits)) {
			if (Hits.distance > CastDist){
				transform.position = OriPos;
			}
		} else {
			transform.position = OriPos;
		}
		// Integer Random.Range gives 0 to 99, so Left is chosen for 51 of 100 values.
		int RandNum = Random.Range (0, 100);
		if (RandNum <= 50) {
			State = MovingStates.Left;
		} else {
			State = MovingStates.Right;
		}
	}
	// Use this for initialization
	void Start () {
		Spritter = GetComponent <tk2dSprite> ();
		Amminator = GetComponent <tk2dSpriteAnimator> ();
		FlipsCounter = 0;
		MaxFlips = 0;
		// Stopper movers start their first stroll timer right away.
		if (TypeOfMover == TypesOfMovement.Stopper) {
			StartCoroutine (StoppingTimer (Random.Range (StrollingTimes [0], StrollingTimes [1])));
		}
	}
	
	// Update is called once per frame
	void Update () {
		OverMethod ();
	}
	void OverMethod () {
		Stopper ();
		// While talking, only the idle animation runs; the walking code is skipped.
		if (GetComponent <DialogScript> ().enabled) {
			if (!Amminator.IsPlaying (IdleAnim)) {
				Amminator.Play (IdleAnim);
			}
		} else {
			switch (TypeOfMover) {
				case TypesOfMovement.StraightShooter:
						if (!Amminator.IsPlaying (MovingAnim)) {
							Amminator.Play (MovingAnim);
						}
						switch (State) {
							case MovingStates.Left:
									if (LooksLeft) {
										if (Spritter.FlipX) {
											Spritter.FlipX = false;
										}
									} else {										
										if (!Spritter.FlipX) {
											Spritter.FlipX = true;
										}
									}
									// Past MinX, the state becomes Looking so this branch is not
									// re-entered, and after WaitTime the NPC heads right.
									if (transform.position.x < MinX) {
										if (State == MovingStates.Left) {
											State = MovingStates.Looking;
											GetComponent <Rigidbody> ().velocity = Vector3.zero;
											StartCoroutine (DirectionTimer (MovingStates.Right));
										}
									} else {
										if (GetComponent <DialogScript> ().enabled) {
											GetComponent <Rigidbody> ().velocity = Vector3.zero;
										} else {
											// Vertical velocity is kept so gravity still acts; z
											// is held at 0.
											GetComponent <Rigidbody> ().velocity = new Vector3 (-Speed, GetComponent <Rigidbody>().velocity.y, 0f);
										}
									}
								break;
							case MovingStates.Right:
									if (LooksLeft) {
										if (!Spritter.FlipX) {
											Spritter.FlipX = true;
										}
									} else {
										if (Spritter.FlipX) {
											Spritter.FlipX = false;
										}
									}
									if (transform.position.x > MaxX) {
										if (State == MovingStates.Right) {
											State = MovingStates.Looking;
											GetComponent <Rigidbody> ().velocity = Vector3.zero;
											StartCoroutine (DirectionTimer (MovingStates.Left));
										}
									} else {
										if (GetComponent <DialogScript> ().enabled) {
											GetComponent <Rigidbody> ().velocity = Vector3.zero;
										} else {
											GetComponent <Rigidbody> ().velocity = new Vector3 (Speed, GetComponent <Rigidbody>().velocity.y, 0f);
										}
									}
								break;
						}
					break;
				case TypesOfMovement.Stopper:
						if (State == MovingStates.Looking || State == MovingStates.Flipping) {
							if (!Amminator.IsPlaying (IdleAnim)) {
								Amminator.Play (IdleAnim);
							}
						} else {
							if (!Amminator.IsPlaying (MovingAnim)) {
								Amminator.Play (MovingAnim);
							}
						}
						// Restarts the stroll timer once after another script stopped the
						// coroutines.
						if (Resume) {
							StartCoroutine (StoppingTimer (Random.Range (StrollingTimes[0],StrollingTimes[1])));
							Resume = false;
						}
						switch (State) {
							case MovingStates.Left:
									if (LooksLeft) {
										if (Spritter.FlipX) {
											Spritter.FlipX = false;
										}
									} else {										
										if (!Spritter.FlipX) {
											Spritter.FlipX = true;
										}
									}
									if (transform.position.x < MinX) {
										if (State == MovingStates.Left) {
											State = MovingStates.Looking;
											GetComponent <Rigidbody> ().velocity = Vector3.zero;
											// Cancels pending stroll and flip timers so only the
											// new turn timer and a fresh stroll timer run.
											StopAllCoroutines ();
											StartCoroutine (DirectionTimer (MovingStates.Right));
											StartCoroutine (StoppingTimer (Random.Range (StrollingTimes[0],StrollingTimes[1])));
										}
									} else {
										if (GetComponent <DialogScript> ().enabled) {
											GetComponent <Rigidbody> ().velocity = Vector3.zero;
										} else {
											GetComponent <Rigidbody> ().velocity = new Vector3 (-Speed, GetComponent <Rigidbody>().velocity.y, 0f);
										}
									}
								break;
							case MovingStates.Right:
									if (LooksLeft) {
										if (!Spritter.FlipX) {
											Spritter.FlipX = true;
										}
									} else {
										if (Spritter.FlipX) {
											Spritter.FlipX = false;
										}
									}
									if (transform.position.x > MaxX) {
										if (State == MovingStates.Right) {
											State = MovingStates.Looking;
											GetComponent <Rigidbody> ().velocity = Vector3.zero;
											StopAllCoroutines ();
											StartCoroutine (DirectionTimer (MovingStates.Left));
											StartCoroutine (StoppingTimer (Random.Range (StrollingTimes[0],StrollingTimes[1])));
										}
									} else {
										if (GetComponent <DialogScript> ().enabled) {
											GetComponent <Rigidbody> ().velocity = Vector3.zero;
										} else {
											GetComponent <Rigidbody> ().velocity = new Vector3 (Speed, GetComponent <Rigidbody>().velocity.y, 0f);
										}
									}
								break;
							// Flipping holds still; Looking keeps the zero velocity set when it
							// began.
							case MovingStates.Flipping:
									GetComponent <Rigidbody> ().velocity = Vector3.zero;
								break;
						}
					break;
			}
		}
	}
	IEnumerator DirectionTimer (MovingStates Dirge) {
		yield return new WaitForSeconds (WaitTime);
		State = Dirge;
	}
	/// <summary>
	/// FreezeAll while the dialog is open; otherwise only rotation and z are locked.
	/// </summary>
	void Stopper () {
		if (GetComponent <DialogScript> ().enabled) {
			GetComponent <Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
		} else {
			GetComponent <Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		}
	}
	/// <summary>
	/// After Timer seconds it switches to Flipping, stops, draws the flip count and starts the flip
	/// loop.
	/// </summary>
	IEnumerator StoppingTimer (float Timer) {
		PreState = State;
		yield return new WaitForSeconds (Timer);
		State = MovingStates.Flipping;
		GetComponent <Rigidbody> ().velocity = Vector3.zero;
		FlipsCounter = 0;
		MaxFlips = Random.Range (StrollFlips [0], StrollFlips [1]);
		StartCoroutine (FlipsTime ());
	}
	/// <summary>
	/// Toggles FlipX every FlipTime seconds. A MaxFlips of 0 still gives one toggle, since the
	/// counter is 1 after the first wait.
	/// </summary>
	IEnumerator FlipsTime () {
		yield return new WaitForSeconds (FlipTime);
		FlipsCounter ++;
		Spritter.FlipX = !Spritter.FlipX;
		if (FlipsCounter >= MaxFlips) {
			int Chooser = Random.Range (0,200);
			// Midpoint of the walk range, for example 5 for MinX 0 and MaxX 10. From the right
			// half, Left has a 140 in 200 chance (70%); elsewhere 60 in 200 (30%).
			if (transform.position.x > Mathf.Lerp (MinX, MaxX, 0.5f)) {
				if (Chooser < 140) {
					State = MovingStates.Left;
				} else {
					State = MovingStates.Right;
				}
			} else {
				if (Chooser < 60) {
					State = MovingStates.Left;
				} else {
					State = MovingStates.Right;
				}
			}
			StartCoroutine (StoppingTimer (Random.Range (StrollingTimes[0],StrollingTimes[1])));
		} else {
			StartCoroutine (FlipsTime ());
		}
	}
	/// <summary>
	/// Cancels every coroutine on this component, including a pending turn; State is left as it
	/// was.
	/// </summary>
	public void StopAll () {
		StopAllCoroutines ();
	}
}
