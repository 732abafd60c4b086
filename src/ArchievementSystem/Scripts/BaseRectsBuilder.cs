/*
 * Serializable wrapper holding a single Rect, IndiRects, for use in serialized fields.
 */
using UnityEngine;
[System.Serializable]
public class BaseRectsBuilder
{
    public Rect IndiRects;
}
