using UnityEngine;

public class FinalTimsScr : MonoBehaviour
{
	
	public float MoveSpeed;
	public float TargetX;

	void Start () {
	
	}

	void Update ()
	{
		// Once at or past TargetX, control passes to TheTimsAnimsScr and this script disables
		// itself, so Update stops.
		if (transform.position.x >= TargetX) //ONCE YOOOUUU HIITS LA TARGETO
		{
			GetComponent<TheTimsAnimsScr>().enabled = true; //BRIAHN O GUMM
			enabled = false;
		}
		else
		{
		transform.Translate(Vector3.right * MoveSpeed * Time.deltaTime); //ON ON ON ON ON
		}
	}
}
