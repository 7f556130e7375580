/*
 * Tests of the shop and building flow, driven by Play scripts of clicks, taps and waits: buying
 * rooms by debit or credit, remodelling, refused downgrades, previews, tiles placed on grass,
 * failed payments, cancelling, and restoring a loaded house. Each test calls Play.Start first,
 * then checks tiles, owned-room lists, the manager's funds and the game objects in the scene.
 * Build runs one whole purchase for a room code, slot and payment button, and returns Play.Run's
 * output so a caller can search it.
 */
using UnityEngine;
using Xunit;

public class BuildingTests
{
	/// <summary>
	/// Path from the straight tile to its first room slot, used both as a tap target and with
	/// Program.Find.
	/// </summary>
	private const string Slot = "StraightTile 1-1/Room Slot 1";

	private static string Build(string code, string slot, string payment)
	{
		return Play.Run("shop", "click " + code, "tap " + slot, "wait 80", "click " + payment, "click Pay", "wait 2");
	}

	private static int PopUps(string name)
	{
		int count = 0;
		// Enumerating the manager's transform visits its direct children, so a duplicated pop-up
		// shows as a count above one.
		foreach (Transform popUp in Play.Manager.transform)
		{
			count += popUp.name == name ? 1 : 0;
		}
		return count;
	}

	[Fact]
	public void OpeningTheShopMakesItsPopUpOnce()
	{
		Play.Start();

		// Pressing the shop twice must not create a second pop-up.
		Play.Run("shop", "shop");

		Assert.Equal(1, PopUps("Build PopUp"));
		Assert.True(buildingInterface.Instance().Active);
	}

	[Theory]
	[InlineData("Debit", 4600, 2000)]
	[InlineData("Credit", 5000, 1600)]
	public void BuyingARoomPlacesItAndGivesADreamRoom(string payment, int funds, int credit)
	{
		buildingInterface b = Play.Start();
		// Tenant 3 goes on the roster so the test can check that buying RB21 counts as its dream
		// room.
		tenant clara = XMLReader.Instance().GetTenant(3);
		roster.Instance().tenants.Add(clara);

		string shown = Build("RB21", Slot, payment) + Play.Run("show");

		// (20, 20) is the tile of StraightTile 1-1, which the show line reports at (20.0, 0.0,
		// 20.0); index 0 is the top-left slot.
		room placed = Play.TileAt(20f, 20f).Rooms[0];
		Assert.Equal(3, ((Bedroom)placed).StarValue);
		Assert.Equal("RB21", placed.RoomObject.name);
		Assert.Equal("roomSlot1", placed.RoomObject.tag);
		Assert.Equal("RB21", placed.RoomObject.renderer.material.name);
		Assert.Equal(RoomPosition.topLeft, placed.RoomPosition);
		Assert.Same(placed, b.bedroomsOwned[0]);
		Assert.True(clara.HasDreamRoom());
		Assert.Equal(funds, Play.Manager.funds);
		Assert.Equal(credit, Play.Manager.credit);
		Assert.Contains("tile straight (20.0, 0.0, 20.0): RB21 - - -", shown);
		Assert.Contains("pop-up Build PopUp shop", shown);
		// The camera came over the slot.
		Assert.True(Vector3.Distance(new Vector3(55f, 80f, 65f), Camera.main.transform.parent.position) < 1f);
	}

	[Fact]
	public void HouseValuesFollowTheRoomsInTheTiles()
	{
		buildingInterface b = Play.Start();
		tile t = Play.TileAt(20f, 20f);
		// Rooms are written straight into slots 0, 1 and 3 without being bought, so
		// UpdateHouseValues has to rebuild the owned lists from the tile alone.
		t.Rooms[0] = b.CreateNewSocialRoom("RS32");
		t.Rooms[1] = b.CreateNewBedRoom("RB21");
		t.Rooms[3] = b.CreateNewUtilityRoom("RU12");

		Play.Manager.UpdateHouseValues();

		Assert.Equal(2, Play.Manager.GetTotalSocial);
		Assert.Same(t.Rooms[0], Assert.Single(b.socialRoomsOwned));
		Assert.Same(t.Rooms[1], Assert.Single(b.bedroomsOwned));
		Assert.Same(t.Rooms[3], Assert.Single(b.utilityRoomsOwned));
	}

