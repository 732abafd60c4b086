using UnityEngine;
using System.Collections;

/// <summary>
/// One-shot trigger that raises and/or lowers a gate through TriggerGatesScript flags, then plays
/// the impact sound and dust after a descent.
/// </summary>
public class TriggerGateShutterTrigger : MonoBehaviour 
{
	// Scriptable Gate Objector
	public TriggerGatesScript Gate;
	
	// Gameobject that owns the gate
	public GameObject Gater;
	
	// True if Lowers the Gate
	public bool Shuts;
	
	// True if Raises the Gate
	public bool Opens;
	
	// How long does it take to go down?
	public float DescendTime;
	
	// How long does it take to go up?
	public float AscendTime;
	
	// Sound reproduced when gates close
	public AudioClip ShuttingBoom;
	
	// Gates Ascend before falling down
	public IEnumerator AscendingGate ()
	{
		// First the Gate rises
		Gate.Rising = true;
		
		// Wait for X seconds while it rises
		yield return new WaitForSeconds(AscendTime);
		
		// Stopping Rise to fall
		Gate.Rising = false;
		
		// Back to before cycle position to reset final position read
		Gate.PrePos = Gate.CurPos;
	}
	
	// Gates fall down until hits the floor in X seconds
	public IEnumerator DescendingGate ()
	{
		// First the Gate falls
		Gate.Falling = true;
		
		// Wait for X seconds while it falls
		yield return new WaitForSeconds(DescendTime);
		
		// Stopping descend
		Gate.Falling = false;
		
		// Back to before cycle position to reset final position read
		Gate.PrePos = Gate.CurPos;
		
		// Playing smashing sound
		AudioSource.PlayClipAtPoint(ShuttingBoom, Gater.transform.position);
		
		// Calling dust burst
		Gate.DustItM();
	}
	
	
	// Adding trigger lighters
	void OnTriggerEnter (Collider Igger)
	{
		// Only objects tagged Player fire the gate.
		if (Igger.gameObject.tag == "Player")
		{
			// Deciding if game object is shutting down or not for use
			if (Shuts)
			{
				// calling Descending coroutine from start to end
				StartCoroutine(DescendingGate());
			}
				
			// Shuts and Opens are independent. With both set, both coroutines run at once and
			// Rising and Falling are true together.
			if (Opens)
			{
				// Calling ascending coroutine from start to end
				StartCoroutine(AscendingGate());
			}
			
			// Disabling collider for oneshot trigger
			collider.enabled = false;
		}
	}
	
	// Start method sets variables on run time
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}// End of Update Method
}// End of Script
