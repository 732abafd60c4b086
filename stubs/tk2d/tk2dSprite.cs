// Plain stand-in for the 2D Toolkit sprites (tk2dBaseSprite, tk2dSprite, tk2dTiledSprite, tk2dSpriteCollectionData, tk2dSpriteDefinition),
// written for this project. Nothing is drawn: a sprite keeps its collection, sprite id, colour, scale and flips.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name = "";
	public override string ToString () { return name; }
}

// a collection holds the sprite definitions; setting a sprite by a name it lacks adds a blank definition of that name
public class tk2dSpriteCollectionData : Object
{
	public string spriteCollectionName = "";
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	public int Count { get { return spriteDefinitions.Length; } }
	public bool IsValidSpriteId (int id) { return id >= 0 && id < spriteDefinitions.Length; }
	public int GetSpriteIdByName (string name) { return GetSpriteIdByName (name, 0); }
	public int GetSpriteIdByName (string name, int defaultValue)
	{
		for (int i = 0; i < spriteDefinitions.Length; i++)
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
		return defaultValue;
	}
	// stand-in only
	public int FindOrAddSprite (string name)
	{
		int id = GetSpriteIdByName (name, -1);
		if (id >= 0) return id;
		List<tk2dSpriteDefinition> l = new List<tk2dSpriteDefinition> (spriteDefinitions);
		l.Add (new tk2dSpriteDefinition { name = name });
		spriteDefinitions = l.ToArray ();
		return spriteDefinitions.Length - 1;
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] int _spriteId;
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;
	[SerializeField] int sortingOrder;

	public tk2dSpriteCollectionData Collection {
		get {
			// When no collection is set, this stub makes an empty one named after the object,
			// where 2D Toolkit returns null.
			if (collection == null) collection = new tk2dSpriteCollectionData { name = name + " Collection" };
			return collection;
		}
		set { collection = value; }
	}
	public int spriteId {
		get { return _spriteId; }
		set { _spriteId = value; }
	}
	public tk2dSpriteDefinition CurrentSprite {
		get { return Collection.IsValidSpriteId (_spriteId) ? Collection.spriteDefinitions[_spriteId] : null; }
	}
	public Color color { get { return _color; } set { _color = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }
	public bool FlipX {
		get { return _scale.x < 0; }
		set { _scale.x = value ? -Mathf.Abs (_scale.x) : Mathf.Abs (_scale.x); }
	}
	public bool FlipY {
		get { return _scale.y < 0; }
		set { _scale.y = value ? -Mathf.Abs (_scale.y) : Mathf.Abs (_scale.y); }
	}
	public int SortingOrder {
		get { return sortingOrder; }
		set { sortingOrder = value; Renderer r = GetComponent<Renderer> (); if (r != null) r.sortingOrder = value; }
	}

	public bool SetSprite (string spriteName)
	{
		// A name the collection lacks is added and true returned here; 2D Toolkit instead logs an
		// error, keeps the current sprite and returns false.
		_spriteId = Collection.FindOrAddSprite (spriteName);
		return true;
	}
	/// <summary>
	/// Only stores the id; 2D Toolkit also rebuilds the sprite's geometry.
	/// </summary>
	public void SetSprite (int newSpriteId) { _spriteId = newSpriteId; }
	public bool SetSprite (tk2dSpriteCollectionData newCollection, string spriteName)
	{
		if (newCollection != null) collection = newCollection;
		return SetSprite (spriteName);
	}
	public void SetSprite (tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		if (newCollection != null) collection = newCollection;
		_spriteId = newSpriteId;
	}
	public int GetSpriteIdByName (string name) { return Collection.GetSpriteIdByName (name); }
	/// <summary>
	/// Does nothing in this stub; 2D Toolkit rebuilds the sprite's mesh here.
	/// </summary>
	public virtual void Build () { }
	public void ForceBuild () { Build (); }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dTiledSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 _dimensions = new Vector2 (50.0f, 50.0f);
	public Vector2 dimensions { get { return _dimensions; } set { _dimensions = value; } }
}
