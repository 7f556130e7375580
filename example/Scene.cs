/*
 * Builds the whole game world in code and runs it. Build first clears any standing scene and the
 * old prefab root. It then registers fresh prefabs under an inactive Prefabs object, and lays out
 * the house, the interfaces and the camera rig under an inactive Scene root. RegisterPrefabs must
 * come first: Build loads the pop-up prefabs straight back through Resources.Load. MakeTile serves
 * both the live tiles and the tile prefabs, and Make gives every object its name, tag, parent and
 * local position.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Builds in code what the game's scene and prefabs hold: a house of tiles on grass, the camera
/// rig, the interfaces, and the prefabs that the scripts load.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Spacing of the tile grid and the size of each tile's collider. It matches
	/// mainInterface.tileSize, which tileDatabase uses to judge adjacency.
	/// </summary>
	public const int TileSize = 20;
	/// <summary>
	/// Each code becomes a shop entry of the same name under Build PopUp, which is how
	/// Program.Click finds it by name.
	/// </summary>
	private static readonly string[] shopCodes = { "RB01", "RB11", "RB21", "RU11", "RU12", "RS11", "RS32", "T0", "T1", "T2", "T3" };
	private static readonly string[] nodeNames = { "CE", "N0", "N1", "N2", "E0", "E1", "E2", "E3", "S0", "S1", "S2", "W0", "W1", "W2", "W3" };
	/// <summary>
	/// Kept between builds so that a rebuild can destroy the previous prefab root.
	/// </summary>
	private static GameObject prefabs;

	/// <summary>
	/// Replaces whatever scene stands with a new one; its objects wake once it is all built.
	/// </summary>
	public static void Build()
	{
		// Anchored to the program's own folder, so file resources load whatever the working
		// directory.
		Resources.folder = Path.Combine(System.AppContext.BaseDirectory, "Resources");
		foreach (Object o in Object.FindSceneObjectsOfType(typeof(GameObject)))
		{
			Object.Destroy(o);
		}
		Object.Destroy(prefabs);
		prefabs = new GameObject("Prefabs");
		// Held inactive, as Resources.Register expects, so the prefabs stand outside the live
		// scene.
		prefabs.SetActive(false);
		RegisterPrefabs();

		GameObject scene = new GameObject("Scene");
		scene.SetActive(false);

		GameObject house = Make("House", scene.transform, Vector3.zero);
		// Rows along z, columns along x: Straight, Circular and Outdoor tiles amid Grass.
		string[] rows = { "GGGG", "GSCG", "GOSG", "GGGG" };
		for (int z = 0; z < rows.Length; z++)
		{
			for (int x = 0; x < rows[z].Length; x++)
			{
				foreach (tileTypes type in System.Enum.GetValues(typeof(tileTypes)))
				{
					// Each tile type's prefab name starts with a different letter (S, C, O, G), so
					// each row letter matches only one type. For example, rows[1][2] is 'C', which
					// gives "CircularTile 2-1" at (40, 0, 20); tileDatabase still types it because
					// the name starts with CircularTile.
					if (tile.PrefabName(type)[0] == rows[z][x])
					{
						MakeTile(type, tile.PrefabName(type) + " " + x + "-" + z, house.transform, new Vector3(x * TileSize, 0f, z * TileSize), false);
					}
				}
			}
		}

		// The MainInterface tag is how mainInterface.Awake finds this object and the interfaces
		// beneath it.
		GameObject main = Make("Main Interface", scene.transform, Vector3.zero, "MainInterface");
		main.AddComponent<EventInterface>();
		main.AddComponent<nodeInterface>();
		buildingInterface building = Make("Building Interface", main.transform, Vector3.zero).AddComponent<buildingInterface>();
		// These loads find the prefabs that RegisterPrefabs stored. Without them, Load falls back
		// to disk, gives null, and .transform throws.
		building.buildingPopUp = (Resources.Load("Prefabs/Build PopUp") as GameObject).transform;
		building.remodelApproval = (Resources.Load("Prefabs/Remodel Approval") as GameObject).transform;
		building.remodelDeny = (Resources.Load("Prefabs/Remodel Deny") as GameObject).transform;
		// Program.Find and Click reach this object by its exact name, so it must not be renamed.
		GameObject manager = Make("Manager Interface", main.transform, Vector3.zero);
		manager.AddComponent<managerInterface>();
		manager.AddComponent<roster>();

		Make("XML Reader", scene.transform, Vector3.zero).AddComponent<XMLReader>().fileName = "Tenants";
		Make("Tutorial", scene.transform, Vector3.zero).AddComponent<Tutorial>();
		GUITexture hud = Make("HUD", scene.transform, new Vector3(0f, 0.85f, 0f)).AddComponent<GUITexture>();
		hud.pixelInset = new Rect(0f, 0f, 200f, 100f);

		// The camera looks down along (-1, -2, -1), the way cameraSliding zooms, at the house's middle.
		GameObject rig = Make("Camera Rig", scene.transform, new Vector3(70f, 80f, 70f));
		Make("Follow", rig.transform, Vector3.zero);
		GameObject cam = Make("Main Camera", rig.transform, Vector3.zero, "MainCamera");
		// A pitch of 54.7356 degrees (the arctangent of the square root of 2) and a yaw of 225
		// degrees. From (70, 80, 70) the view reaches the ground at (30, 0, 30), the middle of the
		// 4 by 4 grid whose tile positions run from 0 to 60.
		cam.transform.rotation = Quaternion.Euler(54.7356f, 225f, 0f);
		cam.AddComponent<Camera>();
		cam.AddComponent<mainInterface>();
		cam.AddComponent<cameraSliding>();

		// Activated only now, so each script wakes with the tagged objects it looks for already in
		// place.
		scene.SetActive(true);
	}

	private static void RegisterPrefabs()
	{
		foreach (tileTypes type in System.Enum.GetValues(typeof(tileTypes)))
		{
			Resources.Register("Game Objects/Tiles/" + tile.PrefabName(type), MakeTile(type, tile.PrefabName(type), prefabs.transform, Vector3.zero, false));
			// Preview copies return from MakeTile before being tagged Tile, so tileDatabase never
			// counts them as house tiles.
			Resources.Register("Game Objects/Tiles/Preview/" + tile.PrefabName(type), MakeTile(type, tile.PrefabName(type), prefabs.transform, Vector3.zero, true));
		}
		foreach (string colour in new string[] { "Green", "Red" })
		{
			GameObject highlight = Make("HighlightTile" + colour, prefabs.transform, Vector3.zero);
			highlight.AddComponent<Renderer>().material = new Material(null) { name = colour };
			highlight.AddComponent<BoxCollider>().size = new Vector3(TileSize, 0.2f, TileSize);
			Resources.Register("Game Objects/Tiles/HighlightTile" + colour, highlight);
		}

		GameObject popUp = Make("Build PopUp", prefabs.transform, Vector3.zero);
		popUp.AddComponent<Building>();
		foreach (string code in shopCodes)
		{
			Make(code, popUp.transform, Vector3.zero).AddComponent<BuildingButton>().roomCode = code;
		}
		// These plain children carry no BuildingButton, so Program.Click tells them apart by name
		// alone.
		foreach (string control in new string[] { "Debit", "Credit", "Pay", "Cancel" })
		{
			Make(control, popUp.transform, Vector3.zero);
		}
		Resources.Register("Prefabs/Build PopUp", popUp);
		Resources.Register("Prefabs/Remodel Approval", Make("Remodel Approval", prefabs.transform, Vector3.zero));
		Resources.Register("Prefabs/Remodel Deny", Make("Remodel Deny", prefabs.transform, new Vector3(0f, 100f, 0f)));
	}

	/// <summary>
	/// A tile object: grass, or a tile with four room slots, its walking nodes and two trash
	/// spots. Preview tiles are only their look.
	/// </summary>
	private static GameObject MakeTile(tileTypes type, string name, Transform parent, Vector3 position, bool preview)
	{
		GameObject go = Make(name, parent, position);
		go.AddComponent<Renderer>().material = new Material(null) { name = tile.PrefabName(type) };
		// A preview gets only its renderer: no tag, no collider and no children.
		if (preview)
		{
			return go;
		}
		// The Tile tag is what tileDatabase.TilesInWorld searches for.
		go.tag = "Tile";
		go.AddComponent<BoxCollider>().size = new Vector3(TileSize, 0.2f, TileSize);
		if (type == tileTypes.grass)
		{
			return go;
		}
		for (int i = 1; i <= 4; i++)
		{
			// The odd-numbered slots sit at x = -5 and the even ones at x = 5; slots 1 and 2 sit
			// at z = 5 and slots 3 and 4 at z = -5. For example, slot 3 lands at (-5, 0.2, -5) and
			// is tagged roomSlot3.
			GameObject slot = Make("Room Slot " + i, go.transform, new Vector3(i % 2 == 1 ? -5f : 5f, 0.2f, i <= 2 ? 5f : -5f), "roomSlot" + i);
			slot.AddComponent<BoxCollider>().size = new Vector3(8f, 0.2f, 8f);
			slot.AddComponent<Renderer>().material = Resources.Load("Graphics/Building Interface/Room Stuff/Materials/default_tile_floor") as Material;
		}
		for (int i = 0; i < nodeNames.Length; i++)
		{
			// The nodes form a grid four wide, each two units apart and spanning -3 to 3. For
			// example, i = 5 ("E0") gives x = 1*2-3 = -1 and z = 1*2-3 = -1.
			Make(nodeNames[i], go.transform, new Vector3(i % 4 * 2f - 3f, 0.5f, i / 4 * 2f - 3f)).AddComponent<node>();
		}
		// The trashNode tag is what tile.InitializeTrashNodes collects.
		Make("Trash 1", go.transform, new Vector3(-8f, 0.2f, 0f), "trashNode");
		Make("Trash 2", go.transform, new Vector3(8f, 0.2f, 0f), "trashNode");
		return go;
	}

	private static GameObject Make(string name, Transform parent, Vector3 localPosition, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		// The parent is set while localPosition is still zero, and the position is assigned
		// afterwards. The parent setter keeps the world position, so assigning the position first
		// would shift it on reparenting.
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}
}
