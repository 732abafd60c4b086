using UnityEngine;

/// <summary>
/// Drifts sideways at a random speed, eases its alpha toward a target set by state and scene type,
/// and returns itself to the ObjectPool once faded.
/// </summary>
public class SalseroSmokeScr : MonoBehaviour {//This script is being adapted for use for BOTH the backSalsero Smokes, and roaming smokes across the stage.
	//This will be for the backSalsero Smokes
	//AND as an "update" to the original one with the front salserissimo, which is used as pseudo clouds

	public enum Directions {GoingLeft,GoingRight}
	public enum SmokeStates {Normal,SeeThrough,Fading}
	public enum ScenesTypes{SalseroDependent,FreeSmoker,SalseroDependent2}
		
	public tk2dSprite Spritter;
	public Vector3 BaseSizeVect;
	public float SizerOffset;//This will offset the size of the smoke by randomized magintudes less than this.
	//Movement
		public float MinSpeed;
		public float MaxSpeed;
		private float ActSpeed;
	//Fading
		public float MinFadeSpeed;
		public float MaxFadeSpeed;
		private float ActFadeSpeed;
		public float MinFreOppacity;
		public float MaxFreeOppacity;
		private float CurrFreeOppacity;
	//Arrivals
		public float MinX;
		public float MaxX;
		public SmokeStates CurrSmokeState;
		public Directions Direction;

	private SalserissimoManagerScr Manager;
	private SalserissimoManagerScr.BackCombatStates PreCombatter;

	public int FinalSMokeIntLayer;
	public ScenesTypes Type;
	private bool Goner;

	void OnEnable()
	{
		//Randomize between Sprite XFliip, and Y Flip
		if(UnityEngine.Random.Range(0,2000)<1000)
		{
			Spritter.FlipX = true;
		}
		else
		{
			Spritter.FlipX = false;
		}
		if(UnityEngine.Random.Range(0,2000)<1000)
		{
			Spritter.FlipY = true;
		}
		else
		{
			Spritter.FlipY = false;
		}
			
		CurrSmokeState = SmokeStates.Normal;
		// A pooled smoke restarts as Inactive, so it turns SeeThrough on its first managed frame
		// if the manager is already in one of the listed states.
		PreCombatter = SalserissimoManagerScr.BackCombatStates.Inactive;
		//Randomizer of Basis Size
		float Offser = UnityEngine.Random.Range(-SizerOffset,SizerOffset);
		// x and y get the same added amount and z is left alone; with base 1 and SizerOffset 0.2,
		// x and y end between 0.8 and 1.2.
		transform.localScale = new Vector3(BaseSizeVect.x+Offser ,BaseSizeVect.y+Offser ,BaseSizeVect.z);
		//Randomizer of Base Speed
		ActSpeed = UnityEngine.Random.Range(MinSpeed,MaxSpeed);
		ActFadeSpeed = UnityEngine.Random.Range(MinFadeSpeed,MaxFadeSpeed);
		CurrFreeOppacity = UnityEngine.Random.Range(MinFreOppacity,MaxFreeOppacity);
	}

	void Update ()
	{	
		UberM();
	}

	void UberM()
	{
		// State is resolved before moving and applying opacity, so a change takes effect in the
		// same frame.
		StaterM();
		MoverM();
		switch(CurrSmokeState)//This is the main switch statement which will establish what type of state the Smoke will be in.
		{
			case SmokeStates.Normal:
				switch(Type)
				{
					case ScenesTypes.SalseroDependent:
						MakeOppacityM(0.35f);
					break;
					case ScenesTypes.SalseroDependent2:
						MakeOppacityM(0.05f);
					break;
					case ScenesTypes.FreeSmoker:
						MakeOppacityM(CurrFreeOppacity);
						break;
					default:
					break;
				}
				NormalM();
			break;
			// FreeSmoker has no case here and keeps its current alpha while SeeThrough.
			case SmokeStates.SeeThrough:
				switch(Type)
				{
					case ScenesTypes.SalseroDependent:
						MakeOppacityM(0.1f);
					break;
					case ScenesTypes.SalseroDependent2:
						MakeOppacityM(0.02f);
					break;
				}
			break;
			case SmokeStates.Fading:
				// Alpha eases toward 0 and FadingM recycles once it reaches 0.1 or less.
				MakeOppacityM(0);
				FadingM();
			break;
			default:
			break;
		}
	}
	void StaterM()
	{
		// Only SalseroDependent follows the manager; the other types reach Fading only through
		// NormalM.
		switch(Type)
		{
			case ScenesTypes.SalseroDependent:
					SalseroDependentSmokerStaterM();
			break;
			case ScenesTypes.FreeSmoker:
					//At the moment, Freesomkers don't have any special state controls
			break;
		}
	}

