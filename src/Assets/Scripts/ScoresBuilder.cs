/*
 * Serializable record grouping a text object, its TextMesh, a string and a float.
 */
using UnityEngine;

[System.Serializable]
public class ScoresBuilder
{
    public GameObject TextObject;

    public TextMesh Texters;

    public string TextFill;

    public float ValueHolder;
}
