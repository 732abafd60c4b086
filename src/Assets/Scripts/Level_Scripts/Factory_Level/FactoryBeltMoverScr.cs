using UnityEngine;

public class FactoryBeltMoverScr : MonoBehaviour {

	//VARIABLES
	public float MoveSpeed;
	//VARIABLES


	//FINIS TRIGGER METHOD
	void OnTriggerStay(Collider Detektor){

		if(Detektor.gameObject.tag == "Player"){

			// Runs every physics step while the player overlaps, so deltaTime here is the fixed
			// step; Translate pushes along the player's own right axis.
			Detektor.gameObject.transform.Translate(Vector3.right * MoveSpeed * Time.deltaTime);

		}//FIN IF

	}//FIN TRIGGER METHOD

	void Start(){
	}//FIN Start

	void Update(){
	}//FIN Update
}//FIN CLASS
