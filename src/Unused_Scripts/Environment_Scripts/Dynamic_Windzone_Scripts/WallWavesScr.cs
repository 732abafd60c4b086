using UnityEngine;

//Little operational update. Final Wall Wave version

public class WallWavesScr : MonoBehaviour
{
		//This class is basically a Controller. The 8 "Plane" GameObjects get controlled by this class and shaped in a way to form a wall of huge waves.
		public GameObject[] Lines; //Childs, Planes making up the 4 Waves.
		
		//Alpha Logic Variables
		public float MinAlpha;
		public float MaxAlpha;
		private float AlphaHolder;
		
		//Size Logic Variables
		private Vector3 SizeHolder;
		private float DistHolder;
		private float WidthHolder;
		private float HeighHolder;
		
		//Landing and Taking off Variables
		public float MinGrowSpeed;
		public float MaxGrowSpeed;
		private float GrowSpeed; //Speed of alterations, same applies to all types of alterations
		
		//Min and Max Variables
		public float MinWidth;
		public float MaxWidth;
		private float TargetWidth;
		public float MinHeight;
		public float MaxHeight;
		private float TargetHeigh;
		
		//Color Variables
		public Color[] LineColors; //Colors the waves can take
		
		//Hiding in the Far Away Variables
		public float MaxAllowedSize; //Max SIZE before it gets destroyed
		
		//State Variables
		public enum Staters {Growing, Fading}; //Process Restrictions. Management Restrictions
		public Staters CurrState;
		
		//Timer Variables
		private float BlinkerTimer;
		
		//Getting code started
		void OnEnable()
		{
				AlphaHolder = Random.Range(MinAlpha,MaxAlpha);
				SizeHolder = Vector3.zero;
				// Lines must hold at least 8 entries: FarAwayM and SizeCheckerM index up to
				// Lines[7].
				MakeLinesSizes(SizeHolder);
				DistHolder = 0f;
				WidthHolder = 0f;
				HeighHolder = 0f;
				TargetWidth = Random.Range(MinWidth,MaxWidth);
				TargetHeigh = Random.Range(MinHeight,MaxHeight);
				GrowSpeed = Random.Range(MinGrowSpeed,MaxGrowSpeed);
				CurrState = Staters.Growing;
		}
		
