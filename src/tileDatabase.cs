using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The house's tiles, grass included: the scene objects tagged Tile, typed by their names.
/// </summary>
public class tileDatabase
{
	private List<tile> tiles = new List<tile>();
	private int tileSize;
	
	public tileDatabase(int size)
	{
		tileSize = size;
		
		foreach (GameObject tileObject in TilesInWorld())
		{
			foreach (tileTypes type in System.Enum.GetValues(typeof(tileTypes)))
			{
				if (tileObject.name.StartsWith(tile.PrefabName(type)))
				{
					tile t = new tile();
					t.Initialize(type, false);
					t.TileObject = tileObject;
					t.Location = tileObject.transform.position;
					tiles.Add(t);
				}
			}
		}
	}
	
	public int TileSize
	{
		get{ return tileSize; }
	}
	
	public List<tile> GetDatabase()
	{
		return tiles;
	}
	
	public tile FindTileAtLocation(Vector3 location)
	{
		foreach (tile t in tiles)
		{
			if (t.Location == location)
			{
				return t;
			}
		}
		return null;
	}
	
	/// <summary>
	/// The tile object standing at the location in the scene, whichever tile holds it.
	/// </summary>
	public GameObject FindTileInWorld(Vector3 location)
	{
		foreach (GameObject tileObject in TilesInWorld())
		{
			if (tileObject.transform.position == location)
			{
				return tileObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// True when a built tile, not grass, lies one tile size away along x or z.
	/// </summary>
	public bool hasAdjacent(Vector3 location)
	{
		foreach (tile t in tiles)
		{
			if (t.tileType != tileTypes.grass && System.Math.Abs(Vector3.Distance(t.Location, location) - tileSize) < 0.01f)
			{
				return true;
			}
		}
		return false;
	}
	
	private static List<GameObject> TilesInWorld()
	{
		List<GameObject> found = new List<GameObject>();
		
		foreach (Object o in Object.FindSceneObjectsOfType(typeof(GameObject)))
		{
			if (((GameObject)o).tag == "Tile")
			{
				found.Add((GameObject)o);
			}
		}
		return found;
	}
}
