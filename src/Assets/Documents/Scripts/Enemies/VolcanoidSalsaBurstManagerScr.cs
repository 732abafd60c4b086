using UnityEngine;

public class VolcanoidSalsaBurstManagerScr : MonoBehaviour
{
	//The Volcanoid's salsa burst. KillItM shrinks it away, then it turns itself off so the Volcanoid can go on.
	public float ShrinkSpeed;
	private Vector3 BaseScale;
	private bool Killing;

	void Awake()
	{
		BaseScale = transform.localScale;
	}

	void OnEnable()
	{
		transform.localScale = BaseScale;
		Killing = false;
	}

	public void KillItM()
	{
		Killing = true;
	}

	void Update()
	{
		if (Killing)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, ShrinkSpeed * Time.deltaTime);
			if (transform.localScale.magnitude < 0.01f)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
