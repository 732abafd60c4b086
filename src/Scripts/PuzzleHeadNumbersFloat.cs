/*
 * Keeps a TextMesh label next to Recipient while its text matches the text it had at start. When
 * the text changes, it nudges the label up, and after DispDisper seconds it sets the text back,
 * which parks the label again.
 */
using UnityEngine;
using System.Collections;

public class PuzzleHeadNumbersFloat : MonoBehaviour 
{
	PuzzleHeadFightScr HeadScr; 
	public string TextCheck; 
	public GameObject Recipient; 
	string BlankText; 
	Vector3 InitialPos; 
	public float DispDisper = 0.18f; 
	
	public Component Texter; 

	/// <summary>
	/// Each coroutine moves the label only once; Update starts a new one every frame while the text
	/// differs, so it drifts once per frame until a reset lands.
	/// </summary>
	IEnumerator FloatingNumber()
	{
		transform.Translate(Vector2.up * Time.deltaTime * 0.035f); 
		yield return new WaitForSeconds(DispDisper);
		GetComponent<TextMesh>().text = BlankText; 
	}

	void Start () 
	{
		HeadScr = GetComponentInParent <PuzzleHeadFightScr>();
		Texter = GetComponent<TextMesh>();
		BlankText = GetComponent<TextMesh>().text; 

		// A delay of zero or less falls back to 0.18 seconds.
		if (DispDisper <= 0)
		{
			DispDisper = 0.18f; 
		}
	}
	
	void Update () 
	{
		TextCheck = GetComponent<TextMesh>().text; 
		if (TextCheck != BlankText)
		{
			StartCoroutine(FloatingNumber()); 
		}
		if (TextCheck == BlankText)
		{ 
			// Both side facings use the same offset; for front and back, InitialPos keeps its
			// previous value, which is zero before any side facing.
			switch (HeadScr.FacingDirection)
			{
			case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
				InitialPos = new Vector3(Recipient.transform.position.x - 0.8f, Recipient.transform.position.y + 0.5f, Recipient.transform.position.z);
				break; 
			case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
				InitialPos = new Vector3(Recipient.transform.position.x - 0.8f, Recipient.transform.position.y + 0.5f, Recipient.transform.position.z);
				break; 
			}
			transform.position = InitialPos; 
		}
	
	}
}
