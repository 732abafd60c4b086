/*
 * Particles hitting the object named Mr Handy zero its CandleLifeTime.
 */
using UnityEngine;

public class avidBlowirParticlesScript : MonoBehaviour
{



  void OnParticleCollision(GameObject Other)
  {
    if (Other.name == "Mr Handy")
    {
      Other.GetComponent<MrHandyCharacterScript>().CandleLifeTime = 0;
    }
  }
}
