/*
 * Checks the scene's walking graph: the nodes a node links to, how GetRandomNextNode avoids the
 * node just left, and the trash nodes a tile builds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WalkingTests
{
	[Fact]
	public void NodesLinkByNameAndAWalkAvoidsTheNodeJustLeft()
	{
		Play.Start();
		node n1 = Program.Find("StraightTile 1-1/N1").GetComponent<node>();
		node n0 = Program.Find("StraightTile 1-1/N0").GetComponent<node>();

		List<string> links = n1.Nodes.ConvertAll(go => go.name);
		links.Sort();
		Assert.Equal(new string[] { "CE", "N0", "N2" }, links);
		// Fifty draws make it very unlikely that N0 goes unseen if it could be picked.
		for (int i = 0; i < 50; i++)
		{
			Assert.NotEqual("N0", n1.GetRandomNextNode(n0).name);
		}
		// With one neighbour, the node just left is the only way on.
		Assert.Equal("N1", n0.GetRandomNextNode(n1).name);
	}

	[Fact]
	public void TrashNodesFollowTheTilesTrashSpots()
	{
		Play.Start();
		tile t = Play.TileAt(20f, 20f);

		t.InitializeTrashNodes();

		Assert.Equal(2, t.TrashNodes.Count);
		// The first trash node is expected at x 12, height 0.2 and z 20 for the tile found at 20,
		// 20.
		Assert.Equal(new Vector3(12f, 0.2f, 20f), t.TrashNodes[0].GetPosition);
		Assert.False(t.TrashNodes[0].IsNodeInUse);
	}
}
