/*
 * Floats a damage number shown by this TextMesh. While the text differs from the text it had at
 * Start, each Update starts a coroutine that nudges it upward and restores the original text after
 * DispDisper seconds. While the text equals the original, the object is parked 0.2 above Recipient
 * and 0.1 lower in z.
 */
using UnityEngine;
using System.Collections;

public class HpNumberFloatScript : MonoBehaviour {
	public string TextCheck;
	private string BlankText;
	public Component Texter;
	public float DispDisper = 0.18f;
	
	public GameObject Recipient;
	private Vector3 InitialPos;
	
	
	IEnumerator FloatingNumber(){
		transform.Translate(Vector2.up * Time.deltaTime * 0.035f, Space.World);
		yield return new WaitForSeconds(this.DispDisper);
		GetComponent<TextMesh>().text = BlankText;
	}
	
	// Use this for initialization
	void Start () {
		Texter = GetComponent<TextMesh> ();
		BlankText = GetComponent<TextMesh> ().text;
		// A zero or negative delay from the inspector falls back to 0.18 seconds.
		if (DispDisper <= 0) {
			DispDisper = 0.18f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		this.TextCheck = GetComponent<TextMesh> ().text;
		
		if (TextCheck != BlankText) {
			// A new coroutine starts on every frame the text differs, so several run together and
			// each moves the number one step.
			StartCoroutine(FloatingNumber());
		}
		if (TextCheck == BlankText) {
			InitialPos = new Vector3(Recipient.transform.position.x, Recipient.transform.position.y + 0.2f, Recipient.transform.position.z - 0.1f);
			transform.position = InitialPos;
		}
	}
}
