/*
 * Runs a key-locked gate. While the player is inside the trigger an action icon shows, and Return
 * or joystick button 2, pressed while grounded and exploring, either consumes an item with ItemID
 * 1 or, lacking one, opens a dialog. Using the key zeroes EvilLock's health, enables its
 * DeadEnemyScript and makes the gate unusable. Once EvilLock becomes null, OpenSesame writes 0 to
 * the PreftoMod key in PlayerPrefs, and Update slides the gate upward with a looping sound for
 * GateTime seconds.
 */
using UnityEngine;
using System.Collections;

public class GateEvilLock : MonoBehaviour {
	
	public string PreftoMod;
	public bool Useable = true;
	public bool PlayerOn;
	public bool PlayerHasKey;
	/// <summary>
	/// Limits key removal to the first matching item, even if the inventory holds several.
	/// </summary>
	private bool UsedKey;
	public GameObject EvilLock;
	public GameObject Gate;
	public float GateTime;
	public float GateSpeed;
	private bool GateMoving;
	public float PlayerOffsetX;
	public AudioClip GateMovingSound;
	public AudioClip KeyUsingSound;
	
	public GameObject PlayerP;
	public GameObject ActionIcon;
	/// <summary>
	/// Ensures OpenSesame is started only once after EvilLock is gone.
	/// </summary>
	private bool StartedMoving;
	
	private void OnTriggerEnter(Collider HeIsHere)
	{
	if(HeIsHere.gameObject.tag == "Player"){PlayerOn = true;}	
	}
	private void OnTriggerExit(Collider HeIsHere)
	{
	if(HeIsHere.gameObject.tag == "Player"){PlayerOn = false;}	
	}
	
	private IEnumerator OpenSesame()
	{
	PlayerPrefs.SetInt(PreftoMod,0);
	yield return new WaitForSeconds(GateTime);
	GateMoving = false;
	GetComponent<AudioSource>().Stop();
	}
	
	// Use this for initialization
	private void Start () 
	{
	// Looked up by name; Update retries while it is still null.
	PlayerP = GameObject.Find("Main Character(Clone)");
	PlayerHasKey = false;
	UsedKey = false;
	}
	
	// Update is called once per frame
	private void Update () 
	{
    if(PlayerP == null){PlayerP = GameObject.Find("Main Character(Clone)");}
		
    if (PlayerOn && Useable){
    if (!ActionIcon.activeInHierarchy){ActionIcon.SetActive(true);}}
    else{if (ActionIcon.activeInHierarchy){ActionIcon.SetActive(false);}}
		
    if (PlayerOn) 
    {
    if (Input.GetKeyDown (KeyCode.Return) || Input.GetButtonDown("joystick button 2"))
    {
    if (PlayerP.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring
        && PlayerP.GetComponent<Explore_Movement>().Exp_State == Explore_Movement.Exploring_States.Grounded && Useable)
    {
    // PlayerHasKey only returns to false when the inventory is empty.
    if(PlayerP.GetComponent<PlayerInventory>().Inventory.Count > 0)
    {
    for(int KeyChecker= 0;KeyChecker<PlayerP.GetComponent<PlayerInventory>().Inventory.Count;KeyChecker++)
    {
    if(PlayerP.GetComponent<PlayerInventory>().Inventory[KeyChecker].ItemID == 1 && !PlayerHasKey){PlayerHasKey = true;}
    }
    }
    if(PlayerP.GetComponent<PlayerInventory>().Inventory.Count <= 0){PlayerHasKey = false;}
    if(PlayerHasKey)
    {
   		for(int KeyRemove= 0;KeyRemove<PlayerP.GetComponent<PlayerInventory>().Inventory.Count;KeyRemove++)
    		{
    		if(PlayerP.GetComponent<PlayerInventory>().Inventory[KeyRemove].ItemID == 1 && !UsedKey)
    		{PlayerP.GetComponent<PlayerInventory>().Inventory.Remove(PlayerP.GetComponent<PlayerInventory>().Inventory[KeyRemove]);
    		UsedKey = true;
    		}
    		}
    		audio.PlayOneShot(KeyUsingSound);
    	    // Zeroing both health fields and swapping scripts hands the lock to its death
    	    // handling; the gate waits below for EvilLock to become null.
    	    EvilLock.GetComponent<EnemyHealthPointsScript>().AccesHp = 0;
		    EvilLock.GetComponent<EnemyHealthPointsScript>().HP = 0;
		    EvilLock.GetComponent<EnemyHealthPointsScript>().enabled = false;
		    EvilLock.GetComponent<DeadEnemyScript>().enabled = true;
		    Useable = false;
		    GateMoving = true;
    }
    if(!PlayerHasKey)
    	{
        // Without a key the player is locked into Interacting, the dialog is enabled and the
        // player is placed beside the gate.
        PlayerP.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
		GetComponent<DialogScript>().enabled = true;
		MakePlayerGotoPos(false);
    	}
    }

    	}}
    	
    	if(!Useable)
    	{
		ActionIcon.SetActive(false);
		collider.enabled = false;
		if(EvilLock == null && !StartedMoving) 
		{StartCoroutine(OpenSesame());
		 StartedMoving = true;}
		
		// GateMoving is cleared by OpenSesame after GateTime, so the gate rises GateSpeed times
		// GateTime units, for example 2 times 1.5 gives 3.
		if(GateMoving && StartedMoving)
		{
		Gate.transform.Translate(Vector3.up * GateSpeed * Time.deltaTime);
		if(!audio.isPlaying) 
			{
			audio.clip = GateMovingSound;
			audio.loop = true;
			GetComponent<AudioSource>().Play();
			}
		}
    	}
	}
	
    	private void MakePlayerGotoPos(bool Success)
    	{
    	// Only a player standing left of the gate is moved, to PlayerOffsetX left of it and facing
    	// right.
    	if(PlayerP.transform.position.x < transform.position.x)
    		{
    		PlayerP.transform.position= new Vector3(transform.position.x - PlayerOffsetX,PlayerP.transform.position.y,PlayerP.transform.position.z);
    		PlayerP.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
    		}
    	}
}
