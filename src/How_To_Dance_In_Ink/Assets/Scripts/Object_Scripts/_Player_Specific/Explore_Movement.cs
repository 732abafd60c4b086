/*
 * Player movement handlers for swimming, jumping and air control (including a held-button chute
 * glide), vine climbing, idle and interaction poses, and recovery from the Tossed state. The
 * methods share MovementVector as the velocity being built, the right/left facing flags, Exp_State
 * and Over_State, and the Values tuning table. Press methods set a starting vertical speed, the
 * speed methods then step it toward target values on each call, and the animation methods pick
 * clips from Anims by facing. Some transitions finish only when the tk2d animator fires
 * AnimationCompleted, and looping sounds run on AuSource1 beside the clips.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Explore_Movement : MonoBehaviour {
	
	private void WaterJumpingPressMethod()
	{
		// Dust is spawned only when the swim jump starts from the ground.
		if(Exp_State == Exploring_States.Grounded)
		{
			SpawnDustersM(Dusters.Both, false);
		}
		// The upward speed is the ground jump speed Values[54] scaled by Values[61], so both
		// entries change the swim jump height.
		MovementVector.y = Values[54].ParamValue*Values[61].ParamValue;
		// Clearing WaterRestrict lets SwimSpeedM use its free-rise branch until the vertical speed
		// drops to its threshold.
		WaterRestrict = false;
		AuSource2.PlayOneShot(CharacterSounds[33].Clip);
		// If the clip is already playing, it restarts only when the current sprite is past its
		// first three frames. A press early in the stroke lets that stroke go on instead of
		// jerking back to frame 0.
		if(right == true)
		{
			if(Animatrix.IsPlaying(Anims[21].Text) == false)
			{
				Animatrix.Play(Anims[21].Text);
			}
			else if(Spritter.spriteId != (Animatrix.GetClipByName(Anims[21].Text).frames[0].spriteId))
			{
				if(Spritter.spriteId != (Animatrix.GetClipByName(Anims[21].Text).frames[1].spriteId))
				{
					if(Spritter.spriteId != (Animatrix.GetClipByName(Anims[21].Text).frames[2].spriteId))
					{
						
						Animatrix.Stop();
						Animatrix.Play(Anims[21].Text);
					}
				}
			}
		}
		if(left == true)
		{
			if(Animatrix.IsPlaying(Anims[20].Text) == false)
			{
				Animatrix.Play(Anims[20].Text);
			}
			else if(Spritter.spriteId != (Animatrix.GetClipByName(Anims[20].Text).frames[0].spriteId))
			{
				if(Spritter.spriteId != (Animatrix.GetClipByName(Anims[20].Text).frames[1].spriteId))
				{
					if(Spritter.spriteId != (Animatrix.GetClipByName(Anims[20].Text).frames[2].spriteId))
					{	
						
						Animatrix.Stop();
						Animatrix.Play(Anims[20].Text);
					}
				}
			}
		}
	}
	
	private void WaterJumpingMethod()
	{
	}
	private void WaterJumpReleaseMethod()
	{
	}
	/// <summary>
	/// SwimSpeedM has two modes. The free mode after a swim jump brakes the rise with scaled
	/// gravity. The restricted mode steps the speed toward a fixed sink target.
	/// </summary>
	private void SwimSpeedM()
	{
		// Reaching Values[58]*Values[62] latches WaterRestrict, which stays set until
		// WaterJumpingPressMethod clears it.
		if(MovementVector.y <= (Values[58].ParamValue*Values[62].ParamValue))
		{
			WaterRestrict = true;
		}
		if(WaterRestrict == false)
		{
			// Example, with gravity -9.81, AvityMult 1 and Values[62] 0.5: the floor is -4.905,
			// and any speed below it is pushed back up by JumpReductor*Values[67].
			if(MovementVector.y < (Physics.gravity.y*AvityMult*Values[62].ParamValue))
			{
				MovementVector.y += JumpReductor*Values[67].ParamValue;
			}
			else
			{
				// Holding jump applies the gravity step unscaled by Values[75], so the choice
				// between hold and release controls how fast the rise decays.
				if(Input.GetKey(KeyCode.Space) == true || Input.GetButton("joystick button 0") == true)
				{
					MovementVector.y += Physics.gravity.y*(Values[55].ParamValue*Values[64].ParamValue);
				}
				else
				{
					MovementVector.y += Physics.gravity.y*(Values[55].ParamValue*Values[64].ParamValue)*Values[75].ParamValue;
				}
			}
		}
		else
		{
			// Pressing down, or CheckCompareForBelowY returning true, swaps the sink target to the
			// Values[66] scale.
			if(Input.GetKey(KeyCode.DownArrow) == true || CheckCompareForBelowY() == true)
			{
				// This pair of checks pulls y toward the target from both sides. If the
				// subtraction overshoots, the second check adds back in the same call, so y
				// settles into a small band around the target.
				if(MovementVector.y > (Physics.gravity.y*AvityMult*Values[66].ParamValue))
				{
					MovementVector.y -= JumpReductor*Values[65].ParamValue;
				}
				if(MovementVector.y < (Physics.gravity.y*AvityMult*Values[66].ParamValue))
				{
					MovementVector.y += JumpReductor*Values[67].ParamValue;
				}
			}
			else
			{
				// When no dive is requested, the target returns to the Values[62] scale with
				// Values[64] as the downward step.
				if(MovementVector.y > (Physics.gravity.y*AvityMult*Values[62].ParamValue))
				{
					MovementVector.y -= JumpReductor*Values[64].ParamValue;
				}
				if(MovementVector.y < (Physics.gravity.y*AvityMult*Values[62].ParamValue))
				{
					MovementVector.y += JumpReductor*Values[67].ParamValue;
				}
			}
		}
	}
	private void InWaterStopper()
	{
		MovementVector.x = 0f;
	}
	
	private void WaterAnimsManager()
	{
		// Each call stops AuSource1 and resets it to a non-looping sound 0, so no looping run or
		// chute sound carries on while swimming.
		AuSource1.loop = false;
		AuSource1.clip = CharacterSounds[0].Clip;
		AuSource1.Stop();
		if(Exp_State == Exploring_States.Swinming)
		{
			if(right == true)
			{
				if(WaterAscend == true)
				{
					// At or above WaterTop the ascending swimmer plays the clip that
					// GroundJumpingPressMethod also uses for jumping, through WaterOuttingM, which
					// does not restart it each call.
					if(transform.position.y >= WaterTop)
					{
						WaterOuttingM(Anims[25].Text);
					}
					else
					{
					if(Animatrix.IsPlaying(Anims[21].Text) == false)
						{
							Animatrix.Play(Anims[21].Text);
						}
					}
				}
			}
			
			if(left == true)
			{
				if(WaterAscend == true)
				{
					if(transform.position.y >= WaterTop)
					{
						WaterOuttingM(Anims[24].Text);
					}
					else
					{
					if(Animatrix.IsPlaying(Anims[20].Text) == false)
						{
							Animatrix.Play(Anims[20].Text);
						}
					}
				}
			}
			
			if(right == true)
			{
				if(WaterDescend == true)
				{
					// While descending, the sink clip starts only once the sprite has left the
					// first four frames of the stroke clip, so a stroke that has started finishes
					// first.
					if(Spritter.spriteId != (Animatrix.GetClipByName(Anims[21].Text).frames[0].spriteId))
					{
						if(Spritter.spriteId != (Animatrix.GetClipByName(Anims[21].Text).frames[1].spriteId))
						{
							if(Spritter.spriteId != (Animatrix.GetClipByName(Anims[21].Text).frames[2].spriteId))
							{
								if(Spritter.spriteId != (Animatrix.GetClipByName(Anims[21].Text).frames[3].spriteId))
								{
									Animatrix.Play(Anims[23].Text);
								}
							}
						}
					}
				}
			}
		
		if(left == true)
		{
			if(WaterDescend == true)
			{
				if(Spritter.spriteId != (Animatrix.GetClipByName(Anims[20].Text).frames[0].spriteId))
				{
					if(Spritter.spriteId != (Animatrix.GetClipByName(Anims[20].Text).frames[1].spriteId))
					{
						if(Spritter.spriteId != (Animatrix.GetClipByName(Anims[20].Text).frames[2].spriteId))
						{
							if(Spritter.spriteId != (Animatrix.GetClipByName(Anims[20].Text).frames[3].spriteId))
							{
								Animatrix.Play(Anims[22].Text);
							}
						}
					}
				}
			}
		}
		}
	}
	/// <summary>
	/// Starts Anim only if it is not already playing; this keeps the clip running instead of
	/// resetting it to frame 0 on every call.
	/// </summary>
	private void WaterOuttingM(string Anim)
	{
			if(Animatrix.IsPlaying(Anim) == false)
			{
				Animatrix.Play(Anim);
			}
	}
	private void WaterBottomRightMovement()
	{
		// Does nothing while Lefty is set; it sets Righty itself, so the opposite handler is
		// blocked in turn.
		if(Lefty == false)
		{
			Animatrix.Play(Anims[19].Text);
			// Gives half of Movement_Speed; for example 8 / 4 * 2 = 4.
			MovementVector.x = Movement_Speed / 4 * 2;
			right = true;
			left = false;
			Righty = true;
		}
	}
	private void WaterBottomLeftMovement()
	{
		if(Righty == false)
		{
			Animatrix.Play(Anims[18].Text);
			MovementVector.x = Movement_Speed / 4 * -2;
			left = true;
			right = false;
			Lefty = true;
		}
	}
	
	/// <summary>
	/// A loop restarts only when AuSource1 is silent or holding another clip, so repeated calls do
	/// not restart the loop from its start. Only the non-hero branch handles the second pair of
	/// clips, with sound 42.
	/// </summary>
	private void RunningSoundsMethod()
	{
		if(IsHero == false)
		{
			if(Animatrix.IsPlaying(Anims[18].Text) == true || Animatrix.IsPlaying(Anims[19].Text) == true)
			{
				if(AuSource1.isPlaying == false)
				{
					AuSource1.loop = true;
					AuSource1.clip = CharacterSounds[0].Clip;
					AuSource1.Play();
				}
				else
				{
					if(AuSource1.clip != CharacterSounds[0].Clip)
					{
						AuSource1.loop = true;
						AuSource1.clip = CharacterSounds[0].Clip;
						AuSource1.Play();
					}
				}
			}
			else if(Animatrix.IsPlaying(Anims[106].Text) == true || Animatrix.IsPlaying(Anims[107].Text) == true)
			{
				if(AuSource1.isPlaying == false)
				{
					AuSource1.loop = true;
					AuSource1.clip = CharacterSounds[42].Clip;
					AuSource1.Play();
				}
				else
				{
					if(AuSource1.clip != CharacterSounds[42].Clip)
					{
						AuSource1.loop = true;
						AuSource1.clip = CharacterSounds[42].Clip;
						AuSource1.Play();
					}
				}
			}
		}
		else
		{
			if(Animatrix.IsPlaying(Anims[18].Text) == true || Animatrix.IsPlaying(Anims[19].Text) == true)
			{
				if(AuSource1.isPlaying == false)
				{
					AuSource1.loop = true;
					AuSource1.clip = CharacterSounds[0].Clip;
					AuSource1.Play();
				}
				else
				{
					if(AuSource1.clip != CharacterSounds[0].Clip)
					{
						AuSource1.loop = true;
						AuSource1.clip = CharacterSounds[0].Clip;
						AuSource1.Play();
					}
				}
			}
		}
	}
	private void ChuttingSoundsMethod()
	{
		// While either chute clip plays, sound 41 loops; otherwise AuSource1 is stopped and reset
		// to sound 0.
		if(Animatrix.IsPlaying(Anims[86].Text) == true || Animatrix.IsPlaying(Anims[87].Text) == true)
		{
			if(AuSource1.isPlaying == false)
			{
				AuSource1.loop = true;
				AuSource1.clip = CharacterSounds[41].Clip;
				AuSource1.Play();
			}
			else
			{
				if(AuSource1.clip != CharacterSounds[41].Clip)
				{
					AuSource1.loop = true;
					AuSource1.clip = CharacterSounds[41].Clip;
					AuSource1.Play();
				}
			}
		}
		else
		{
			AuSource1.loop = true;
			AuSource1.clip = CharacterSounds[0].Clip;
			AuSource1.Stop();
		}
	}
	/// <summary>
	/// Ground jump start: sets the full jump speed Values[54], picks the jump clip by facing, and
	/// spawns dust on both sides.
	/// </summary>
	private void GroundJumpingPressMethod()
	{
		MovementVector.y = Values[54].ParamValue;
		if(right == true)
		{
			Animatrix.Play(Anims[25].Text);
		}
		else
		{
			Animatrix.Play(Anims[24].Text);
		}
		PlayRandomJumpSound();
		SpawnDustersM(Dusters.Both, false);
	}
	private void GroundJumpingPressMethod2()
	{
		// Turns gravity back on and drops any Y freeze by rewriting constraints to Z and rotation
		// only, so a jump off a vine can move vertically.
		GetComponent<Rigidbody>().useGravity = true;
		Falling = false;
		// CurAir records the height at the start of the jump.
		CurAir = transform.position.y;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
		MovementVector.y = Values[54].ParamValue;
		if(Over_State == Player_States.Climbing)
		{
			if(CurrentInput == InputType.PcController)
			{
				// While climbing, the jump sound plays only when vertical input is inside the dead
				// zone (±Values[5] on the stick, or neither arrow key). A jump pressed while
				// steering up or down stays silent.
				if(Input.GetAxis("Y axis") < Values[5].ParamValue && Input.GetAxis("Y axis") >= (-Values[5].ParamValue))
				{
					PlayRandomJumpSound();
				}
			}
			else if(CurrentInput == InputType.MouseAndKey)
			{
				if(Input.GetKey(KeyCode.UpArrow) == false && Input.GetKey(KeyCode.DownArrow) == false)
				{
					PlayRandomJumpSound();
				}
			}
		}
		else
		{
			PlayRandomJumpSound();
		}
		// The states change only after the climbing check, because that check reads Over_State.
		Exp_State = Exploring_States.Airborne;
		Over_State = Player_States.Exploring;
	}
	/// <summary>
	/// Enters the airborne state as a fall, with no upward speed set. The current vertical speed
	/// and Falling = true decide how the jump methods treat it.
	/// </summary>
	public void GroundJumpingPressMethod3()
	{
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
		Falling = true;
		CurAir = transform.position.y;
		Exp_State = Exploring_States.Airborne;
		Over_State = Player_States.Exploring;
	}
	
	private void JumpingAnimsControlMethod()
	{
		if(Over_State == Player_States.Exploring)
      	{
			if(Falling == false)
			{
				if(right == true && left == false)
				{
					Animatrix.Play(Anims[25].Text);
				}
				if(right == false && left == true)
				{
					Animatrix.Play(Anims[24].Text);
				}
			}
			else
			{
				// Holding jump while falling opens the chute once ChuteRelease is set.
				// ChuteRelease is set on any call where the button is up, so the button must be
				// released once before the chute opens.
				if(Input.GetKey(KeyCode.Space) == true || Input.GetButton("joystick button 0") == true)
				{
					if(ChuteRelease == true && IsHero == false)
					{
						if(right == true && left == false)
						{
							// When the facing flips during the glide, PlayFromFrame carries the
							// current frame index over to the mirrored clip so the glide keeps its
							// place.
							if(Animatrix.IsPlaying(Anims[86].Text) == true)
							{
								Animatrix.PlayFromFrame(Anims[87].Text,(Animatrix.CurrentFrame));
							}
							else
							{
								Animatrix.Play(Anims[87].Text);
							}
						}
						if(right == false && left == true)
						{
							if(Animatrix.IsPlaying(Anims[87].Text) == true)
							{
								Animatrix.PlayFromFrame(Anims[86].Text,(Animatrix.CurrentFrame));
							}
							else
							{
								Animatrix.Play(Anims[86].Text);
							}
						}
					}
					else
					{
			
					JumpingAnimsDescendControlM();
			
					}
				}
				else
				{
					ChuteRelease = true;
					JumpingAnimsDescendControlM();
				}
			}
			// ChuteSounded latches while a chute clip is on frame 1, so the open sound plays once
			// per open and rearms when the clip leaves that frame.
			if((Animatrix.IsPlaying(Anims[86].Text) == true || Animatrix.IsPlaying(Anims[87].Text) == true) && Animatrix.CurrentFrame == 1)
			{
				if(ChuteSounded == false)
				{
						Trackingtong.PlayOneShotOnSecondary(CharacterSounds[40].Clip);
						ChuteSounded = true;
				}
			}
			else
			{
				if(ChuteSounded == true)
				{
					ChuteSounded = false;
				}
			}
		}
		else
		{
			if(right == true && left == false)
			{
				if(Falling == false)
				{
					Animatrix.Play(Anims[25].Text);
				}
			}
			if(right == false && left == true)
			{
				if(Falling == false)
				{
					Animatrix.Play(Anims[24].Text);
				}
			}
			JumpingAnimsDescendControlM();
		}
		// Jump and fall clips stop AuSource1 so that no ground loop keeps playing in the air.
		if(Animatrix.IsPlaying(Anims[24].Text) == true || Animatrix.IsPlaying(Anims[25].Text) == true)
		{
			AuSource1.loop = true;
			AuSource1.clip = CharacterSounds[0].Clip;
			AuSource1.Stop();
		}
		if(Animatrix.IsPlaying(Anims[26].Text) == true || Animatrix.IsPlaying(Anims[27].Text) == true)
		{
			AuSource1.loop = true;
			AuSource1.clip = CharacterSounds[0].Clip;
			AuSource1.Stop();
		}
	}
	/// <summary>
	/// With a chute clip playing, this switches to the closing clip for the current facing. With
	/// the closing clip already playing, it sets a completion callback that moves on to the fall
	/// clip. Otherwise it plays the fall clip without restarting it.
	/// </summary>
	private void JumpingAnimsDescendControlM()
	{
		if(Animatrix.IsPlaying(Anims[86].Text) == true || Animatrix.IsPlaying(Anims[87].Text) == true || Animatrix.IsPlaying(Anims[88].Text) == true || Animatrix.IsPlaying(Anims[89].Text) == true)
			{
				if(Animatrix.IsPlaying(Anims[86].Text) == true || Animatrix.IsPlaying(Anims[87].Text) == true)
				{
					if(right == true && left == false)
					{
						Animatrix.Play(Anims[89].Text);
					}
					if(right == false && left == true)
					{
						Animatrix.Play(Anims[88].Text);
					}
				}
				else
				{
					Animatrix.AnimationCompleted = JumpUnchutingDelgatorM;
				}
		}
		else
		{
			if(right == true && left == false)
			{
				if(Animatrix.IsPlaying(Anims[27].Text) == false)
				{
					Animatrix.Play(Anims[27].Text);
				}
			}
			if(right == false && left == true)
			{
				if(Animatrix.IsPlaying(Anims[26].Text) == false)
				{
					Animatrix.Play(Anims[26].Text);
				}
			}
		}
	}
	
	/// <summary>
	/// Completion callback for the chute closing clip: the fall clip resumes from frame 2, so its
	/// opening frames are skipped after the chute closes.
	/// </summary>
	private void JumpUnchutingDelgatorM(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if(right == true && left == false)
		{
			Animatrix.PlayFromFrame(Anims[27].Text,2);
		}
		if(right == false && left == true)
		{
			Animatrix.PlayFromFrame(Anims[26].Text,2);
		}
	}
	private void AirRightMovementMethod()
	{
		if(Lefty == false)
		{
			// The chute branch uses its own cap Values[51] and scales the step by Values[52].
			// Without the chute, JumpDragger sets the cap.
			if(ChuteRelease == true && IsHero == false)
			{
				// Starting from rest gives an initial push; with Movement_Speed 8 it is 8 / 4 *
				// 1.2 = 2.4.
				if(MovementVector.x == 0f)
				{
					MovementVector.x = (Movement_Speed/4*1.2f);
				}
				// The cap is applied before the step is added, so one call can end a single step
				// above the cap; the next call clamps it again.
				if(MovementVector.x >= (Movement_Speed*Values[51].ParamValue))
				{
					MovementVector.x = (Movement_Speed*Values[51].ParamValue);
				}
				// While still moving the other way, the step is multiplied by AirPiqueBooster, so
				// a turn in the air happens faster than the speed-up. Example: with Movement_Speed
				// 8 the base step is 8 / 44, about 0.18.
				if(MovementVector.x <= 0f)
				{
					MovementVector.x += ((Movement_Speed)/44)*AirPiqueBooster*Values[52].ParamValue*Values[53].ParamValue;
				}
				else
				{
					MovementVector.x += ((Movement_Speed)/44)*Values[52].ParamValue;
				}
			}
			else
			{
				if(MovementVector.x == 0f)
				{
					MovementVector.x = (Movement_Speed/4*1.2f);
				}
				if(MovementVector.x >= (Movement_Speed*JumpDragger))
				{
					MovementVector.x = (Movement_Speed*JumpDragger);
				}
				if(MovementVector.x <= 0f)
				{
					MovementVector.x += ((Movement_Speed)/44)*AirPiqueBooster;
				}
				else
				{
					MovementVector.x += (Movement_Speed)/44;
				}
			}
			right = true;
			left = false;
			Righty = true;
		}
	}
	/// <summary>
	/// Mirror of AirRightMovementMethod with signs reversed, blocked while Righty is set.
	/// </summary>
	private void AirLeftMovementMethod()
	{
		if(Righty == false)
		{
			if(ChuteRelease == true && IsHero == false)
			{
				if(MovementVector.x == 0f)
				{
					MovementVector.x = -(Movement_Speed/4*1.2f);
				}
				if(MovementVector.x <= -(Movement_Speed*Values[51].ParamValue))
				{
					MovementVector.x = -(Movement_Speed*Values[51].ParamValue);
				}
				if(MovementVector.x >= 0f)
				{
					MovementVector.x -= ((Movement_Speed)/44)*AirPiqueBooster*Values[52].ParamValue*Values[53].ParamValue;
				}
				else
				{
					MovementVector.x -= ((Movement_Speed)/44)*Values[52].ParamValue;
				}
			}
			else
			{
				if(MovementVector.x == 0f)
				{
					MovementVector.x = -(Movement_Speed/4*1.2f);
				}
				if(MovementVector.x <= -(Movement_Speed*JumpDragger))
				{
					MovementVector.x = -(Movement_Speed*JumpDragger);
				}
				if(MovementVector.x >= 0f)
				{
					MovementVector.x -= ((Movement_Speed)/44)*AirPiqueBooster;
				}
				else
				{
					MovementVector.x -= (Movement_Speed)/44;
				}
			}
			left = true;
			right = false;
			Lefty = true;
		}
	}
	private void JumpSpeedM()
	{
		// Before Jumped is set, y takes the plain gravity step scaled by Values[55].
		if(Jumped == false)
		{
			MovementVector.y += Physics.gravity.y*Values[55].ParamValue;
		}
		else
		{
			if(Input.GetKey(KeyCode.Space) == true || Input.GetButton("joystick button 0") == true)
			{
				// With the chute open, y is held in the band gravity.y*Values[48] ± Values[49].
				// Above the band it drops by JumpReductor minus Values[50], and below the band it
				// rises by Values[50].
				if(Falling == true && ChuteRelease == true && IsHero == false)
				{
					if(MovementVector.y > Physics.gravity.y*Values[48].ParamValue+Values[49].ParamValue)
					{
						MovementVector.y -= JumpReductor-Values[50].ParamValue;
					}
					else if(MovementVector.y < Physics.gravity.y*Values[48].ParamValue-Values[49].ParamValue)
					{
						MovementVector.y += Values[50].ParamValue;
					}
				}
				else
				{
					// In both other cases y drops by JumpReductor per call until it reaches
					// gravity.y*AvityMult, which acts as the terminal fall speed.
					if(MovementVector.y > Physics.gravity.y*AvityMult)
					{
						MovementVector.y -= JumpReductor;
					}
				}
			}
			else
			{
				if(MovementVector.y > Physics.gravity.y*AvityMult)
				{
					MovementVector.y -= JumpReductor;
				}
			}
		}
	}
	
	private void JumpingHoldMethod()
	{
		// Jumped flips once the rising speed has decayed to Values[58], which hands control to the
		// reduction branch of JumpSpeedM.
		if(MovementVector.y <= Values[58].ParamValue)
		{
				Jumped = true;
		}
	}
	private void JumpingReleaseMethod()
	{
			if(Jumped == false)
			{	
				// Releasing jump while a jump clip still plays scales the remaining upward speed
				// by Values[57], which gives a short hop. Jumped and Jump_Enabler are then set.
				if(Animatrix.IsPlaying(Anims[24].Text) == true || Animatrix.IsPlaying(Anims[25].Text) == true)
				{
					MovementVector.y *= Values[57].ParamValue;
					Jumped = true;
					Jump_Enabler = true;
				}
			}
	}
	private void SmallJumpMethod()
	{
		if(Jumped == true)
		{
			// The jump speed is reapplied only inside the window that ends (Jump_Time/8)*4.4 =
			// 0.55*Jump_Time before Max_Jump_Time; with Jump_Time 1 the window ends 0.55 before
			// Max_Jump_Time.
			if(Time.time < (Max_Jump_Time - (Jump_Time/8)*4.4f))
			{
				MovementVector.y = Jump_Speed;
			}
		}
	}
	private void AirNoMovingMethod()
	{

		// Brakes toward zero with a dead zone. Example, with offset 0.1 and AirBrakes 0.05: 0.12
		// becomes 0.07, then snaps to 0 on the next call.
		if(MovementVector.x > 0f+GroundZeroBrakeOffset)
		{
			MovementVector.x -= AirBrakes;
		}
		else if(MovementVector.x < 0f-GroundZeroBrakeOffset)
		{
			MovementVector.x += AirBrakes;
		}
		else
		{
			MovementVector.x = 0f;
		}
	}
	
	private void AirHoldForceMethod()
	{
		if(Falling == true)
		{
			if(Exp_State == Exploring_States.Airborne)
			{
				// JumpHelper below 1 lets the upward impulse FuerzaSuspension fire only once,
				// while falling after a jump, until JumpHelper is lowered again.
				if(JumpHelper < 1)
				{
					if(Jumped == true)
					{
						JumpHelper ++;
						GetComponent<Rigidbody>().AddForce((Vector3.up)*FuerzaSuspension,ForceMode.Impulse);
					}
				}
			}
		}
	}
	/// <summary>
	/// A three-step state machine protects against getting stuck in Tossed. When not Tossed, it
	/// records the current state and arms TakingFailsafe.
	/// </summary>
	private void PlayerFailSafeRestore()
	{
		if(Over_State != Player_States.Tossed)
		{
			FailSafeState = Over_State;
			if(FailSafeStateMode != FailsafeStates.TakingFailsafe)
			{
				FailSafeStateMode = FailsafeStates.TakingFailsafe;
			}
		}
		else
		{
			if(Over_State == Player_States.Tossed)
			{
				// On the first Tossed call the restore time is set to now plus FailSafeTime; for
				// example, now 10 and FailSafeTime 3 give 13.
				if(FailSafeStateMode == FailsafeStates.TakingFailsafe)
				{
					FailSafeRestoreTime = Time.time+FailSafeTime;
					FailSafeStateMode = FailsafeStates.StartedFailSafe;
				}
				else if(FailSafeStateMode == FailsafeStates.StartedFailSafe)
				{
					if(Time.time >= FailSafeRestoreTime)
					{
						Over_State = FailSafeState;
						FailSafeStateMode = FailsafeStates.StoppedFailSafe;
					}
				}
				else if(FailSafeStateMode == FailsafeStates.StoppedFailSafe)
				{
					if(Over_State == Player_States.Tossed)
					{
						Over_State = FailSafeState;
					}
				}
			}
		}
	}
	public void IdleAnimsMethod()
	{
			// Each interaction state supplies four clip names for left and right, in normal and
			// special variants. States other than Normal pass the same pair twice, so low health
			// does not change their pose.
			switch(InteractState)
			{
			case InteractingStates.Normal:
				IdleAnimsFedM(Anims[0].Text,Anims[1].Text,Anims[96].Text,Anims[97].Text);
				break;
			case InteractingStates.Scared:
				IdleAnimsFedM(Anims[98].Text,Anims[99].Text,Anims[98].Text,Anims[99].Text);
				break;
			case InteractingStates.Shocked:
				IdleAnimsFedM(Anims[100].Text,Anims[101].Text,Anims[100].Text,Anims[101].Text);
				break;
			case InteractingStates.Nodding:
				IdleAnimsFedM(Anims[102].Text,Anims[103].Text,Anims[102].Text,Anims[103].Text);
				break;
			case InteractingStates.TalkingToLiza:
				IdleAnimsFedM(Anims[104].Text,Anims[105].Text,Anims[104].Text,Anims[105].Text);
				break;
			case InteractingStates.FacePlanting:
				IdleAnimsFedM(Anims[108].Text,Anims[109].Text,Anims[108].Text,Anims[109].Text);
				break;
			case InteractingStates.InmeaditeLiza:
				IdleAnimsFedM(Anims[112].Text,Anims[113].Text,Anims[112].Text,Anims[113].Text);
				break;
			case InteractingStates.Yay:
				IdleAnimsFedM(Anims[110].Text,Anims[111].Text,Anims[110].Text,Anims[111].Text);
				break;
			}
		// The interaction sound plays only when InteractState changes, not on every call.
		if(PreInterState != InteractState)
		{
			InteractAnimsSoundMakerM();
			PreInterState = InteractState;
		}
	}
	private void InteractAnimsSoundMakerM()
	{
		// Only FacePlanting plays a sound; every other case is empty.
		switch(InteractState)
		{
			case InteractingStates.Normal:
				break;
			case InteractingStates.Scared:
				break;
			case InteractingStates.Shocked:
				break;
			case InteractingStates.Nodding:
				break;
			case InteractingStates.TalkingToLiza:
				break;
			case InteractingStates.FacePlanting:
				Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[25].Clip);
				break;
			case InteractingStates.InmeaditeLiza:
				break;
			case InteractingStates.Yay:
				break;
		}
	}
	private void IdleAnimsFedM(string LeftNormal, string RightNormal,string LeftSpecial,string RightSpecial)
	{
		// The special variants are used when health is under a quarter of the maximum (under 25 of
		// 100) or stamina is under Values[20].
		if(Lifer.CurrentHealth < (Lifer.MaxHealth/4*1) || CurrStamina < Values[20].ParamValue)
		{
			if(right == true)
			{
				// Without ground below, the fall clip plays instead of the idle pose.
				if(GroundBelow)
				{
					Trackingtong.MakeAnimPlay(Animatrix,RightSpecial);
				}
				else
				{
					Animatrix.Play(Anims[27].Text);
				}
			}
			if(left == true)
			{	
				if(GroundBelow)
				{
					Trackingtong.MakeAnimPlay(Animatrix,LeftSpecial);
				}
				else
				{
					Animatrix.Play(Anims[26].Text);
				}
			}
		}
		else
		{
			if(right == true)
			{
				if(GroundBelow)
				{
					Trackingtong.MakeAnimPlay(Animatrix,RightNormal);
				}
				else
				{
					Animatrix.Play(Anims[27].Text);
				}
			}
			if(left == true)
			{	
				if(GroundBelow)
				{
					Trackingtong.MakeAnimPlay(Animatrix,LeftNormal);
				}
				else
				{
					Animatrix.Play(Anims[26].Text);
				}
			}
		}
	}
	
	/// <summary>
	/// Plays Anim only when it is not already playing, which keeps the climbing loops from
	/// restarting on every call.
	/// </summary>
	private void MakeAnimatirxPlay(string Anim)
	{
		if(Animatrix.IsPlaying(Anim) == false)
		{
			Animatrix.Play(Anim);
		}
	}
	private void VineUppingMethod()
	{
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
		// The climb moves up at Values[4] only below the height limit Values[3]; at the limit it
		// switches to the idle state for the current side and stops.
		if(transform.position.y < Values[3].ParamValue)
		{
			switch(ClimbSide)
			{
			case ClimbingSides.Left:
				ClimbState = ClimbingStates.UppingL;
				MakeAnimatirxPlay(Anims[28].Text);
				MovementVector = new Vector3(0f,Values[4].ParamValue,0f);
				break;
			case ClimbingSides.Right:
				ClimbState = ClimbingStates.UppingR;
				MakeAnimatirxPlay(Anims[29].Text);
				MovementVector = new Vector3(0f,Values[4].ParamValue,0f);
				break;
			}
		}
		else
		{
			switch(ClimbSide)
			{
			case ClimbingSides.Left:
				ClimbState = ClimbingStates.IdlingL;
				MakeAnimatirxPlay(Anims[30].Text);
				MovementVector = new Vector3(0f,0f,0f);
				break;
			case ClimbingSides.Right:
				ClimbState = ClimbingStates.IdlingR;
				MakeAnimatirxPlay(Anims[31].Text);
				MovementVector = new Vector3(0f,0f,0f);
				break;
			}
		}
	}
	private void VineDowningMethod()
	{
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
		// The mirror of VineUppingMethod, using the lower limit Values[2] and a negative
		// Values[4].
		if(transform.position.y > Values[2].ParamValue)
		{
			switch(ClimbSide)
			{
			case ClimbingSides.Left:
				ClimbState = ClimbingStates.DowningL;
				MakeAnimatirxPlay(Anims[32].Text);
			MovementVector = new Vector3(0f,-Values[4].ParamValue,0f);
				break;
			case ClimbingSides.Right:
				ClimbState = ClimbingStates.DowningR;
				MakeAnimatirxPlay(Anims[33].Text);
			MovementVector = new Vector3(0f,-Values[4].ParamValue,0f);
				break;
			}
		}
		else
		{
			switch(ClimbSide)
			{
			case ClimbingSides.Left:
				ClimbState = ClimbingStates.IdlingL;
				MakeAnimatirxPlay(Anims[30].Text);
				MovementVector = new Vector3(0f,0f,0f);
				break;
			case ClimbingSides.Right:
				ClimbState = ClimbingStates.IdlingR;
				MakeAnimatirxPlay(Anims[31].Text);
				MovementVector = new Vector3(0f,0f,0f);
				break;
			}
		}
	}
	private void VineIdlingMethod()
	{
		// Idling also freezes position Y, so the body holds still on the vine even with gravity
		// on.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation|RigidbodyConstraints.FreezePositionY;
		switch(ClimbSide)
		{
		case ClimbingSides.Left:
			ClimbState = ClimbingStates.IdlingL;
			MakeAnimatirxPlay(Anims[30].Text);
			MovementVector = new Vector3(0f,0f,0f);
			break;
		case ClimbingSides.Right:
			ClimbState = ClimbingStates.IdlingR;
			MakeAnimatirxPlay(Anims[31].Text);
			MovementVector = new Vector3(0f,0f,0f);
			break;
		}
	}
	private void VineSwitchHoldM(string Anim,ClimbingStates ToState,ClimbingSides ToSide)
	{
		// Commits the new climb state and side only when the sprite shows the last frame of the
		// current clip, and releases the Y freeze at that point.
		if(Spritter.spriteId == Animatrix.CurrentClip.frames[(Animatrix.CurrentClip.frames.Length)-1].spriteId)
		{		
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
			ClimbState = ToState;
			ClimbSide = ToSide;
		}
	}
	/// <summary>
	/// Valid only from the right side. It aligns x, freezes Y and plays the switch clip, and
	/// VineSwitch2Delgate sets the left side when the clip ends.
	/// </summary>
	private void VineSwitch2()
	{
		if(ClimbSide ==  ClimbingSides.Right)
		{
			VineSwitch0();
			MovementVector= new Vector3(0f,0f,0f);
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation|RigidbodyConstraints.FreezePositionY;
			ClimbState = ClimbingStates.Switching;
			MakeAnimatirxPlay(Anims[35].Text);
			Animatrix.AnimationCompleted = VineSwitch2Delgate;
		}
	}
			
	private void VineSwitch2Delgate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
            ClimbState = ClimbingStates.IdlingL;
			ClimbSide = ClimbingSides.Left;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
	}
	private void VineSwitch1()
	{
		if(ClimbSide ==  ClimbingSides.Left)
		{
			VineSwitch0();
			MovementVector= new Vector3(0f,0f,0f);
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation|RigidbodyConstraints.FreezePositionY;
			ClimbState = ClimbingStates.Switching;
			MakeAnimatirxPlay(Anims[34].Text);
			Animatrix.AnimationCompleted = VineSwitch1Delgate;
		}
	}
			
	private void VineSwitch1Delgate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
            ClimbState = ClimbingStates.IdlingR;
			ClimbSide = ClimbingSides.Right;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
	}
	private void VineSwitch0()
	{
		// The snap target depends on the shown sprite's name: Values[0] for one idle sprite,
		// Values[1] for the other, and the midpoint for the side-change sprite. For example, 2 and
		// 4 give 3.
		if(Spritter.CurrentSprite.name == "Masked L Climb idle 1")
		{
			transform.position = new Vector3(Values[0].ParamValue,transform.position.y,transform.position.z);
		}
		else if(Spritter.CurrentSprite.name == "Masked R Climb idle 1")
		{
			transform.position = new Vector3(Values[1].ParamValue,transform.position.y,transform.position.z);
		}
		else if(Spritter.CurrentSprite.name == "Masked Climb side change")
		{
			transform.position = new Vector3((Values[0].ParamValue+((Values[1].ParamValue-Values[0].ParamValue)/2f)),transform.position.y,transform.position.z);
		}	
	}
	private void TalkToElizabethM()
	{
		if(Exp_State == Exploring_States.Grounded)
		{
			// Talking starts only when the player is grounded and both velocity axes are within
			// ±0.1, and never in the two excluded scenes.
			if(GetComponent<Rigidbody>().velocity.y >= -0.1f)
			{
				if(GetComponent<Rigidbody>().velocity.y <= 0.1f)
				{
					if(GetComponent<Rigidbody>().velocity.x >= -0.1f)
					{
						if(GetComponent<Rigidbody>().velocity.x <= 0.1f)
						{
							if(Application.loadedLevelName != "Castle Intro Hallway" && Application.loadedLevelName != "Castle Intro Main Room")
							{
								ElizabethTalks.MakeElizabethTalkM();
							}
						}
					}
				}
			}
		}
	}
}
