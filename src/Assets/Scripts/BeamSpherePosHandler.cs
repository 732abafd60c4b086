/*
 * Places, orients and scales a sphere that sits between the two hands of a PuzzleHandFightScr. It
 * grows from zero on enable, pulses while idle, and shrinks until it deactivates itself. Each
 * frame Update positions it, works out a target scale from the facing direction, lerps toward that
 * scale, and spins it toward the camera before running the state step. The state step tests the
 * resulting scale against thresholds. Growing turns on Beam and moves to Idling. Shrinking is only
 * entered when outside code sets the public CurrState, and it ends with SetActive(false).
 */
using UnityEngine;

public class BeamSpherePosHandler : MonoBehaviour
{
	public enum Rotters
	{
		ToLeft, ToRight,
	
	}

	public enum Staters
	{
		Growing, Idling, Shrinking,
	
	}

	public GameObject Beam;
	public Transform LeftHand;
	public Transform RightHand;
	public PuzzleHandFightScr HandScr;
	public Vector3 FrontSizer;
	public Vector3 SideSizer;
	Vector3 Syzter;
	public float GrowSpeed;
	public float ShrinkSpeed;
	public float RottingSpeed;
	float RottHolder;
	/// <summary>
	/// Extra scale added on all three axes at the peak of IdleWoomCurve while idling.
	/// </summary>
	public float IdleResizer;
	public float CurveTime;
	/// <summary>
	/// StartTimeHolder and MaxTimeHolder bound the current pulse window, which lasts CurveTime
	/// seconds; IdlingM restarts the window once it has passed.
	/// </summary>
	float StartTimeHolder;
	float MaxTimeHolder;
	public AnimationCurve IdleWoomCurve;
	public float SideOffset;

	public Staters CurrState;
	public Rotters Rotter;

	Transform CameraMan;
	Transform Former;

	void OnEnable()
	{

		if (HandScr == null) {

			HandScr = GetComponentInParent<PuzzleHandFightScr>();
		
		}

		if (CameraMan == null) {
			
			CameraMan = GameObject.FindWithTag ("MainCamera").transform;
		}

		// Scale restarts from zero on every enable, so each activation grows in again.
		transform.localScale = Vector3.zero;

		GetComponent<tk2dSpriteAnimator>().Play();

		CurrState = Staters.Growing;

		// Random.Range with ints excludes 1000, so 501 of the 1000 outcomes (0..500) pick left.
		if (Random.Range (0, 1000) <= 500) {

			Rotter = Rotters.ToLeft;
		
		} else {

			Rotter = Rotters.ToRight;
		}
	
	}

	// Update is called once per frame
	void Update()
	{

		PoosingM();

		SizerM();

		RottingM ();

		switch (CurrState) {
		
		case Staters.Growing:

			GrowingM();

			break;

		case Staters.Idling:

			IdlingM();

			break;

		case Staters.Shrinking:

			ShrinkingM();

			break;

		}

	}

	void PoosingM()
	{

		// Front and back views use the plain midpoint of the hands. Side views push the sphere
		// along HandScr's right axis: plus SideOffset for the left side, minus for the right.
		if (HandScr.FacingDirection == PuzzleFightManagerScr.FacingDirections.BackToCamera || HandScr.FacingDirection == PuzzleFightManagerScr.FacingDirections.FaceToCamera) {

			transform.position = (LeftHand.position + RightHand.position) * 0.5f;

		}else if (HandScr.FacingDirection == PuzzleFightManagerScr.FacingDirections.LeftSideToCamera) {

			Vector3 PossetidonMethod = (LeftHand.position + RightHand.position) * 0.5f;
			PossetidonMethod += HandScr.transform.right * SideOffset;
		
			transform.position = PossetidonMethod;

		}else if (HandScr.FacingDirection == PuzzleFightManagerScr.FacingDirections.RightSideToCamera) {

			Vector3 PossetidonMethod = (LeftHand.position + RightHand.position) * 0.5f;
			PossetidonMethod += HandScr.transform.right * - SideOffset;
			
			transform.position = PossetidonMethod;
		
		}

	}

	void ShrinkingM()
	{ 
		// While Shrinking, SizerM sets the target to zero, so the object deactivates once scale x
		// is at most 0.05.
		if (transform.localScale.x <= Syzter.x + 0.05f) {

			gameObject.SetActive(false);
		}

	}

	void IdlingM()
	{

		float TimeNow = Time.time;
		if (TimeNow > MaxTimeHolder) {

			StartTimeHolder = TimeNow;
			MaxTimeHolder = StartTimeHolder + CurveTime;
		}
	}

	void GrowingM()
	{
		// Example: with FrontSizer.x = 1, the switch to Idling happens once scale x reaches 0.75.
		if (transform.localScale.x >= Syzter.x - 0.25f) {

			Beam.SetActive(true);
			CurrState = Staters.Idling;
			

		}
	}

	void RottingM()
	{
		
		// Former is the same Transform as this object, so LookAt turns this object. The roll from
		// that LookAt is then offset by the accumulated RottHolder.
		Former = transform;
		
		Former.LookAt (CameraMan);
		transform.localRotation = Quaternion.Euler (Former.localRotation.eulerAngles.x, Former.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z + RottHolder);

		switch (Rotter) {
		
		case Rotters.ToLeft:

			// RottHolder accumulates in degrees at RottingSpeed per second and is never reset,
			// giving a continuous spin.
			RottHolder -= RottingSpeed * Time.deltaTime;
			
			break;

		case Rotters.ToRight: 
			
			RottHolder += RottingSpeed * Time.deltaTime;
			
			break;
		}
	
	}

	void SizerM()
	{

		if (CurrState != Staters.Shrinking) {

			switch(HandScr.FacingDirection)	{
			
			case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
			
				Syzter = FrontSizer;
				

				break;

			case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:

				Syzter = SideSizer;
				

				break;

			case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
				
				Syzter = SideSizer;

				break;

			case PuzzleFightManagerScr.FacingDirections.BackToCamera:
				
				Syzter = FrontSizer;

				break;



			}

			if (CurrState == Staters.Idling) {
			
				float NowR = Time.time;
			
				if (NowR >= StartTimeHolder) {
				
					// Maps the current time to 0..1 within the pulse window. Example: CurveTime 2
					// and one second in gives 0.5; if the curve returns 1 there and IdleResizer is
					// 0.1, each axis gains 0.1.
					float MapperValue = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, NowR);
					Syzter += new Vector3(IdleResizer, IdleResizer, IdleResizer) * IdleWoomCurve.Evaluate(MapperValue);
				
				}
			
			}
		
		} else {

			Syzter = Vector3.zero;

		}

		SizeLerperM(Syzter);

	}

	void SizeLerperM(Vector3 FeedVect)
	{
		Vector3 Lerper = transform.localScale;
		
		if (Lerper != FeedVect) {

			// Growing uses GrowSpeed; Idling and Shrinking both lerp with ShrinkSpeed.
			switch (CurrState) {
			
			case Staters.Growing:
				

				Lerper =  Vector3.Lerp(Lerper, FeedVect, GrowSpeed);

				break;
			
			default:
				

				Lerper = Vector3.Lerp(Lerper, FeedVect, ShrinkSpeed);
				
				break;
			}

			transform.localScale = Lerper;
		}
		
	}


}
