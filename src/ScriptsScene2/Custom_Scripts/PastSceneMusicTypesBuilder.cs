/*
 * Serializable pair of a past-scene option string and a MusicBoxScript scene type.
 */
using UnityEngine;
using System;

[Serializable]
public class PastSceneMusicTypesBuilder
	{
	public string PastSceneOption;
	public MusicBoxScript.SceneTypes Typer;
	}
