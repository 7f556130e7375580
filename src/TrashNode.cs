/*
 * Pairs a scene object with an in-use flag. GetPosition reads that object's current world
 * position, so NodeObject must not be null.
 */
using UnityEngine;

public class TrashNode {

	private bool isNodeInUse = false;
	private GameObject nodeObject;

	public TrashNode(GameObject nodeGameObject)
	{
		nodeObject = nodeGameObject;
	}

	public bool IsNodeInUse
	{
		get{ return isNodeInUse; }
		set{ isNodeInUse = value; }
	}

	public GameObject NodeObject
	{
		get{return nodeObject;}
		set{nodeObject = value;}
	}

	public Vector3 GetPosition
	{
		get{ return nodeObject.transform.position;}
	}
}
