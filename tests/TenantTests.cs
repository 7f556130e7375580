/*
 * Covers tenant data and bedroom handling. XMLReader loads the roster from Tenants.xml, and
 * buildingInterface fills the shared EventInterface with candidates while skipping tenants already
 * on the roster. Bedrooms are looked up by star value, handed to a tenant and taken back.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class TenantTests
{
	[Fact]
	public void RosterIsReadFromTheXml()
	{
		Play.Start();
		XMLReader reader = XMLReader.Instance();

		Assert.Equal(4, reader.GetCount());
		Assert.Equal("Clara", reader.GetTenant(3).GetName());
		Assert.Equal("3", reader.GetTenant(3).GetId());
		Assert.Equal("RB21", reader.GetTenant(3).BonusRoom);
		// An id with no record gives null.
		Assert.Null(reader.GetTenant(99));

		// The same roster saved without a byte order mark.
		string folder = Directory.CreateTempSubdirectory().FullName;
		// ReadAllText drops the byte order mark and WriteAllText writes UTF-8 without one, so the
		// copy has none.
		File.WriteAllText(Path.Combine(folder, "PlainTenants.xml"), File.ReadAllText(Path.Combine(Resources.folder, "Tenants.xml")));
		// The folder is redirected so the new reader loads the copy from the temporary folder.
		Resources.folder = folder;
		GameObject holder = new GameObject("Plain XML Reader");
		// The holder stays inactive while fileName is set, so the reader loads PlainTenants once
		// it is activated.
		holder.SetActive(false);
		XMLReader plain = holder.AddComponent<XMLReader>();
		plain.fileName = "PlainTenants";
		holder.SetActive(true);
		Assert.Equal(4, plain.GetCount());
		Directory.Delete(folder, true);
	}

	[Fact]
	public void FirstCandidatesAreRerolledToFitTheHouse()
	{
		buildingInterface b = Play.Start();
		b.bedroomsOwned.Add(b.CreateNewBedRoom("RB21"));

		b.GeneratePotentialTenants(1, 2);

		EventInterface events = EventInterface.Instance();
		// Only the agreeable tenants ask for no social value, which the empty house has.
		Assert.Equal(0, events.GetPotentialTenants(0).SocialReq);
		Assert.NotNull(events.GetPotentialTenants(1));
		Assert.False(events.tenantState[0]);
	}

	[Fact]
	public void CandidatesAreCappedByTheRecordsLeft()
	{
		buildingInterface b = Play.Start();
		for (int id = 1; id <= 3; id++)
		{
			// With ids 1 to 3 on the roster only id 4 is left, so asking for three candidates
			// yields one.
			roster.Instance().tenants.Add(XMLReader.Instance().GetTenant(id));
		}

		b.GeneratePotentialTenants(0, 3);

		Assert.Single(EventInterface.Instance().potentialTenants);
		Assert.Equal(4, EventInterface.Instance().GetPotentialTenants(0).XmlId);
	}

	[Fact]
	public void BedroomsAreFoundGivenAndGivenBack()
	{
		buildingInterface b = Play.Start();
		Bedroom one = b.CreateNewBedRoom("RB01"), three = b.CreateNewBedRoom("RB21");
		b.bedroomsOwned.AddRange(new Bedroom[] { one, three });
		b.GeneratePotentialTenants(0, 0);
		tenant t = XMLReader.Instance().GetTenant(2);
		Bedroom found = null;

		// IsAvailableRoom reports through ref and accepts a room above the asked value. A request
		// for 2 finds the three-star room.
		Assert.True(b.IsAvailableRoom(2, ref found));
		Assert.Same(three, found);
		// CheckAvailableRooms only matches the exact value, so 2 finds nothing while 1 finds the
		// RB01 room.
		Assert.Null(b.CheckAvailableRooms(2, new List<Bedroom>(b.bedroomsOwned)));
		Assert.Same(one, b.CheckAvailableRooms(1, new List<Bedroom>(b.bedroomsOwned)));
		Assert.Same(three, b.GetAvailableBedroom(2));
		Assert.Same(one, b.GetAvailableBedroom(1));

		// canHasBedroom returns the star value of the room it gives, which is 3 for a request of
		// 2. It also links that room to the tenant and marks it Occupied.
		Assert.Equal(3, b.canHasBedroom(2, t));
		Assert.Same(three, t.OwnedBedroom);
		Assert.Equal(RoomState.Occupied, three.CurrentRoomState);
		Assert.False(b.hasBedroom(2));
		Assert.Same(one, b.GetLowestAvailableRoom(b.bedroomsOwned));

		// Giving the room back clears the tenant's link and frees the room, so hasBedroom(2) is
		// true again.
		b.giveBackBedroom(3, t);
		Assert.Null(t.OwnedBedroom);
		Assert.Equal(RoomState.NotOccupied, three.CurrentRoomState);
		Assert.True(b.hasBedroom(2));

		// Nothing above three stars is looked for.
		Assert.Equal(3, b.canHasBedroom(4, t));
		// A request for 4 still returns 3 but gives the tenant no room.
		Assert.Null(t.OwnedBedroom);
	}
}
