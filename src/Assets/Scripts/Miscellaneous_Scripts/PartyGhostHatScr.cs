/*
 * Drives a hat that sits on a party ghost, can be knocked off by a sling stone, and drops when the
 * ghost dies. CurrState selects both the per-frame work in Update and how collisions are handled;
 * this class itself moves only between OnTop, Grounded and Done. Each frame Update toggles the
 * collider anchors to match the sprite flip, applies rigidbody constraints and checks the ghost's
 * HP before running the state's method. The ghost's EnemyHealthPointsScript is made sad when the
 * hat is knocked off and happy when it lands back.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartyGhostHatScr : MonoBehaviour {

	public GameObject PartyGhost;
	private tk2dSprite GhostSpritter;
	private EnemyHealthPointsScript GhostScr;

	[SerializeField]
	private tk2dSprite Spritter;


	public GameObject NormalCollsAnchor;
	public GameObject InvertedCollsAnchor;
	private Vector3 NormalCollsPos;
	private Vector3 InvertedCollsPos;

	public float LandingOffset;

    public string[] HatSpriteNames;
    public int CurrHat;


	public int DoneLayer;


	public enum Staters {OnTop, Falling,Grounded,BeingBrought,Done}
	public Staters CurrState= Staters.OnTop; 

	private bool TouchedDown;


	GameObject Stone;

	private bool Setted=false;


	public List<OffsetVectorOnSpriteBuilder>Offsets= new List<OffsetVectorOnSpriteBuilder>();



	private void OnCollisionEnter( Collision Detektor)
	{
		switch(CurrState)
		{
            case Staters.Falling:
					if(Detektor.gameObject.GetComponent<SlingStoneScr>())
						{
						// The stone's velocity is read before the stone is recycled and becomes
						// the impulse on the hat.
						BlownAwayM(Detektor.rigidbody.velocity);
						Stone=Detektor.gameObject;
						ObjectPool.Recycle<Transform>(Detektor.gameObject.transform);
						}
		
			break;

		case Staters.OnTop:
                    if(Detektor.gameObject.GetComponent<SlingStoneScr>())
                    {
                        BlownAwayM(Detektor.rigidbody.velocity);
                        Stone=Detektor.gameObject;
                        ObjectPool.Recycle<Transform>(Detektor.gameObject.transform);
                    }

                    break;

		case Staters.BeingBrought:
						if(Detektor.gameObject.GetComponent<SlingStoneScr>())
						{
						ObjectPool.Recycle<Transform>(Detektor.gameObject.transform);
						}
            break;

	
		case Staters.Grounded:
				// Any contact while Grounded kills linear velocity; touching an object tagged
				// Floor also stops spin and turns gravity off so the hat rests there.
				rigidbody.velocity=Vector3.zero;
				if(Detektor.gameObject.tag=="Floor")
					{
					rigidbody.angularVelocity=Vector3.zero;
					rigidbody.useGravity=false;
					}
		
		break;

		case Staters.Done:
				if(Detektor.gameObject.tag=="Floor")
					{
					rigidbody.velocity=Vector3.zero;
					rigidbody.useGravity=false;
					}
			break;

		}
	}


	void BlownAwayM(Vector3 Force)
	 {
        // State becomes Grounded straight away, so collisions during the flight already use the
        // Grounded handling.
        CurrState=Staters.Grounded;
		rigidbody.velocity=Vector3.zero;

		// Velocity is zeroed first so the impulse alone decides the flight; with ForceMode.Impulse
		// the velocity change is Force divided by the rigidbody's mass.
		rigidbody.AddForce(Force,ForceMode.Impulse);
		rigidbody.useGravity=true;

		
		GhostScr.MakePartyGhostSadM();
	}

    private void OnEnable()
    {

        NormalCollsPos = NormalCollsAnchor.transform.localPosition;
        InvertedCollsPos = InvertedCollsAnchor.transform.localPosition;

		

		GhostSpritter=PartyGhost.GetComponent<tk2dSprite>();
		GhostScr=PartyGhost.GetComponent<EnemyHealthPointsScript>();


		// Runs on the first enable only; Counter is read before the loop, so entries appended here
		// are not copied again and three entries become six.
		if(!Setted)
			{
			for(int Counter=Offsets.Count,I=0;I<Counter;I++)
				{
				Offsets.Add(new OffsetVectorOnSpriteBuilder(Offsets[I],true));
				}
                Setted = true;
            }
        // Integer Random.Range excludes the upper bound, so any index of HatSpriteNames can be
        // picked; the array must not be empty.
        CurrHat = Random.Range(0, HatSpriteNames.Length);
        Spritter.SetSprite(HatSpriteNames[CurrHat]);
        CurrState=Staters.OnTop;
    }




    private void Update()
	{
		CollsAnchorAblerM();


		ConstraintHandlerM();
        DeathDetectM();
		switch(CurrState)
		{
		case Staters.OnTop:
			OnTopFollowM();
			break;
		case Staters.Falling:
			FallingM();
			break;
		case Staters.Grounded:
			break;
		case Staters.BeingBrought:
			transform.rotation=Quaternion.Euler(Vector3.zero);
			break;
                
			case Staters.Done:
			DoneM();
			break;

		}
	}

	void DoneM()
	{
		if(gameObject.layer!=DoneLayer)
			{
			gameObject.layer=DoneLayer;
			}
		if(NormalCollsAnchor.activeInHierarchy&&NormalCollsAnchor.transform.localPosition!=NormalCollsPos)
			{
			NormalCollsAnchor.transform.localPosition=NormalCollsPos;
			}
		if(InvertedCollsAnchor.activeInHierarchy&&InvertedCollsAnchor.transform.localPosition!=InvertedCollsPos)
			{
			InvertedCollsAnchor.transform.localPosition=InvertedCollsPos;
			}
		
	}

	void ConstraintHandlerM()
	{
		// Outside Grounded and Done the hat may only move in X and Y and rotate about Z.
		if(CurrState!=Staters.Grounded&&CurrState!=Staters.Done)
		{rigidbody.constraints=RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezePositionZ;}

		else if (TouchedDown)
			{
			rigidbody.velocity=Vector3.zero;
			rigidbody.constraints=RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionY;
			}
		}

	void GroundedM()
	{
		
	}

    void DeathDetectM()
        {
        if (GhostScr.HP <= 0&&CurrState!=Staters.Done)
            {
			rigidbody.velocity=Vector3.zero;
			rigidbody.drag=0f;
            rigidbody.useGravity = true;

			// Starts the drop with half of gravity's Y as downward speed, e.g. -4.905 with gravity
			// -9.81; the Done check makes this run once.
			rigidbody.velocity= new Vector3(0f,Physics.gravity.y*0.5f,0f);
            CurrState = Staters.Done;
            }
         
        }



	void CollsAnchorAblerM()
		{
		if(Spritter.FlipX)
			{
			NormalCollsAnchor.SetActive(false);
			InvertedCollsAnchor.SetActive(true);
			}
		else
			{
			NormalCollsAnchor.SetActive(true);
			InvertedCollsAnchor.SetActive(false);
			}

		}




	void FallingM()
	{
		float Distance=0f;
		float Threshold=0f;

        Threshold = LandingOffset;
        Distance = Vector3.Distance(transform.position, PartyGhost.transform.position);


		// Landing snaps the hat upright, stops its motion and gravity, and returns it to OnTop.
		if (Distance <= Threshold)
			{
				rigidbody.useGravity=false;
			rigidbody.velocity=Vector3.zero;
			rigidbody.angularVelocity=Vector3.zero;
			transform.rotation=Quaternion.Euler(Vector3.zero);
			GhostScr.MakePartyGhostHappyM();

				CurrState = Staters.OnTop;
			}
	}
	


     void OnTopFollowM()
        {

		if (GhostSpritter!=null)
			{
            foreach (OffsetVectorOnSpriteBuilder scroller in Offsets)
				{
                // The first Offsets entry whose SpriteName equals the ghost's current sprite name
                // is used; if none matches, the hat does not move this frame.
                if (GhostSpritter.CurrentSprite.name == scroller.SpriteName)
					{
                    // Sprite names containing " L " or " R " fix the flip; other sprites follow
                    // GhostScr.PlayerLeft instead.
                    if (GhostSpritter.CurrentSprite.name.Contains(" L "))
						{
						Spritter.FlipX=false;
                        transform.position = PartyGhost.transform.position + scroller.OffsetForSprite;
						}
                    else if (GhostSpritter.CurrentSprite.name.Contains(" R "))
						{
						Spritter.FlipX=true;
                        transform.position = PartyGhost.transform.position + scroller.OffsetForSprite;
						}
					else
						{
						if(GhostScr.PlayerLeft)
							{
							Spritter.FlipX=true;
                            transform.position = PartyGhost.transform.position + scroller.OffsetForSprite;
                            }
						else
							{
							Spritter.FlipX=false;
                            // Facing the other way mirrors only X: an offset of (0.3, 1, 0)
                            // becomes (-0.3, 1, 0).
                            transform.position = PartyGhost.transform.position + new Vector3(-scroller.OffsetForSprite.x, scroller.OffsetForSprite.y, scroller.OffsetForSprite.z);
                            }
						}
					break;
					}
				}
			}
        }



}
