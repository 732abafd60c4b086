/*
 * On Start, finds the object named "TileMap" and sets each tk2d tile map layer whose index is
 * listed in Layers active or inactive, depending on Modo. Every listed index must exist in the
 * map's Layers.
 */
using UnityEngine;

public class TileMapLayerAblerOnPref : MonoBehaviour
{
	public enum LayerModes
	{
		Enables,
		Disables,
	}

	public int[] Layers;

	public LayerModes Modo;

	void Start()
	{
		tk2dTileMap Tilemappy = GameObject.Find("TileMap").GetComponent<tk2dTileMap>();

		switch (Modo)
		{
			case LayerModes.Enables:
			{
				for (int Numby = 0; Numby < Layers.Length; Numby++)
				{
					Tilemappy.Layers[Layers[Numby]].gameObject.SetActive(true);
				}
				break;
			}

			case LayerModes.Disables:
			{
				for (int Numby = 0; Numby < Layers.Length; Numby++)
				{
					Tilemappy.Layers[Layers[Numby]].gameObject.SetActive(false);
				}
				break;
			}
		}
	}
}