		//The Controller that manages everything
		void Update()
		{
				// Colour flicker runs in both states, so the fade in Reducer is applied through
				// the next colour change.
				ColorChangingM();//Colors Method
				
				switch(CurrState)
				{
						case Staters.Growing:
							AdderM(); //Distance and Size setter
							FarAwayM();//Distance formula
							SizerM(); //Higher and Wider Formula
							// Only the Growing state checks size, so once Fading starts it never
							// returns to Growing until the object is enabled again.
							SizeCheckerM(); //Checks size and changes state
						break;
						case Staters.Fading: //Different process and restrictions
							Reducer(); //Distance and Size
							FarAwayM(); //Distance Formula
							SizerM(); //Height and Width
						break;
				}
		}
		//Method made in an extra To Avoid Reduntant Loops after its triggered (Because when falling back, this condition would still be met)
		void SizeCheckerM()//Checks size and trips state to let it know its time to fall back
		{
				// Every line shares one scale, so Lines[7] scale z equals DistHolder; any line
				// would give the same test.
				if (Lines[7].transform.localScale.z > MaxAllowedSize)
				{
						CurrState = Staters.Fading;//Lets the Controller know its time to shrink
				}
		}
		void SizerM() //Sets the size of all the 8 planes forming 2 triangular waves
		{
				SizeHolder = new Vector3(WidthHolder,HeighHolder,DistHolder);//Makes a SizeHolder to avoid unnecesary complications in code (its to reebamble the parameters of Size into a transform for the next method)
				MakeLinesSizes(SizeHolder); //Method that applies a scalar to a Vector with 3 Values
		}
		void FarAwayM() //Controls Distancing and diplacing the 8 Planes of the 2 Waves by 45 degrees
		{
				// Distance and speeds are added once per frame with no Time.deltaTime, so growth
				// depends on frame rate.
				Lines[0].transform.localPosition = PushInDirectionM(new Vector3(-1f,0f,0f));
				Lines[1].transform.localPosition = PushInDirectionM(new Vector3(1f,0f,0f));
				Lines[2].transform.localPosition = PushInDirectionM(new Vector3(0f,0f,-1f));
				Lines[3].transform.localPosition = PushInDirectionM(new Vector3(0f,0f,1f));
				// Diagonal planes use 0.75 per axis: with DistHolder 10, Lines[4] sits at (7.5, 0,
				// 7.5).
				Lines[4].transform.localPosition = PushInDirectionM(new Vector3(0.75f,0f,0.75f));
				Lines[5].transform.localPosition = PushInDirectionM(new Vector3(-0.75f,0f,0.75f));
				Lines[6].transform.localPosition = PushInDirectionM(new Vector3(0.75f,0f,-0.75f));
				Lines[7].transform.localPosition = PushInDirectionM(new Vector3(-0.75f,0f,-0.75f));
		}
		Vector3 PushInDirectionM(Vector3 PushDir) //Gets pushed in the direction passed, will return the modified Local Position to be apllied
		{
				Vector3 NewPos = new Vector3(); //Sets 3 free float parameteres so it doesnt only return the Unity.Vector3 passed
				NewPos += PushDir * DistHolder;//Increases the other sides of the transform depending on the distance 
				return NewPos;
		}
		void AdderM() //Controls the growth in increasing size and distance
		{
				DistHolder += GrowSpeed;//Always applied, will stop changing when controller changes state
				// Height and width stop at their random targets while distance keeps growing until
				// SizeCheckerM switches state.
				if (HeighHolder < TargetHeigh) //Checks if height of planes is lower than the random target that garantees a random amount of movement the height will have
				{
						//If yes, height tallens
						HeighHolder += GrowSpeed;
				}
				if (WidthHolder < TargetWidth) //Same as above but for width
				{
						WidthHolder += GrowSpeed;
				}
		}
		void Reducer() //Same as AdderM () but inverted
		{
				DistHolder -= GrowSpeed;
				// Height and width only step while above zero, so they can end up to one GrowSpeed
				// below zero, e.g. 0.3 minus 0.5 gives -0.2.
				if (HeighHolder > 0f)
				{
						HeighHolder -= GrowSpeed;
				}
				if (WidthHolder > 0f)
				{
						WidthHolder -= GrowSpeed;
				}
				// Alpha drops 0.15 times as fast as size: alpha 0.6 with GrowSpeed 0.5 falls 0.075
				// per frame and reaches zero in 8 frames.
				AlphaHolder -= GrowSpeed * 0.15f;//Additional method in the reducer that applies the fade into nothingness of the wall
				if (AlphaHolder <= 0f)
				{
						ObjectPool.Recycle(transform); //If the wall is entinvisble it recycles this object
				}
		}
		void MakeLinesSizes(Vector3 MakeSize) //Set all 8 Planes in a given size that for one results in a 4 Triangle Wall
		{
				for (int i = 0;i < Lines.Length;i++)
				{
						Lines[i].transform.localScale = MakeSize; //Applys a scale given in a parameter
				}
		}
		void ColorChangingM() //Changes color at random and sets the alpha
		{
				float CurrTimer2 = Time.time; //Finds CurrentTiem for a Condition in the IF clause scopes of this method
				// BlinkerTimer only moves when the colour changes, so a repeated colour is retried
				// on the next frame.
				if (CurrTimer2 > BlinkerTimer) //Sees if time is met
				{
						// The result indexes LineColors, so it must fall within 0 to
						// LineColors.Length - 1.
						int Ranger = Trackingtong.RandomizerMethod(LineColors.Length,0,LineColors.Length * 1000,0);//Mini multiplications so it doesnt by the time it blinks it just happens to be the same color
						Color NewColor = LineColors[Ranger]; //Takes that random number to index out one of the collors out of the collection
						NewColor.a = AlphaHolder; //Sets the alpha color
						
						// All lines share one colour, so the last line stands for the whole set.
						if (Lines[Lines.Length - 1].renderer.material.color != NewColor) //Checks if the last waves planes's color are the same as the new color generated
						{
								for (int i = 0;i < Lines.Length;i++)
								{
										Lines[i].renderer.material.color = NewColor;//Sets the color
								}
								BlinkerTimer = CurrTimer2 + 0.05f;//Sets the Timer
						}
				}
		}
		PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions(); //Player Tracking Finction {Merely the randomizer my purpose as I dont have any other use for it in this class}
}
