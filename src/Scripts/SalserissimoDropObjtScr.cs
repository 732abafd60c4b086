/*
 * Drives a dropped item that swings around RottAnchor while in Hanging. The swing direction first
 * flips after half of Timer and then every full Timer, so the item sways evenly about its starting
 * angle. In Falling, the item returns to the pool once it drops below a height that depends on
 * Cauldroner. A Potion that touches a Floor trigger stops moving, is set upright and switches to
 * Fell, after which it follows a remembered lava platform's height.
 */
using UnityEngine;
using System.Collections;

public class SalserissimoDropObjtScr : MonoBehaviour {
	
	[SerializeField]
	GameObject RottAnchor;
	
	bool Lefter = false;
	
	[SerializeField]
	float Timer;
	
	[SerializeField]
	float RottSpeed;
	
	[SerializeField]
	Objects ObjectType;
	
	public enum DropperStates{
		Hanging,
		Falling,
		Fell,
	}
	
	public enum Objects{
		RedHotChilli,
		TearChilli,
		ZeusChilli,
		GhastlyChilli,
		CrownChilli,
		NoseChilli,
		Bomb,
		Potion,
	}
	
	public DropperStates CurrState;
	
	GameObject platObjt;
	
	public bool Cauldroner;
	
	void OnTriggerEnter(Collider Detektor){
		if(Detektor.tag == "Floor" && ObjectType == Objects.Potion){
			rigidbody.velocity = Vector3.zero;
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			transform.rotation = Quaternion.Euler(Vector3.zero);
			
			// Landing on a LavaPlatBeahaviour floor remembers that platform. Landing on any other
			// floor after one has been remembered snaps the item to 0.12 above it.
			if(Detektor.gameObject.GetComponent<LavaPlatBeahaviour>()){
				platObjt = Detektor.gameObject;
			}else if(platObjt != null){
				transform.position = new Vector3(transform.position.x, platObjt.transform.position.y + 0.12f, transform.position.z);
			}
			CurrState = DropperStates.Fell;
			
		}
	}
	
	void OnEnable(){
		
		// Each enable resets the rotation, tilted 45 degrees only for an object named Bomb, and
		// starts a new sway timer chain.
		if(transform.name == "Bomb"){
			transform.rotation = Quaternion.Euler(0,0,45);
		}else{
			transform.rotation = Quaternion.Euler(Vector3.zero);
		}
		
		StartCoroutine(FirstWaitet());
	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	
	void UberM(){
		switch(CurrState){
		case DropperStates.Hanging:
			HangingM();
			break;
		case DropperStates.Falling:
			FallingM();
			break;
		case DropperStates.Fell:
			FellM();
			break;
		}
	}
	
	void FellM(){
		if(platObjt != null){	
			// Each frame the item is held 0.172 above the remembered platform, so it rides along
			// as the platform moves. Without a platform it stays where it landed.
			transform.position = new Vector3(transform.position.x, platObjt.transform.position.y + 0.172f, transform.position.z);
		}
		
	}
	
	void FallingM(){
		switch(Cauldroner){
		case false:
			if(transform.position.y < 1){
				ObjectPool.Recycle<Transform>(transform);
			}
			break;
		case true:
			if(transform.position.y < -6f){
				ObjectPool.Recycle<Transform>(transform);
			}
			break;
		}
	}
	
	void HangingM(){
		switch(Lefter){
		case false:
			transform.RotateAround(RottAnchor.transform.position, Vector3.forward, -(RottSpeed * Time.deltaTime));
			break;
		case true:
			transform.RotateAround(RottAnchor.transform.position, Vector3.forward, (RottSpeed * Time.deltaTime));
			break;
		}
		
	}
	
	IEnumerator FirstWaitet(){
		yield return new WaitForSeconds(Timer / 2);
		Lefter = !Lefter;
		StartCoroutine(NormalWaiter());
	}
	
	/// <summary>
	/// The timer restarts itself after every wait, so the direction keeps flipping in every state,
	/// although only Hanging reads it.
	/// </summary>
	IEnumerator NormalWaiter(){
		yield return new WaitForSeconds(Timer);
		Lefter = !Lefter;
		StartCoroutine(NormalWaiter());
	}
}
