/*
 * Makes this TextMesh a drop shadow of TargetText. Start tints it with TextColor once, then every
 * frame it copies the target's text and follows its position shifted by the X, Y and Z offsets.
 */
using UnityEngine;

public class ShadowTextScript : MonoBehaviour 
{
	public GameObject TargetText;
	private TextMesh TextToCopy;
	private TextMesh ShadowText;

	public float OffsetY;
	public float OffsetX;
	public float OffsetZ;

	public Color TextColor;
	void Start () 
	{
		TextToCopy = TargetText.GetComponent<TextMesh>();
		ShadowText = GetComponent<TextMesh>();
		ShadowText.color = TextColor;
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = new Vector3(TargetText.transform.position.x + OffsetX, TargetText.transform.position.y + OffsetY, TargetText.transform.position.z + OffsetZ);
		ShadowText.text = TextToCopy.text;
	}
}
