/*
 * Serializable records edited in the inspector: one describes a whole dialog entry (speaker, up to
 * three text lines, sounds, expression, per-line camera shake, speaker object and spawned item),
 * and the other describes one styled character range inside a line.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DialogBuilder 
{
	public DialogScript.LetteringTypes LetteringType;
	
	/// <summary>
	/// SoundsType, ExpressionPoint and ItemThrowPoint start at None, and ExpressionOffset starts at
	/// zero, so new entries trigger nothing until they are set.
	/// </summary>
	public DialogScript.SoundDetectTypes SoundsType = DialogScript.SoundDetectTypes.None;
	
	public int Number;
	public int Icon;
	public string Name;
	public string Line1;
	public string Line2;
	public string Line3;
	
	public Explore_Movement.InteractingStates InterState;
	
	public AudioClip[] Sounds;
	
	public DialogScript.ExpressionIcons Expression;
	public GameObject ExpressionObjt;
	public DialogScript.TalkIconOffsets ExpressionPreOffset;
	public DialogScript.SoundDetectTypes ExpressionPoint = DialogScript.SoundDetectTypes.None;
	public Vector3 ExpressionOffset = Vector3.zero;
												
	public DialogScript.CameraLineShakeModes FirstLineShake;
	public DialogScript.CameraLineShakeModes SecondLineShake;
	public DialogScript.CameraLineShakeModes ThirdLineShake;
	
	public DialogScript.DialogBellaModes BellaMode;
	
	public Component ToSpawnItem;
	public GameObject TalkerObjt;
	public DialogScript.SpeakerObjtForms TalkerForm;
	public DialogScript.TalkIconOffsets IconOffset;
	public DialogScript.SoundDetectTypes ItemThrowPoint = DialogScript.SoundDetectTypes.None;
	/// <summary>
	/// Each text line has its own list of style ranges, so a range applies only to the line whose
	/// list holds it.
	/// </summary>
	public List<DialogLineColorChangerBuilder>FirstLineColorChangers = new List<DialogLineColorChangerBuilder>();
	public List<DialogLineColorChangerBuilder>SecondLineColorChangers = new List<DialogLineColorChangerBuilder>();
	public List<DialogLineColorChangerBuilder>ThirdLineColorChangers = new List<DialogLineColorChangerBuilder>();
}

[System.Serializable]
public class DialogLineColorChangerBuilder
{
	public int StartChangeChar;
	public int EndChangeChar;
	
	public bool Bold;
	public bool Italic;
	public bool ReSize;
	public int Sizer;
	
	/// <summary>
	/// This defaults to opaque black, not to Color's struct default of (0,0,0,0), which would be
	/// fully transparent.
	/// </summary>
	public Color ChangeColor = Color.black;
}
