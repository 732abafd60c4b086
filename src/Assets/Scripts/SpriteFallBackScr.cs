using UnityEngine;

public class SpriteFallBackScr : MonoBehaviour
{
	//--Armables--
	public float MaxSpeed;
	private float CurrSpeed;
	public float SpeedAdder;

	//-Engine Functions

	// Use this for initialization
	void Start ()
	{
		CurrSpeed = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The object tips around X at a speed that rises each frame up to MaxSpeed. Min pins the
		// angle at 90, so the next frame deactivates it.
		if(transform.rotation.eulerAngles.x < 90)
		{
			CurrSpeed += SpeedAdder *Time.deltaTime;

			if(CurrSpeed > MaxSpeed)
			{
				CurrSpeed = MaxSpeed;
			}

			Vector3 Anglee = transform.rotation.eulerAngles;

			transform.rotation = Quaternion.Euler(Mathf.Min(Anglee.x + CurrSpeed, 90), Anglee.y, Anglee.z);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
