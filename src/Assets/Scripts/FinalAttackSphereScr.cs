/*
 * Runs a timed size-and-position sequence for a sphere, then flashes a full-screen white filter
 * and hands off to a particle object. Start zeroes the scale and arms the first grow. From then
 * on, UberM samples Time.time into Tir each frame and calls one handler per state, and each
 * handler moves to the next state when Tir passes MaxTimeHolder. StartTimeHolder, MaxTimeHolder,
 * StartSizeHolder and TargetSizeHolder are the shared window that SizerM interpolates across, so
 * every transition resets whichever of them the next phase needs. MaxedOut ends only when
 * MakeRecedeM is called from outside. A random z-axis spin runs in every state.
 */
using UnityEngine;

public class FinalAttackSphereScr : MonoBehaviour {

	public Vector3 StartPos;
	public Vector3 EndPos;
	public Vector3 StartSize;
	public Vector3 EndSize;
	public Vector3 RecededSize;
	public Vector3 ExplodingSize;
	private Vector3 StartSizeHolder;
	private Vector3 CurrSizeHolder;
	private Vector3 TargetSizeHolder;
	
	public float StartGrowTime;
	public float GrowHoldTime;
	public float EndGrowTime;
	public float FinalRecedeTime;
	public float RecededTimeHold;
	public float ExplodingTime;
	public float MinRottSpeed;
	public float MaxRottSpeed;
	private float CurrRottSpeed;
	public float MinRottTime;
	public float MaxRottTime;
	private float MaxRottTimeHolder;
	private Vector3 RottVect;
	private float MaxTimeHolder;
	private float StartTimeHolder;
	
	private float MaxCurveTime;
	private float StartCurveTime;
	public AnimationCurve WoomWoomCurve;
	public float WoomWoomOffset;
	public float WoomWoomTime;
	
	public Texture2D WhiteFilter;
	public float FilterTime;
	private float MaxFilterTime;
	
	public GameObject ParticlerObjt;
	
	public enum Staters {
		Starting,
		Growing,
		MaxedOut,
		Receding,
		ExplosionHolding,
		Exploding,
		GrowHolding,
		Done
	}
	public Staters CurrState;
	
	private float Tir;
	
	public bool DrawFilter;
	
	private bool Draw1;
	private bool Draw2;
	private bool Draw3;
	
	#region StandardFunctions
	
	private bool Exploded;
	
	/// <summary>
	/// Scale begins at zero, so the first window grows from nothing to StartSize over
	/// StartGrowTime.
	/// </summary>
	void Start () {
		this.transform.localScale = Vector3.zero;
		this.transform.localPosition = StartPos;
		
		StartSizeHolder = Vector3.zero;
		CurrSizeHolder = StartSizeHolder;
		TargetSizeHolder = StartSize;
		
		Tir = Time.time;
		StartTimeHolder = Tir;
		MaxTimeHolder = StartTimeHolder + StartGrowTime;
		
		CurrState = Staters.Starting;
	}
	// Update is called once per frame
	void Update () {
		UberM();
	}
	#endregion StandardFunctions
	
	#region GuiMethods
	
	void OnGUI(){
		UberGuiM();
	}
	
	void UberGuiM(){
		if(this.CurrState == Staters.ExplosionHolding || this.CurrState == Staters.Exploding ||
			this.CurrState == Staters.Done){
			if(DrawFilter){
				GUI.DrawTexture(new Rect(0, 0 , Screen.width, Screen.height), WhiteFilter);	
			}
		}
	}
	
	/// <summary>
	/// Called only from the ExplosionHolding and Done branches of UberM; OnGUI just reads
	/// DrawFilter.
	/// </summary>
	void GuiFilterDetectM(){
		switch (CurrState){
		case Staters.ExplosionHolding:
			// StartTimeHolder still holds the moment the recede began, because RecedingM changes
			// only MaxTimeHolder. The flashes therefore fall at 40, 70 and 90 percent of the span
			// from recede start to hold end. Example: recede at 10, arrival at 12, RecededTimeHold
			// 3, end 15, flashes at 12, 13.5 and 14.5.
			if(Tir > Mathf.Lerp(StartTimeHolder, MaxTimeHolder, 0.4f)  && !Draw1){
				DrawFilter = true;
				MaxFilterTime = Tir + FilterTime;
				Draw1 = true;
			}
			if(Tir > Mathf.Lerp(StartTimeHolder, MaxTimeHolder, 0.7f) && !Draw2){
				DrawFilter = true;
				MaxFilterTime = Tir + FilterTime;
				Draw2 = true;
			}
			if(Tir > Mathf.Lerp(StartTimeHolder, MaxTimeHolder, 0.9f)  && !Draw3){
				DrawFilter = true;
				MaxFilterTime = Tir + FilterTime;
				Draw3 = true;
			}
			// Each flash keeps the filter up for FilterTime after it fired, and this clears it
			// once that runs out.
			if(Tir > MaxFilterTime && DrawFilter){
				DrawFilter = false;
			}
			
			break;
		case Staters.Done:
			// Runs a single time, after the filter that ExplodingM raised has lasted FilterTime.
			// The particle object is placed at the sphere before it is activated.
			if(Tir > MaxFilterTime && !Exploded){
				if(DrawFilter){
					DrawFilter = false;
				}
				this.ParticlerObjt.transform.position = this.transform.position;
				ParticlerObjt.SetActive(true);
				Exploded = true;
			}
			else if(this.renderer.enabled){
				this.renderer.enabled = false;
			}
			break;
		}
	}
	#endregion GuiMethods
	