	[Fact]
	public void TooLittleMoneyPlacesNothing()
	{
		buildingInterface b = Play.Start();
		// 100 is below RB21's price of 400, so payment fails and nothing may change.
		Play.Manager.funds = 100;

		Build("RB21", Slot, "Debit");

		Assert.Null(Play.TileAt(20f, 20f).Rooms[0]);
		// The slot keeps its own name, so no room object replaced it.
		Assert.Equal("Room Slot 1", Program.Find(Slot).name);
		Assert.Equal(100, Play.Manager.funds);
		Assert.Equal(0, Play.Manager.housePaid);
		Assert.Equal(buildingInterface.buildingState.browsing, b.buildState);
	}

	[Fact]
	public void RemodellingCostsTwoThirdsAndMovesTheTenant()
	{
		buildingInterface b = Play.Start();
		Build("RB11", Slot, "Debit");
		b.GeneratePotentialTenants(0, 0);
		tenant bruno = XMLReader.Instance().GetTenant(2);
		// Sets tenant 2 up with a bedroom; the checks below expect that tenant to end up in the
		// remodelled room with a room value of 3.
		b.canHasBedroom(2, bruno);

		// Tapping the built room, now the RB11 child of the tile, starts a remodel rather than a
		// new build.
		Play.Run("click RB21", "tap StraightTile 1-1/RB11", "wait 80");
		Assert.Equal(1, PopUps("Remodel Approval"));
		Play.Run("click Pay", "wait 2");

		Bedroom remodelled = (Bedroom)Play.TileAt(20f, 20f).Rooms[0];
		// 5000, minus 300 for RB11, minus 266 for the remodel, which is two thirds of RB21's 400
		// (266.67) rounded down.
		Assert.Equal(5000 - 300 - 266, Play.Manager.funds);
		Assert.Same(remodelled, bruno.OwnedBedroom);
		Assert.Same(bruno, remodelled.currentTen);
		Assert.Equal(3, bruno.roomValueChosen);
		Assert.Equal(0, PopUps("Remodel Approval"));
		Assert.Same(remodelled, Assert.Single(b.bedroomsOwned));
	}

	[Fact]
	public void ALowerRoomIsRefusedWithTheDenyPopUp()
	{
		buildingInterface b = Play.Start();
		Build("RB21", Slot, "Debit");

		// Putting RB11 onto an RB21 room is refused, so the deny pop-up appears instead of the
		// approval one.
		Play.Run("click RB11", "tap StraightTile 1-1/RB21", "wait 80");

		Assert.Equal(1, PopUps("Remodel Deny"));
		Assert.Equal(buildingInterface.buildingState.browsing, b.buildState);
		Play.Run("click Cancel");
		Assert.Equal(0, PopUps("Remodel Deny"));
		// 4600 is what remained after buying RB21 by debit, so the refusal and the cancel charged
		// nothing.
		Assert.Equal(4600, Play.Manager.funds);
	}

	[Fact]
	public void PreviewCrossFadesUntilCleared()
	{
		buildingInterface b = Play.Start();
		GameObject slot = Program.Find(Slot);

		// The purchase is left unpaid after 10 frames so the preview can be checked while it runs.
		Play.Run("shop", "click RB21", "tap " + Slot, "wait 10");

		Material faded = slot.renderer.material;
		Assert.Equal("DefaultTile", faded.mainTexture.name);
		Assert.Equal(new Vector2(0.48f, 1f), faded.mainTextureScale);
		Assert.True(faded.color.a < 1f);
		GameObject preview = FindPreview(slot);
		Assert.Equal("RB21", preview.renderer.material.mainTexture.name);
		// The two alphas sum to 1 within three decimals, so the preview fades in as the slot fades
		// out.
		Assert.Equal(1f - faded.color.a, preview.renderer.material.color.a, 3);

		b.PreviewRoomClear();
		Assert.Null(FindPreview(slot));
		// Clearing the preview does not restore the slot by itself; RevertPlacingTile puts back
		// the default material at full opacity.
		b.RevertPlacingTile();
		Assert.Equal("default_tile_floor", slot.renderer.material.name);
		Assert.Equal(1f, slot.renderer.material.color.a);
	}

	private static GameObject FindPreview(GameObject slot)
	{
		foreach (Object o in Object.FindSceneObjectsOfType(typeof(GameObject)))
		{
			GameObject go = (GameObject)o;
			// The preview is a root object with the slot's name that is not the slot itself.
			if (go != slot && go.name == slot.name && go.transform.parent == null)
			{
				return go;
			}
		}
		return null;
	}

	private static string TapHighlight(Vector3 position)
	{
		// Turns a world point into the screen pixels that the tap command takes, with the
		// fractions cut off.
		Vector3 screen = Camera.main.WorldToScreenPoint(position);
		return "tap " + (int)screen.x + " " + (int)screen.y;
	}

