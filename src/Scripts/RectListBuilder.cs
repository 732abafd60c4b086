/*
 * A serializable wrapper around a list of BaseRectsBuilder entries, so the list can be stored as a
 * field of other serialized objects.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RectListBuilder
{
	public List<BaseRectsBuilder> RectsList = new List<BaseRectsBuilder>();
}
