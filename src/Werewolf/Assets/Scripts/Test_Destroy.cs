using UnityEngine;
using System.Collections;

public class Test_Destroy : MonoBehaviour 
{
	public Explore_Movement Vuelve;
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

	private IEnumerator Destroyer()
	{
		yield return new WaitForSeconds(1f);
		ObjectPool.Recycle<Test_Destroy>(this);
	}

	private void OnMouseDown()
	{
		// The player state resets at once on click. The object goes back to the pool one second
		// later.
		Vuelve.Over_State = Explore_Movement.Player_States.Exploring;
		StartCoroutine(Destroyer());
	}
}
