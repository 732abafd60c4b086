/*
 * Moves a cloud back and forth between MinX and MaxX at MoveSpeed units per second.
 */
using UnityEngine;

public class CloudsMovementScript : MonoBehaviour
{
    public float DistanceDiff;
    float IniPos;
    public float MinX;
    public float MaxX;
    public float MoveSpeed;
    public bool Righty;
    public bool Lefty;
    void Start()
    {
    
    }

    void Update()
    {
      // Direction only changes once the cloud has passed a bound. Inside the range it keeps its
      // last direction, so if neither flag is set it does not move.
      if(transform.position.x<MinX){
       Lefty=false;
       Righty=true;
      }
    
      if(transform.position.x>MaxX){
       Lefty=true;
       Righty=false;
      }
    
      if(Righty){
       transform.Translate(Vector3.right*Time.deltaTime*MoveSpeed);
      }
      if(Lefty){
       transform.Translate(Vector3.left*Time.deltaTime*MoveSpeed);
      }
    
    }
}
