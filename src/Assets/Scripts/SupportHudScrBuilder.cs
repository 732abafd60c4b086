/*
 * Serializable set of sprite names for the base image and each of the four directions.
 */
using System;
using UnityEngine;
[System.Serializable]
public class SupportHudScrBuilder
{
	public string BaseSprite;
	public string LeftSprite;
	public string RightSprite;
	public string UpSprite;
	public string DownSprite;



}
