using UnityEngine;

/// <summary>
/// Moves the gate while Rising or Falling is set, and plays its AudioSource while its height
/// differs from PrePos.
/// </summary>
public class TriggerGatesScript : MonoBehaviour {
	
	// How fast the gate moves
	public float MovementSpeed;
	
	// Getting current position
	public float CurPos;
	
	// Getting previous position to know if object is  moving 
	public float PrePos;
	
	// Booleans indicating if gate goes up
	public bool Rising;

	// Booleans indicating if gate falls
	public bool Falling;
	
	// Indicating Gate's AudioSource
	public AudioSource AuPlayer;
	
	// Offset to the Left and Right from gates Center
	public float DustOffsetX;
	
	// Objects that shoot up dust when gates fall
	public Component LeftDust;
	public Component RightDust;
	
	// Setting current position as previous one and call audioplayer indicator
	void Start ()
	{
		// Setting values when Start
		CurPos = transform.position.y;
		// Matching PrePos keeps the audio silent until the gate first moves.
		PrePos = CurPos;
		
		// Recognizing Game Object's Audiosource
		AuPlayer = GetComponent<AudioSource>();

		// Setting Dust Object Pools
		ObjectPool.CreatePool<Component>(LeftDust);
		// Both dust pools are made here, and DustItM spawns from them.
		ObjectPool.CreatePool<Component>(RightDust);
	}// End of Start Method
	
	// Moving up and down and finding out CurPos to play audio if needed
	void Update ()
	{
		// Moving Up
		if (Rising)
		{
			// World space keeps travel vertical even if the gate is rotated. Speed 2 for 1.5 s
			// rises 3 units.
			transform.Translate(Vector3.up * MovementSpeed * Time.deltaTime, Space.World);
		}
		
		// Moving Down
		if (Falling)
		{
			// If Rising and Falling are both set, the two moves cancel.
			transform.Translate(Vector3.down * MovementSpeed * Time.deltaTime, Space.World);
		}
		
		// Finding if gate has moved, if gate moved, play audio
		CurPos = transform.position.y;
		
		// Playing Audio ascending and audio descending audios if it is requested
		if (PrePos != CurPos && !AuPlayer.isPlaying)
		{
			// PrePos is reset to CurPos only when a shutter coroutine ends, so the sound lasts the
			// whole move. The isPlaying check stops it restarting every frame.
			AuPlayer.Play();
		}
		
		// Exact float equality: it holds only once PrePos has been reset or while the gate has not
		// moved.
		if (PrePos == CurPos)
		{
			AuPlayer.Stop();
		}
		
	}// End of Update Method
	
	// Dusting itself at the bottom when falling down
	public void DustItM()
	{
		// Dust sits 0.05 above the collider's bottom at ±DustOffsetX from center, nudged 0.001
		// toward -z.
		ObjectPool.Spawn(LeftDust, new Vector3(-DustOffsetX + transform.position.x, collider.bounds.min.y + 0.05f, transform.position.z - 0.001f));
		ObjectPool.Spawn(RightDust, new Vector3(DustOffsetX + transform.position.x, collider.bounds.min.y + 0.05f, transform.position.z - 0.001f));
	}// End of Dusting it Method
}// End of Script
