/*
 * Serializable pairing of a texture with the Rect to draw it in.
 */
using UnityEngine;

[System.Serializable]
public class CrowdDrawerBuilder {
    public Texture2D Spritter;
    public Rect DrawRect;
}
