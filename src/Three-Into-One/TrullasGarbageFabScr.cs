using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pooled debris. [0] kill time, [1]/[2] life range, [3]/[4] impulse range, [5]/[6] scale range,
/// [7] squared-speed threshold (4 means speed 2), [8] damping rate, [9] bounces left, [10]/[11]
/// bounce range, [12] kept bounce fraction. [9] is a float decremented while above 0, so 2.3 gives
/// three bounces.
/// </summary>
public class TrullasGarbageFabScr : MonoBehaviour
{
	// Directions where garbage falls, left or right
	public enum Dirs
	{
		Left,
		Right,
		Both,
	};
	
	// Direction Chooser
	public Dirs Direction;

	// To contain variables
	public List<FloatsBuilder> Values = new List<FloatsBuilder>(); 
	
	// On impact, the thrash falls to the floor
	void OnCollisionEnter (Collision Colls)
	{
		// Checking if it has bounce time left, subracting one time at a time, with the begining of its life cycle
		if (Values[9].ParamValue > 0)
		{
			// Make replication Velocty
			Vector3 Veloster = rigidbody.velocity;
			
			// Making reflecting force unit vector from first contact angle
			Veloster = Vector3.Reflect(Veloster, Colls.contacts[0].normal);
			
			// Letting it bounce more gentle
			rigidbody.velocity = Vector3.Lerp(Vector3.zero, Veloster, Values[12].ParamValue);
			
			// Subracting 1 life one time at a time
			Values[9].ParamValue --;
		}
	}// End of OnCollisionEnter Method
	
	// On stay, it starts to slow down at different time based on the situation it finds itself to
	void OnCollisionStay (Collision Colls)
	{
		// If magnitude is higher than normal springiness, reduce it
		if (rigidbody.velocity.sqrMagnitude >= Values[7].ParamValue)
		{
			// Lerping velocity down to 0
			rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, Vector3.zero, Values[8].ParamValue * Time.deltaTime);
		}
	}// End of OnCollisionStay Method
	
	//On enable, the thrash is being reproduced in a random range in an array of thrash, this class get ennabled and new values are loaded
	void OnEnable ()
	{
		// Making initial ammount of jumps
		Values[9].ParamValue = Random.Range(Values[10].ParamValue, Values[11].ParamValue);
		
		//Making random scale to variate falling garbage reproduction
		float Scalex = Random.Range(Values[5].ParamValue, Values[6].ParamValue);
		// Uniform scale keeps the debris proportions.
		transform.localScale = new Vector3(Scalex, Scalex, Scalex);
		
		//Making randomized rotation
		transform.rotation = Quaternion.Euler(0.0f, 0.0f, Random.Range(0.0f, 360.0f));
		
		// Making random force at direction based on params
		Scalex = Random.Range(Values[3].ParamValue, Values[4].ParamValue);
		
		// Direction Force container
		Vector3 DirForce = Vector3.zero;
		
		// Direction switcher
		switch(Direction)
		{
			// x picks the side and y is always upward. The vector is not normalized, so the
			// impulse length ranges up to about 1.41 times Scalex.
			case Dirs.Left:
				
				// Random Left positioner
				DirForce = new Vector3(Random.Range(-1.0f, 0.0f), Random.Range(0.0f, 1.0f), 0);
				break;
			
			case Dirs.Right:
				
				// Random Right positioner
				DirForce = new Vector3(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), 0);
				break;
			
			case Dirs.Both:
				
				// Normal implosion container then falling to the floor
				DirForce = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(0.0f, 1.0f), 0);
				break;
		}
		
		// Adding Force to it to thrash trail
		rigidbody.AddForce(DirForce * Scalex, ForceMode.Impulse);
		
		// Making cycle final time till kill
		Values[0].ParamValue = Time.time + Random.Range(Values[1].ParamValue, Values[2].ParamValue);
	}// End of OnEnable Method
	
	// Killing after lifecycle time ends
	void Update ()
	{
		// The object goes back to the pool here. OnEnable re-rolls every value when it is reused.
		if (Time.time > Values[0].ParamValue)
		{
			// Just to kill it and recycle it to object pool
			ObjectPool.Recycle<Transform>(this.transform);
		}
	}// End of Update Method
}// End of Script
