using UnityEngine;
using System.Collections;

//FINAL WINDZONE Sotware Delopment Base Version. CONTROLLER of wiindzone. in Actor module.
//Final Windzone (previously WindZoneXcontrolScr)
//Notable Developments are:
	//A Coroutine to allow for small Gradual Windspeed Changes

public class WindzoneController : ScriptableWindzoneInterface
{
		public float MinSpeed;
		public float MaxSpeed;
		public float MinTime;
		public float MaxTime;
		public float MinShifter;
		public float MaxShifter; //Alterations per seconds
		private float CurrSpeed;
		private float ShifterSpeed;
		private float TargetSpeed;
		public AudioClip UppingWindSound;
		public AudioClip LowingWindSound;
		PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
		
		void Start()
		{
				Init();
				StartCoroutine(WindChangerTimer(Random.Range(MinTime,MaxTime)));
		}		void Update ()
		{
				WindSpeedSetterMethod();//Main Command
		}
		
		void WindSpeedSetterMethod()
		{
				if (CurrSpeed < TargetSpeed)
				{
						// The step is TargetSpeed/ShifterSpeed per frame: target 6 and shifter 3
						// move 2 per frame.
						CurrSpeed += (TargetSpeed/ShifterSpeed);
				}
				if (CurrSpeed > TargetSpeed)
				{
						CurrSpeed -= (TargetSpeed/ShifterSpeed);
				}
				WindMain = CurrSpeed;
		}		IEnumerator WindChangerTimer(float WaitTimest)
		{
				float TempSpeed = Random.Range(MinSpeed,MaxSpeed);
				// The sound is chosen before TargetSpeed is overwritten, so it compares against
				// the previous target.
				if (TempSpeed >= TargetSpeed)
				{
						Trackingtong.PlayOneShotOnSecondary(UppingWindSound);
				}
				else
				{
						Trackingtong.PlayOneShotOnSecondary(LowingWindSound);
				}
				TargetSpeed = TempSpeed;
				ShifterSpeed = Random.Range(MinShifter,MaxShifter);
				yield return new WaitForSeconds(WaitTimest);
				// Each run starts the next after its wait, giving an endless chain of speed
				// changes.
				StartCoroutine(WindChangerTimer(Random.Range(MinTime,MaxTime)));
		}
}
