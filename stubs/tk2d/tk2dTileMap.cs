// Plain stand-in for the 2D Toolkit tile map (tk2dTileMap and its layers), written for this project: a layer is its game object.
using UnityEngine;

namespace tk2dRuntime.TileMap
{
	public class Layer
	{
		public int hash;
		public GameObject gameObject;
	}
}

public class tk2dTileMap : MonoBehaviour
{
	[SerializeField] tk2dRuntime.TileMap.Layer[] layers = new tk2dRuntime.TileMap.Layer[0];
	public tk2dRuntime.TileMap.Layer[] Layers { get { return layers; } set { layers = value; } }
}
