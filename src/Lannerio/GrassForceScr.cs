/*
 * Shoves this rigidbody away from the player: an impulse on entry scaled by the player's squared
 * speed, and a constant impulse every physics step while the player stays inside. With Normalizer
 * set, FixedUpdate pulls it back toward its start position and rotation, and presses it down when
 * it is above its start height.
 */
using UnityEngine;

public class GrassForceScr : MonoBehaviour {

    public float ForceDampener;
    public bool Normalizer;
    private Vector3 ReturnVector;
    private Vector3 ReturnRotter;
    public float ReturnForce;

    public float ConstantForcer;
    private bool PlayerOn;

    private PlayerTrackingFunctions Trackintong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerOn = true;
            // For example, player speed 3 gives sqrMagnitude 9, and ForceDampener 0.1 gives an
            // impulse of 0.9 directed from the player toward this object.
            rigidbody.AddForce((this.transform.position-Detektor.gameObject.transform.position).normalized*((Detektor.gameObject.rigidbody.velocity.sqrMagnitude*ForceDampener)), ForceMode.Impulse);
        }
            
        
    }
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // Each physics step spent in contact adds ConstantForcer*ForceDampener along the
            // player-to-object direction.
            rigidbody.AddForce((this.transform.position - Detektor.gameObject.transform.position).normalized*(ConstantForcer*ForceDampener), ForceMode.Impulse);
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
            PlayerOn = false;
    }

	void Start () {
        if (Normalizer)
        {
            // The rest pose is recorded only when Normalizer is set, because only FixedUpdate's
            // Normalizer branch reads it.
            ReturnVector = this.transform.position;
            ReturnRotter = this.transform.rotation.eulerAngles;
        }
	}
	
    void FixedUpdate()
    {

        if (Normalizer)
        {
            // Both branches apply the same pull toward the rest point. Being exactly at the rest x
            // skips it, even when y or z differ.
            if (this.transform.position.x < ReturnVector.x)
                rigidbody.AddForce((ReturnVector - this.transform.position).normalized * ReturnForce, ForceMode.Acceleration);
            else if (this.transform.position.x > ReturnVector.x)
                rigidbody.AddForce((ReturnVector - this.transform.position).normalized * ReturnForce, ForceMode.Acceleration);

           // A z angle in (0,180) uses the difference from the rest rotation. A z angle in
           // [180,360) uses the sum instead.
           if(this.transform.rotation.eulerAngles.z>0 && this.transform.rotation.eulerAngles.z < 180)
           {
               rigidbody.AddTorque((ReturnRotter - this.transform.rotation.eulerAngles).normalized * ReturnForce, ForceMode.Acceleration);
           }
           else if (this.transform.rotation.eulerAngles.z < 360)
           {
               if(this.transform.rotation.eulerAngles.z >= 180)
               {
               rigidbody.AddTorque((ReturnRotter + this.transform.rotation.eulerAngles).normalized * ReturnForce, ForceMode.Acceleration);
               }
           }
            // Only pushes down. Nothing pulls the object back up when it sits below its start
            // height.
            if (this.transform.position.y > ReturnVector.y)
                rigidbody.AddForce(Vector3.down * ReturnForce, ForceMode.Acceleration);
        }
    }
}
