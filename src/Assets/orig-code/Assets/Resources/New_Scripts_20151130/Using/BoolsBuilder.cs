/*
 * Serializable name-and-flag pair, so lists of it show in the Inspector.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BoolsBuilder
{
	public string BoolName;
	public bool Booler;
}