	private static int Highlights(string name)
	{
		int count = 0;
		foreach (Object o in Object.FindSceneObjectsOfType(typeof(GameObject)))
		{
			count += o.name == name ? 1 : 0;
		}
		return count;
	}

	[Fact]
	public void PlacingATileReplacesGrassNextToTheHouse()
	{
		Play.Start();
		// Node count before building, so the check below can expect 15 more nodes from the new
		// tile.
		int nodes = nodeInterface.FindSceneObjectsOfType(typeof(node)).Length;
		Vector3 rig = Camera.main.transform.parent.position;

		Play.Run("shop", "click T0");
		Assert.Equal(8, Highlights("greenTile"));
		Assert.Equal(4, Highlights("redTile"));
		// Taps the highlight at x 0, z 40, which is where the placed tile is checked below.
		Play.Run(TapHighlight(new Vector3(0f, 2f, 40f)), "wait 80");
		Assert.NotEqual(rig, Camera.main.transform.parent.position);
		Play.Run("click Pay", "wait 2");

		tile placed = Play.TileAt(0f, 40f);
		Assert.Equal(tileTypes.straight, placed.tileType);
		Assert.Equal("Tile", placed.TileObject.tag);
		Assert.Equal(2, placed.TrashNodes.Count);
		Assert.Equal(nodes + 15, Play.Manager.mainRef.nInterface.nodes.Count);
		// 5000 minus 1000 for the T0 tile leaves 4000.
		Assert.Equal(4000, Play.Manager.funds);
		Assert.Equal(0, Highlights("greenTile"));
	}

	[Fact]
	public void AFailedTilePaymentRevertsToGrass()
	{
		Play.Start();
		// With no funds the T1 payment fails, and the tile placed at (0, 40) has to turn back into
		// grass.
		Play.Manager.funds = 0;

		Play.Run("shop", "click T1", TapHighlight(new Vector3(0f, 2f, 40f)), "wait 80", "click Pay", "wait 2");

		tile reverted = Play.TileAt(0f, 40f);
		Assert.Equal(tileTypes.grass, reverted.tileType);
		Assert.True(reverted.TileObject);
		Assert.Equal("GrassTile", reverted.TileObject.name);
		Assert.Equal(0, Play.Manager.housePaid);
		Assert.Equal(0, Highlights("greenTile"));
	}

	[Fact]
	public void SwitchingTabsOrCancellingClearsAPlacement()
	{
		buildingInterface b = Play.Start();

		Play.Run("shop", "click T2");
		// SwitchedTabs is called directly; like Cancel below, it must leave no greenTile
		// highlights and no OutdoorTile object.
		b.SwitchedTabs();
		Assert.Equal(0, Highlights("greenTile"));
		Assert.Equal(0, Highlights("OutdoorTile"));

		Play.Run("click T2", "click Cancel");
		Assert.Equal(0, Highlights("greenTile"));
		Assert.Equal(0, Highlights("OutdoorTile"));
	}

	[Fact]
	public void ALoadedHouseGetsItsRoomsAndTilesBack()
	{
		buildingInterface b = Play.Start();
		tile t = Play.TileAt(20f, 20f);
		// Builds what a load leaves behind: a room that has only a material name and a position,
		// and a tile with no object.
		Bedroom saved = new Bedroom { RoomMaterialName = "RB21", RoomPosition = RoomPosition.topRight };
		t.Rooms[1] = saved;
		b.bedroomsOwned.Add(saved);
		tile grass = Play.TileAt(60f, 20f);
		GameObject standing = grass.TileObject;
		// The grass object still stands after the field is cleared, so the test can check that
		// PlaceTileAfterLoad destroys it.
		grass.TileObject = null;

		b.SetRooms(t);
		b.InitiailizeRoomTextures();
		b.PlaceTileAfterLoad(tileTypes.circular, grass.Location);

		// The loaded room is bound to the RB21 child of its tile, and topRight gives the roomSlot2
		// tag.
		Assert.Same(Program.Find("StraightTile 1-1").transform.FindChild("RB21").gameObject, saved.RoomObject);
		Assert.Equal("roomSlot2", saved.RoomObject.tag);
		Assert.Equal("RB21", saved.RoomObject.renderer.material.name);
		Assert.Equal("RB21", saved.RoomMaterial.name);
		Assert.False(standing);
		Assert.Equal(tileTypes.circular, grass.tileType);
		Assert.Equal("CircularTile", grass.TileObject.name);
	}
}
