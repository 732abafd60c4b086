/*
 * Starts or stops the attached particle system depending on whether the player lies inside a band
 * around this object: Vertical tests only Y within ±OffsetY, Horizontal only X within ±OffsetX,
 * and InsideBox both. Update keeps asking PlayerTrackingFunctions for the player until it gets
 * one, then runs the chosen test each frame and passes the result to ParticlesHandlerM.
 */
using UnityEngine;

public class ParticlesAblerOnDist : MonoBehaviour {

	public enum DetectionTypes {Vertical,Horizontal,InsideBox}
	public DetectionTypes DetectType= DetectionTypes.Vertical;

	public float OffsetX;
	public float OffsetY;

                 // Player Tracking
    GameObject PlayerS;
    PlayerTrackingFunctions Trackingtong= new PlayerTrackingFunctions();


	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        // No test runs in a frame where the player is still unknown, so the particles keep
        // whatever state they had.
        if(PlayerS==null)
            {
        PlayerS=Trackingtong.PlayerFindingMethod(PlayerS);
            }
        else
            {
		switch(DetectType)
		{
		case DetectionTypes.Horizontal:
				ParticlesHandlerM(HorizontalDetekM());
			break;

		case DetectionTypes.Vertical:

				ParticlesHandlerM(VerticalDetekM());
			
			break;

		case DetectionTypes.InsideBox:

				ParticlesHandlerM(BoxDetekM());

			break;
		}
	}
	}

	private void ParticlesHandlerM(bool InBounds)
	{
        if(InBounds==false)
            {
            if(particleSystem.isPlaying)
                {particleSystem.Stop();
                // Clearing removes particles already emitted, so the effect vanishes at once
                // instead of fading out.
                particleSystem.Clear();
                }
            }
        if(InBounds==true)
            {
            if(!particleSystem.isPlaying)
                {
                particleSystem.Play();
                }
            }
	}
  
	private bool BoxDetekM()
	{
        if (PlayerS.transform.position.x >= this.transform.position.x - OffsetX)
            {
                if (PlayerS.transform.position.x <= this.transform.position.x + OffsetX)
                    {
                    if (PlayerS.transform.position.y >= this.transform.position.y - OffsetY)
                        {
                            if (PlayerS.transform.position.y <= this.transform.position.y + OffsetY)
                                {return true;}
                        }
                    
                    }
            }

         return false;
	}

	/// <summary>
	/// Bounds are inclusive: with this object at y=5 and OffsetY 2, a player at 7 is inside and at
	/// 7.1 is outside.
	/// </summary>
	private bool VerticalDetekM()
	{
        if (PlayerS.transform.position.y >= this.transform.position.y - OffsetY)
			{
                if (PlayerS.transform.position.y <= this.transform.position.y + OffsetY)
					{return true;}
			}

		return false;
	}

	private bool HorizontalDetekM()
	{
        if (PlayerS.transform.position.x >= this.transform.position.x - OffsetX)
            {
                if (PlayerS.transform.position.x <= this.transform.position.x + OffsetX)
                    {
                            return true;
                    }
            }

        return false;
	}

}
