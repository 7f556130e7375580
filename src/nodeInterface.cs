using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Knows the walking nodes of the house's tiles.
/// </summary>
public class nodeInterface : MonoBehaviour
{
	public List<node> nodes = new List<node>();
	
	void Awake()
	{
		updateNodes();
	}
	
	/// <summary>
	/// Takes in the nodes now in the scene, as after a tile is placed.
	/// </summary>
	public void updateNodes()
	{
		nodes.Clear();
		
		foreach (Object o in Object.FindSceneObjectsOfType(typeof(node)))
		{
			nodes.Add((node)o);
		}
	}
}
