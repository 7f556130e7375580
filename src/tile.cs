using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One square of the house's grid: its type, its scene object, its place, its four room slots and
/// its trash spots.
/// </summary>
public class tile
{
	public tileTypes tileType;
	public GameObject TileObject;
	public Vector3 Location;
	public room[] Rooms = new room[4];
	public List<TrashNode> TrashNodes = new List<TrashNode>();
	
	/// <summary>
	/// Tile prefabs and scene objects are named by their type: StraightTile, CircularTile,
	/// OutdoorTile and GrassTile.
	/// </summary>
	public static string PrefabName(tileTypes type)
	{
		string typeName = type.ToString();
		return char.ToUpper(typeName[0]) + typeName.Substring(1) + "Tile";
	}
	
	/// <summary>
	/// With loadPrefab set, TileObject becomes the type's prefab, for the caller to instantiate.
	/// </summary>
	public void Initialize(tileTypes type, bool loadPrefab)
	{
		tileType = type;
		
		if (loadPrefab)
		{
			TileObject = Resources.Load("Game Objects/Tiles/" + PrefabName(type)) as GameObject;
		}
	}
	
	public void DestroyTileObject()
	{
		Object.Destroy(TileObject);
	}
	
	/// <summary>
	/// A trash node for each child of the tile object tagged trashNode.
	/// </summary>
	public void InitializeTrashNodes()
	{
		TrashNodes.Clear();
		
		foreach (Transform child in TileObject.GetComponentsInChildren<Transform>())
		{
			if (child.tag == "trashNode")
			{
				TrashNodes.Add(new TrashNode(child.gameObject));
			}
		}
	}
}