	void SalseroDependentSmokerStaterM()
	{
		if(Manager==null)
		{
			// The manager is only found on this frame; the state checks begin on the next one.
			Manager = GameObject.Find("Salserissimo Manager").GetComponent<SalserissimoManagerScr>();
		}
		else
		{
			if(Manager.OverCombatState == SalserissimoManagerScr.OverCombatStates.FinalFalling)
			{//This will help to take out the 'Fading' state going on here.
				if(Goner==false)
				{//This is done so the MANAGER of each of the instance position of Smokes
					// Goner stops FadingM from spawning a replacement, so smokes faded in
					// FinalFalling are not replaced.
					Goner = true;
					CurrSmokeState = SmokeStates.Fading;
				}		
			}
			else if (Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Dancing ||
			         Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Eating ||
			         Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Enterable ||
			         Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Falling ||
			         Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Hurting) {
				//Doing this will prevent the state from being done over and over again
				if(PreCombatter != SalserissimoManagerScr.BackCombatStates.Dancing)
				{
					CurrSmokeState = SmokeStates.SeeThrough;
					PreCombatter = SalserissimoManagerScr.BackCombatStates.Dancing;
				}
			} else {
				if(PreCombatter != SalserissimoManagerScr.BackCombatStates.Inactive)
				{
					CurrSmokeState = SmokeStates.Normal;
					PreCombatter = SalserissimoManagerScr.BackCombatStates.Inactive;
				}
			}
		}
	}
	
	void MoverM()
	{
				switch (Direction) 
				{
					case Directions.GoingLeft:
						// Translate works in local space by default, so the drift follows the
						// object's rotation.
						transform.Translate (Vector3.left * ActSpeed *  Time.deltaTime);
						break;
					case Directions.GoingRight:
						transform.Translate (Vector3.right * ActSpeed *  Time.deltaTime);
						break;
				}
	}
	
	void MakeOppacityM(float TargetOpp)
	{
		// Lerp clamps ActFadeSpeed to 0..1 and applies it every frame; alpha 1, target 0.35 and
		// speed 0.1 give 0.935.
		float lol2 = Mathf.Lerp (Spritter.color.a, TargetOpp, ActFadeSpeed);
		Spritter.color = new Color (Spritter.color.r, Spritter.color.g, Spritter.color.b, lol2);
	}
	
	void FadingM()
	{
				//We will require only to check if The Smoke has faded sufficiently
				if (Spritter.color.a <= 0.1f) 
				{
					if(Goner==false){
						switch(Type)
						{
						case ScenesTypes.SalseroDependent:		
							if(GameObject.Find("Back Smoke Manager"))
							{
								// The replacement is requested before this one is recycled, so the
								// manager's count stays level.
								GameObject.Find("Back Smoke Manager").GetComponent<SalseroSmokeManagerScr>().SpawnSmokeOnDispM();
							}
							break;
						case ScenesTypes.SalseroDependent2:
							if(GameObject.Find("Front Smoke Manager"))
							{
								GameObject.Find("Front Smoke Manager").GetComponent<SalseroSmokeManagerScr>().SpawnSmokeOnDispM();
							}
							break;
						case ScenesTypes.FreeSmoker:
							if(FinalSMokeIntLayer!=0)
							{
								// A layer of 2 looks up "Pseudo Clouds Manager 2"; 0 uses the
								// unnumbered manager.
								GameObject.Find("Pseudo Clouds Manager "+FinalSMokeIntLayer).GetComponent<SalseroSmokeManagerScr>().SpawnSmokeOnDispM ();
							}else{
								GameObject.Find("Pseudo Clouds Manager").GetComponent<SalseroSmokeManagerScr>().SpawnSmokeOnDispM ();
							}
						break;
						}
					}
					ObjectPool.Recycle(transform);
				}
	}
	
	void NormalM()
	{
				//Okay, this is the most simple one, because there will be multiple X arrival points
				switch (Direction)
				{
					case Directions.GoingLeft:
						if (transform.position.x <= MinX)
						{
						CurrSmokeState = SmokeStates.Fading;
						}
					break;
					case Directions.GoingRight:
						if (transform.position.x >= MaxX)
						{
						CurrSmokeState = SmokeStates.Fading;
						}
					break;
				}
	}
		
	
}
