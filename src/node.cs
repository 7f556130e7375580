/*
 * A waypoint in a small fixed graph of objects under one parent, used for a random walk. In Awake,
 * each node reads its own name and links to the objects it should connect to. GetRandomNextNode
 * then picks one of those links, and one overload avoids the node the walker came from. The graph
 * has a centre node CE joined to the middle node of four arms, N, E, S and W. Each arm runs 0, 1,
 * 2 with 1 in the middle, and the E and W arms also have a 3 node linked to their 1 node.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[DoNotSerialize]
public class node : MonoBehaviour
{
	[DoNotSerialize]
	private List<GameObject> nodes = new List<GameObject>();
	
	[DoNotSerialize]
	public List<GameObject> Nodes
	{
		// The list is filled in Awake, so a caller that asks before this node's Awake has run gets
		// null from GetRandomNextNode.
		get{ return nodes; }
	}

	[DoNotSerialize]
	public Vector3 GetPosition
	{
		get{ return transform.position; }
	}
	
    public GameObject GetRandomNextNode(node prevNode)
    {
        // With no neighbours there is no next node: null.
        if(nodes.Count == 0)
        {
        	Debug.Log("No reachable nodes from this node");
        	return null;
        }

        // If the pick matches the previous node's name and another link exists, it picks again. A
        // node with a single link, such as N0 reached from N1, returns that same node, so the
        // walker turns back. prevNode must not be null.
        int randIndex = UnityEngine.Random.Range(0, nodes.Count);

        if (nodes[randIndex].name == prevNode.gameObject.name)
        {
            if(nodes.Count > 1)
                randIndex = GetRandomWithExclusion(0, nodes.Count, randIndex);
        }

        return nodes[randIndex];
    }
    
    public GameObject GetRandomNextNode()
    {
        if(nodes.Count == 0)
        {
        	Debug.Log("No reachable nodes from this node");
        	return null;
        }

        // Any link can be picked here, including the node just left.
        int randIndex = UnityEngine.Random.Range(0, nodes.Count);

        return nodes[randIndex];
    }

    //helper method to exclude the previous node
    private int GetRandomWithExclusion(int start, int end, int exclude)
    {
        // Random.Range with integers excludes its upper bound, so the index falls in [start, end).
        // The loop repeats until the index differs from exclude, so the range must hold at least
        // two values or it never ends; the caller checks this with Count > 1.
        bool running = true;
        int newIndex = 0;

        while (running)
        {
            newIndex = start + UnityEngine.Random.Range(0, end - start);
            if (newIndex != exclude)
            {
                running = false;
            }
        }

        return newIndex;
    }

    //establish the graph so that all links are known
	void Awake()
	{
		//based on its name, establish what it should be connected with
		switch(gameObject.name)
		{
			// Each case searches every transform under the parent, including the parent itself and
			// deeper descendants, and links each one whose name matches. Two objects with the same
			// name both get linked. CE links to the middle node of each arm.
			case "CE":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "N1" || tempTransform.name == "E1" || tempTransform.name == "S1"
						 || tempTransform.name == "W1")
						nodes.Add(tempTransform.gameObject);
				}
				break;
				
			// End nodes such as N0 link only to their arm's middle node.
			case "N0":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "N1")
						nodes.Add(tempTransform.gameObject);
				}
				break;
				
			// Middle nodes link to both ends of their arm and to CE.
			case "N1":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "N2" || tempTransform.name == "N0" || tempTransform.name == "CE")
						nodes.Add(tempTransform.gameObject);
				}
				break;

			case "N2":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "N1")
						nodes.Add(tempTransform.gameObject);
				}
				break;

			case "E0":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "E1")
						nodes.Add(tempTransform.gameObject);
				}
				break;

			// The E1 and W1 middle nodes also link to their arm's 3 node, so they have four links.
			case "E1":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "E0"	|| tempTransform.name == "E2" || tempTransform.name == "CE"
						|| tempTransform.name == "E3")
						nodes.Add(tempTransform.gameObject);
				}
				break;

			case "E2":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "E1")
						nodes.Add(tempTransform.gameObject);
				}
				break;

			case "E3":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "E1")
						nodes.Add(tempTransform.gameObject);
				}
				break;

			case "S0":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "S1")
						nodes.Add(tempTransform.gameObject);
				}
				break;

			case "S1":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "S0" || tempTransform.name == "S2" || tempTransform.name == "CE")
						nodes.Add(tempTransform.gameObject);
				}
				break;

			case "S2":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "S1")
						nodes.Add(tempTransform.gameObject);
				}
				break;


			case "W0":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "W1")
						nodes.Add(tempTransform.gameObject);
				}
				break;

			case "W1":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "W0" || tempTransform.name == "W2" || tempTransform.name == "CE"
						|| tempTransform.name == "W3")
						nodes.Add(tempTransform.gameObject);
				}
				break;

			case "W2":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "W1")
						nodes.Add(tempTransform.gameObject);
				}
				break;

			case "W3":
				foreach(Transform tempTransform in gameObject.transform.parent.GetComponentsInChildren<Transform>())
				{
					if(tempTransform.name == "W1")
						nodes.Add(tempTransform.gameObject);
				}
				break;
			// Any other name gets no links, and a walk reaching it gets no next node.
			default:
				Debug.Log("Node " + gameObject.name + " has illegal name");
				break;


		}
	}
}