	#region HandlerMethods
	/// <summary>
	/// Tir is refreshed before any handler runs, so all of them compare against the same time in
	/// one frame.
	/// </summary>
	void UberM(){
		Tir = Time.time;
		RottingM();
		switch (CurrState){
		case Staters.Starting:
			StartGrowM();
			SizerM(true);
			break;
		case Staters.GrowHolding:
			GrowHoldingM();
			break;
		case Staters.Growing:
			GrowingM();
			SizerM(true);
			break;
		case Staters.MaxedOut:
			SizerM(false);
			break;
		case Staters.Receding:
			RecedingM();
			
			break;
		case Staters.ExplosionHolding:
			ExplosionHoldingM();
			SizerM(false);
			GuiFilterDetectM();
			break;
		case Staters.Exploding:
			ExplodingM();
			break;
		case Staters.Done:
			GuiFilterDetectM();
			break;
		}
	}
	
	void ExplodingM(){
		if(Tir > MaxTimeHolder){
			DrawFilter = true;
			MaxFilterTime = Tir + FilterTime;
			CurrState = Staters.Done;
		}
		else{
			SizerM(true);	
		}
	}
		
	void ExplosionHoldingM(){
		if(Tir > MaxTimeHolder){

			StartSizeHolder = RecededSize;
			TargetSizeHolder = ExplodingSize;
			
			StartTimeHolder = Tir;
			MaxTimeHolder = StartTimeHolder + ExplodingTime;
			
			CurrState = Staters.Exploding;
		}
	}
	
	/// <summary>
	/// Reaching MaxTimeHolder freezes the size at RecededSize and starts the hold. StartTimeHolder
	/// is left alone, which GuiFilterDetectM relies on.
	/// </summary>
	void RecedingM(){
		if(Tir > MaxTimeHolder){
			TargetSizeHolder = RecededSize;
			MaxTimeHolder = Tir + RecededTimeHold;
			CurrState = Staters.ExplosionHolding;
		}
		else{
			SizerM(true);
			// Position runs backwards from EndPos to StartPos over the same window as the shrink.
			var LerpWerp = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
			this.transform.localPosition = Vector3.Lerp(this.EndPos, this.StartPos, LerpWerp);
		}
	}
	/// <summary>
	/// Can be called in any state. It restarts the window from the current Tir and shrinks from
	/// EndSize, whatever size is showing at that moment.
	/// </summary>
	public void MakeRecedeM(){
		
		StartSizeHolder = EndSize;
		TargetSizeHolder = RecededSize;
		
		StartTimeHolder = Tir;
		MaxTimeHolder = StartTimeHolder + FinalRecedeTime;
		
		CurrState = Staters.Receding;
	}
	void GrowingM(){
		if(Tir > MaxTimeHolder){
			CurrState = Staters.MaxedOut;
		}
		else{
			var LerpWerp = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
			this.transform.localPosition = Vector3.Lerp(this.StartPos, this.EndPos, LerpWerp);		
		}
	}
	void GrowHoldingM(){
		if(Tir > MaxTimeHolder){
			
			StartSizeHolder = StartSize;
			TargetSizeHolder = EndSize;
			
			StartTimeHolder = Tir;
			MaxTimeHolder = StartTimeHolder + EndGrowTime;
			
			CurrState = Staters.Growing;
		}
		else{
			SizerM(false);	
		}
	}
	void StartGrowM(){
		if(Tir > MaxTimeHolder){
			MaxTimeHolder = Tir + GrowHoldTime;
			CurrState = Staters.GrowHolding;

		}
	}
	/// <summary>
	/// With Modding true, scale follows the time fraction of the current window, for example 0.5 of
	/// the way from (1,1,1) to (3,3,3) gives (2,2,2). With Modding false it holds the target. Both
	/// paths add the wobble.
	/// </summary>
	void SizerM(bool Modding){
		if(Modding){
			var LerpWerp = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
			CurrSizeHolder = Vector3.Lerp(StartSizeHolder, TargetSizeHolder, LerpWerp);
			CurrSizeHolder += CurverOffsetterM();
		}
		else{
			CurrSizeHolder = TargetSizeHolder;
			CurrSizeHolder += CurverOffsetterM();
		}
		transform.localScale = CurrSizeHolder;		
	}
	/// <summary>
	/// Restarts a cycle of WoomWoomTime whenever the last one ends, and MaxCurveTime starting at 0
	/// makes the first call begin one. It returns a uniform offset: a curve value of 0.5 with
	/// WoomWoomOffset 0.2 adds (0.1,0.1,0.1).
	/// </summary>
	Vector3 CurverOffsetterM(){
		Vector3 Retorn = new Vector3(1, 1, 1);
		
		if(Tir > this.MaxCurveTime){
			StartCurveTime = Tir;
			MaxCurveTime = StartCurveTime + WoomWoomTime;
		}
		Retorn *= this.WoomWoomOffset * this.WoomWoomCurve.Evaluate(Mathf.InverseLerp(this.StartCurveTime, this.MaxCurveTime, Tir));		
		return Retorn;
	}
	/// <summary>
	/// After each random interval it picks a new speed and a z factor in [-1,1], so both the spin
	/// rate and its direction change.
	/// </summary>
	void RottingM(){
		if(Tir > MaxRottTimeHolder){
			CurrRottSpeed = Random.Range(MinRottSpeed, MaxRottSpeed);
			RottVect = new Vector3(0, 0, Random.Range(-1.0f, 1.0f));
			MaxRottTimeHolder = Tir + Random.Range(MinRottTime, MaxRottTime);
		}
		this.transform.Rotate(CurrRottSpeed * Time.deltaTime * RottVect, Space.Self);
	}
	#endregion HandlerMethods
}
