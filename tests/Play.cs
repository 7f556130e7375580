using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene and plays actions on it as the example's player does.
/// </summary>
public static class Play
{
	public static buildingInterface Start()
	{
		Program.Start();
		return buildingInterface.Instance();
	}

	public static string Run(params string[] actions)
	{
		StringWriter output = new StringWriter();
		foreach (string action in actions)
		{
			Program.Act(action, output);
		}
		return output.ToString();
	}

	public static managerInterface Manager
	{
		get { return Program.Find("Manager Interface").GetComponent<managerInterface>(); }
	}

	public static tile TileAt(float x, float z)
	{
		return Manager.mainRef.TileData.FindTileAtLocation(new Vector3(x, 0f, z));
	}
}
