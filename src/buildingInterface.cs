/*
 * Runs the in-game build mode and bookkeeping for owned rooms and tenants. Each frame, Update
 * drives a small state machine in inputUpdate: a tap on a room slot or a highlighted grass tile
 * moves buildState from browsing to view, where the camera zooms in and centres on the target, and
 * then to finalize, where the purchase UI is shown. Once PayTime sets finalizeInit, the next
 * finalize frame charges funds, places the room or tile, and calls CancelPlacement to return to
 * browsing. initialize must run before Update, because it sets the camera and manager references
 * that every path uses. Room codes are decoded character by character into costs and star values.
 * roomValuesAvailable links GeneratePotentialTenants, canHasBedroom and giveBackBedroom.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

/// <summary>
/// Building interface.
/// </summary>
public class buildingInterface : MonoBehaviour
{
	/// <summary>
	/// The states.
	/// finalize means that a confirmation screen is going to pop up, after this and debiting or crediting a cost to the player
	/// </summary>
	public enum buildingState
	{
		/// <summary>
		/// browsing waits for a tap, view zooms and pans the camera onto the target, and finalize
		/// shows the purchase UI and then charges funds once finalizeInit is set.
		/// </summary>
		browsing,
		confirm,
		view,
		finalize,
	}
	
	[DoNotSerialize]
	private mainInterface mainRef;
	
	[DoNotSerialize]
	private managerInterface managerRef;
	
	[DoNotSerialize]
	private nodeInterface nodeRef;
	
	[DoNotSerialize]
	private roster mRoster;
	
	/// <summary>
	/// Current step of the build flow; inputUpdate switches on it every frame while Active is true.
	/// </summary>
	[DoNotSerialize]
	public buildingState buildState;
	
	/// <summary>
	/// Textures loaded from the Room Art folder by LoadResources, about 0.3 seconds after
	/// initialize.
	/// </summary>
	[DoNotSerialize]
	private List<Texture> buttons = new List<Texture>();
	
	/// <summary>
	/// On-screen GUITexture icons; hitTest checks presses against these so taps on them are not
	/// treated as world taps.
	/// </summary>
	[DoNotSerialize]
	private List<GUITexture> buttonsActive = new List<GUITexture>();
	
	char roomChar;
	
	float initTouchY;
	
	/// <summary>
	/// Direction of the placingTileFlux ping-pong; it flips each time the clamped value reaches 0
	/// or 1.
	/// </summary>
	bool placingTileFluxInc = true;
	bool canSelect;
	
	/// <summary>
	/// zoomT runs from 0 to 1 during the view zoom; startingZoomT holds its value at the moment of
	/// the tap, and finalize restores it.
	/// </summary>
	float zoomT, startingZoomT;
	
	Vector3 camLerpPos;
	
	/// <summary>
	/// previewInit marks that PreviewRoom has built its materials and clone; previewT is the 0..1
	/// crossfade alpha, and previewTPulse is its current direction.
	/// </summary>
	bool previewInit;
	bool previewTPulse;
	float previewT;
	GameObject previewRoom;
	Material prevRoomMat;
	Material newRoomMat;
	
	bool placingTile;
	/// <summary>
	/// Highlight and crossfade alpha for tile placement, bouncing between 0 and 1 at one unit per
	/// second.
	/// </summary>
	float placingTileFlux;
	
	GameObject highlightTileRedO;
	GameObject highlightTileGreenO;
	
	Vector2 firstScreenTouch;
	/// <summary>
	/// Position of the chosen green highlight, which sits 2 units above the real tile; placeTile
	/// and revertTile subtract those 2 units before looking the tile up.
	/// </summary>
	Vector3 tileLocation;
	
	/// <summary>
	/// Every highlight object spawned by SetTile; RemoveHighlightedTiles destroys the objects, but
	/// callers must clear the list themselves.
	/// </summary>
	List<GameObject> highlightedTiles = new List<GameObject>();
	
	GameObject previewStraight, previewCircular, previewOutdoor, previewGrass;
	GameObject tileToReplace;
	
	bool finalizeInit;
	[DoNotSerialize]
	public bool isUpgrading;
	/// <summary>
	/// prevRoomValue and newRoomValue, like currentPaymentType, are not read by this class's
	/// methods.
	/// </summary>
	managerInterface.PaymentType currentPaymentType;
	float prevRoomValue, newRoomValue;
	
	private Transform firstTileLoc;
	private RaycastHit rayHit;
	private Ray tileRay;
	private Transform tileLoc;
	
	[SerializeThis]
	public List<Bedroom> testRooms = new List<Bedroom>();
	
	[SerializeThis]
	public List<Bedroom> bedroomsOwned = new List<Bedroom>();
	
	[SerializeThis]
	public List<UtilityRoom> utilityRoomsOwned = new List<UtilityRoom>();
	
	[SerializeThis]
	public List<SocialRoom> socialRoomsOwned = new List<SocialRoom>();
	
	[DoNotSerialize]
	public List<List<float>> bedroomValue = new List<List<float>>();
	
	[DoNotSerialize]
	public List<List<float>> utilityValue = new List<List<float>>();
	
	[DoNotSerialize]
	public List<List<float>> socialValue = new List<List<float>>();

	
	/// <summary>
	/// Bedroom price is baseBedroomCost plus incrementBedroomCost for each star above one; utility
	/// and social rooms follow the same pattern with their own pair.
	/// </summary>
	public int baseBedroomCost = 200;
	public int incrementBedroomCost = 100;
	
	public int baseUtilityRoomCost = 250;
	public int incrementUtilityRoomCost = 100;
	
	public int baseSocialRoomCost = 300;
	public int incrementSocialRoomCost = 100;
	
	public float cameraSpeed = 1f;
	
	Camera myCamera;
	cameraSliding camSliding;
	
	tile currTile;
	
	float widthMargin, heightMargin;
	float identicalTimer;
	bool identicalActive;
	
	/// <summary>
	/// Star values of bedrooms that were free when GeneratePotentialTenants last ran; canHasBedroom
	/// removes entries as it assigns them, and giveBackBedroom adds them back.
	/// </summary>
	List<int> roomValuesAvailable = new List<int>();
	
	[DoNotSerialize]
	private bool isActive;
	/// <summary>
	/// Setting true creates the build popup only the first time, because buildTrans stays non-null
	/// afterwards; setting false changes only the flag, and Update then clears the buttons.
	/// </summary>
	public bool Active
	{
		set
		{
			isActive = value;
			if (isActive) {
				if (buildTrans == null) {
					mainRef.mInterface.CreateNGUI(ref buildTrans, buildingPopUp, Vector3.zero);
					buildState = buildingState.browsing;
					builds = buildTrans.GetComponentInChildren<Building>();
				}
			}
		}
		get
		{
			return isActive;
		}
	}
	
	[DoNotSerialize]
	private BuildingButton currentBuilding;
	
	[DoNotSerialize]
	public Transform buildingPopUp;
	
	[DoNotSerialize]
	private Transform buildTrans;
	
	private Building builds;
	
	[DoNotSerialize] 
	public Transform remodelApproval;
	
	[DoNotSerialize]
	public Transform remodelDeny;
	
	private Transform remodelPopUp;
	
	
	/// <summary>
	/// Singleton slot; Awake keeps the first instance that wakes and ignores any later ones.
	/// </summary>
	private static buildingInterface mInst;
	
	public int tileSize;
	
	private bool isBuilding;
	
	public static buildingInterface Instance()
	{
		return mInst;
	}
	
	void Awake()
	{
		if(!mInst)
		{
			mInst = this;
		}
		
	}
	
	/// <summary>
	/// Price of a room code. A 4-character code reads its type letter at index 1, and any other
	/// code reads it at index 0. For example, a bedroom whose star value is 3 gives quantity 2, so
	/// the cost is 2 × 100 + 200 = 400. A code starting with T costs 1000, and an unknown letter
	/// costs 0.
	/// </summary>
	public int GetRoomCost(string roomName)
	{
		int offset = 0;
		//Offset for Code names only
		if (roomName.Length == 4)
		{
			offset = 1;
		}
		else if (roomName.Length < 2)
		{
			Debug.LogError("Invalid room name!");
		}
		
		int quantity = 0;
		int cost = 0;
		
		switch (roomName[offset])
		{
		case 'B':
			quantity = GetRoomValue(roomName) - 1;
			cost = quantity * incrementBedroomCost + baseBedroomCost;
			break;
		
		case 'U':
			quantity = GetRoomValue(roomName) - 1;
			cost = quantity * incrementUtilityRoomCost + baseUtilityRoomCost;
			break;
		
		case 'S':
			quantity = GetRoomValue(roomName) - 1;
			cost = quantity * incrementSocialRoomCost + baseSocialRoomCost;
			break;
		
		case 'T':
			cost = 1000;
			break;
		}
		
		return cost;
	}
	
	/// <summary>
	/// Star value of a room code. A bedroom uses the digit at index 2 plus one, so '2' gives 3. A
	/// utility room wraps the digit at index 3 into the range 1..3, so '5' gives (4 % 3) + 1 = 2.
	/// Social rooms are handed to GetSocialRoomValue, and any other letter returns 0.
	/// </summary>
	public int GetRoomValue(string roomName)
	{
		int offset = 0;
		//Offset for Code names only
		if (roomName.Length == 4)
		{
			offset = 1;
		}
		else if (roomName.Length < 2)
		{
			Debug.LogError("Invalid room name!");
		}
		
		
		int value = 0;
		
		switch (roomName[offset])
		{
		case 'B':
			value = (int)(roomName[2] - '0') + 1;
			break;
		
		case 'U':
			value = (int)(roomName[3] - '0');
			value = (value - 1) % 3 + 1;
			break;
			
		
		case 'S':
			value = GetSocialRoomValue(roomName);
			break;
		}
		
		
		return value;
	}
	
	/// <summary>
	/// The digit at index 2 selects the social room kind and the digit at index 3 its level. Kinds
	/// 0 and 3 use the level directly, kinds 2, 5 and 6 add one, kinds 4 and 7 are fixed at 4, and
	/// kind 8 is fixed at 5. A kind digit outside 0..8 is returned unchanged as the value.
	/// </summary>
	public int GetSocialRoomValue(string roomName)
	{
		if (roomName.Length < 2)
		{
			Debug.LogError("Invalid room name!");
		}
		
		int tier = (int)(roomName[2] - '0');
		
		switch (tier)
		{
		case 0:
			//Number Room
			tier = (int)(roomName[3] - '0');
			break;
		
		case 1:
			//Snack Shop
			tier = (int)(roomName[3] - '0');
			// Snack shop levels above 6 map to 4; levels 1..6 wrap to 1..3, so '5' gives 2.
			if (tier > 6)
			{
				tier = 4;
				break;
			}
			else
			{
				tier = (tier - 1) % 3 + 1;
			}
			
			break;
			
		case 2:
			tier = (int)(roomName[3] - '0');
			tier += 1;
			break;
		
		case 3:
			//library
			tier = (int)(roomName[3] - '0');
			break;
		
		case 4:
			//gambling
			tier = 4;
			//value fixed at 4
			break;
		
		case 5:
			//theater
			tier = (int)(roomName[3] - '0');
			tier += 1;
			break;
		
		case 6:
			//game room
			tier = (int)(roomName[3] - '0');
			tier += 1;
			break;
		
		case 7:
			//mom's room
			tier = 4;
			//value fixed at 4
			break;
		
		case 8:
			//gold room
			tier = 5;
			//value fixed at 5
			break;
			
		}
		
		return tier;
	}
	
	/// <summary>
	/// Builds the bedroom record from the code alone; RoomObject, material and position are
	/// assigned later by placeRoom.
	/// </summary>
	public Bedroom CreateNewBedRoom(string roomName)
	{
		
		
		if (roomName.Length < 2)
		{
			Debug.LogError("Invalid room name!");
		}
		
		Bedroom bedRoom = new Bedroom
			{
				StarValue = GetRoomValue(roomName),
				RoomCost = GetRoomCost(roomName)
			};
		
		return bedRoom;
	}
	
	public UtilityRoom CreateNewUtilityRoom(string roomName)
	{
		if (roomName.Length < 2)
		{
			Debug.LogError("Invalid room name!");
		}
		
		UtilityRoom utilRoom = new UtilityRoom
			{
				UtilityValue = GetRoomValue(roomName),
				RoomCost = GetRoomCost(roomName)
			};
		
		return utilRoom;
	}
	
	public SocialRoom CreateNewSocialRoom(string roomName)
	{
		
		if (roomName.Length < 2)
		{
			Debug.LogError("Invalid room name!");
		}
		
		SocialRoom SociRoom = new SocialRoom
			{
				SocialValue = GetRoomValue(roomName),
				RoomCost = GetRoomCost(roomName)
			};
		
		return SociRoom;
	}
	
	/// <summary>
	/// Restores materials after loading: each owned room with a saved material name has that
	/// material reloaded from Resources and applied to its RoomObject, which is also renamed after
	/// it. Rooms with an empty name keep their current look. Each RoomObject must already be set,
	/// for example by SetRooms.
	/// </summary>
	public void InitiailizeRoomTextures()
	{
		foreach (Bedroom bRoom in bedroomsOwned)
		{
			if (bRoom.RoomMaterialName != string.Empty)
			{
				Material m = Resources.Load("Graphics/Building Interface/Room Stuff/Materials/" + bRoom.RoomMaterialName) as Material;
				bRoom.RoomMaterial = m;
				bRoom.RoomObject.renderer.material = m;
				bRoom.RoomObject.name = bRoom.RoomMaterialName;
			}
			
		}
		
		foreach (UtilityRoom uRoom in utilityRoomsOwned)
		{
			if (uRoom.RoomMaterialName != string.Empty)
			{
				Material m = Resources.Load("Graphics/Building Interface/Room Stuff/Materials/" + uRoom.RoomMaterialName) as Material;
				uRoom.RoomMaterial = m;
				uRoom.RoomObject.renderer.material = m;
				uRoom.RoomObject.name = uRoom.RoomMaterialName;
			}
			
		}
		
		foreach (SocialRoom sRoom in socialRoomsOwned)
		{
			if (sRoom.RoomMaterialName != string.Empty)
			{
				Material m = Resources.Load("Graphics/Building Interface/Room Stuff/Materials/" + sRoom.RoomMaterialName) as Material;
				sRoom.RoomMaterial = m;
				sRoom.RoomObject.renderer.material = m;
				sRoom.RoomObject.name = sRoom.RoomMaterialName;
			}
			
		}
		
		
	}
	
	/// <summary>
	/// Maps a slot to a quadrant by the sign of its local x and z. A value of exactly 0 counts as
	/// left or bottom, so (0, 0, 0) gives botLeft.
	/// </summary>
	public RoomPosition DetermineRoomPosition(Transform newRoomTransform)
	{
		Vector3 roomSlotPosition = newRoomTransform.localPosition;
		
		bool roomSlotIsZero = true;
		
		if (roomSlotPosition.x > 0)
		{
			if (roomSlotPosition.z > 0)
			{
				return RoomPosition.topRight;
			}
			else
			{
				return RoomPosition.botRight;
			}
		}
		else
		{
			if (roomSlotPosition.z > 0)
			{
				return RoomPosition.topLeft;
			}
			else
			{
				return RoomPosition.botLeft;
			}
		}
		
	}
	
	/// <summary>
	/// GetComponentsInChildren also returns the tile's own transform; only transforms whose name
	/// starts with "R" are kept as slots.
	/// </summary>
	private List<Transform> GetRoomSlots(tile Tile)
	{
		List<Transform> roomSlots = new List<Transform>(Tile.TileObject.GetComponentsInChildren<Transform>());
		
		List<Transform> properRoomSlots = new List<Transform>();
		
		foreach (Transform currentRoomSlot in roomSlots)
		{
			if (currentRoomSlot.name.StartsWith("R"))
			{
				properRoomSlots.Add(currentRoomSlot);
			}
		}
		return properRoomSlots;
	}
	
	/// <summary>
	/// Reattaches each non-null room on a tile to the slot whose quadrant matches its saved
	/// RoomPosition, then renames that slot after the room's material.
	/// </summary>
	public void SetRooms(tile t)
	{
		List<Transform> roomSlots = GetRoomSlots(t);
		
		foreach (room r in t.Rooms)
		{
			if (r != null)
			{
				r.RoomObject = DetermineCorrectRoomSlot(roomSlots, r);
				r.RoomObject.name = r.RoomMaterialName;
			}
		}
		
	}
	
	/// <summary>
	/// Returns the first slot in list order whose quadrant equals the room's position, or null when
	/// none matches.
	/// </summary>
	private GameObject DetermineCorrectRoomSlot(List<Transform> possibleRoomSlots, room r)
	{
		foreach (Transform roomSlot in possibleRoomSlots)
		{
			if (DetermineRoomPosition(roomSlot) == r.RoomPosition)
			{
				return roomSlot.gameObject;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// The room type is read at index 1, so only 4-character codes decode as intended. The new room
	/// takes over the tapped slot tileLoc, and setTileInScript stores it in the owning tile's Rooms
	/// array and returns the slot tag, which is written back onto the object.
	/// </summary>
	public void placeRoom(string materialKey)
	{
		room roomchoice = null;
		switch (materialKey[1])
		{
		case 'B':
			roomchoice = CreateNewBedRoom(materialKey);
			break;
		
		case 'U':
			roomchoice = CreateNewUtilityRoom(materialKey);
			break;
		
		case 'S':
			roomchoice = CreateNewSocialRoom(materialKey);
			break;
		
		default:
			Debug.LogError("Invalid room name!");
			break;
		
		}
		
		Material newRoom = Resources.Load("Graphics/Building Interface/Room Stuff/Materials/" + materialKey) as Material;
		roomchoice.RoomMaterial = newRoom;
		roomchoice.RoomObject = tileLoc.gameObject;
		roomchoice.RoomObject.tag = setTileInScript(roomchoice);
		
		// On an upgrade, a tenant who held the old bedroom at this slot is moved onto the new room
		// and takes its star value. The old room object leaves bedroomsOwned when
		// UpdateHouseValues rebuilds the owned lists from the tiles.
		if (isUpgrading)
		{
			foreach (Bedroom bRoom in bedroomsOwned)
			{
				if (bRoom.RoomObject == tileLoc.gameObject)
				{
					// A matching old bedroom with no tenant ends the search, and the new room
					// stays unoccupied.
					if (bRoom.currentTen == null)
					{
						break;
					}
					
					if (bRoom.currentTen.GetName() != string.Empty)
					{
						((Bedroom)roomchoice).currentTen = bRoom.currentTen;
						bRoom.currentTen.OwnedBedroom = (Bedroom)roomchoice;
						bRoom.currentTen.roomValueChosen = ((Bedroom)roomchoice).StarValue;
						((Bedroom)roomchoice).CurrentRoomState = RoomState.Occupied;
						
					}
				}
			}
		}
		
		// Renaming the slot to the code is what lets checkRoomPlacement later treat it as an
		// occupied slot to upgrade.
		tileLoc.name = materialKey;
		tileLoc.gameObject.renderer.material = newRoom;
		
		

		roomchoice.RoomPosition = DetermineRoomPosition(roomchoice.RoomObject.transform);
		// Runs after the slot, material and position are set, so the house totals see the finished
		// room.
		managerRef.UpdateHouseValues();
		
	}
	
	/// <summary>
	/// Finds the slot tileLoc among the children of every non-grass tile and stores the room at
	/// index N−1 for tag roomSlotN. Returns the tag, or an empty string when no tile owns tileLoc.
	/// </summary>
	public string setTileInScript(room newRoom)
	{
		
		string theRoomSlot = string.Empty;
		
		foreach (tile Tiles in mainRef.TileData.GetDatabase())
		{
			if (Tiles.tileType == tileTypes.grass)
			{
				continue;
			}
			
			foreach (Transform children in Tiles.TileObject.GetComponentsInChildren<Transform>())
			{
				if (children.tag == "roomSlot1" || children.tag == "roomSlot2" || children.tag == "roomSlot3" || children.tag == "roomSlot4")
				{
					if (children.transform == tileLoc)
					{
						switch (children.tag)
						{
						case "roomSlot1":
							theRoomSlot = "roomSlot1";
							Tiles.Rooms[0] = newRoom;
							break;
						case "roomSlot2":
							theRoomSlot = "roomSlot2";
							Tiles.Rooms[1] = newRoom;
							break;
						case "roomSlot3":
							theRoomSlot = "roomSlot3";
							Tiles.Rooms[2] = newRoom;
							break;
						case "roomSlot4":
							theRoomSlot = "roomSlot4";
							Tiles.Rooms[3] = newRoom;
							break;
							
						default:
							break;
						}
					}
				}
			}
		}
		return theRoomSlot;
	}
		
		// Update is called once per frame
		void Update ()
		{
			// The ray is captured only on the press frame, even when inactive; inputUpdate and
			// placingTileUpdate reuse its direction on release, so the release is tested along the
			// press direction.
			if (Input.GetMouseButtonDown(0))
			{
					tileRay = myCamera.ScreenPointToRay(Input.mousePosition);
			}
		
		if (isActive)
		{
			inputUpdate();
			// In room mode, the preview crossfade runs only during view and finalize; leaving
			// those states tears the preview down once, guarded by previewInit.
			if (!placingTile)
			{
				if (buildState == buildingState.view || buildState == buildingState.finalize)
				{
					PreviewRoom();
				}
				else if (previewInit)
				{
					PreviewRoomClear();
				}
			}
			else
			{
				placingTileUpdate();
			}
		}
		else
		{
			ResetButtons();
		}
	}
	
	/// <summary>
	/// The first call swaps the slot to a transparent copy of its texture and spawns a clone,
	/// scaled 50× in x and z, showing the new room's texture. Later calls crossfade the two, with
	/// the slot at alpha 1−previewT and the clone at previewT. previewT climbs to 1 and falls back
	/// to 0 at one unit per second, so each full pulse takes about two seconds.
	/// </summary>
	private void PreviewRoom()
	{
		if (!previewInit)
		{
			prevRoomMat = new Material(Shader.Find("Transparent/Diffuse"));
			
			prevRoomMat.mainTexture = tileLoc.gameObject.renderer.material.mainTexture;
			// The default floor texture is tiled at 0.48 horizontally and mirrored unless the
			// parent tile's name starts with S or C; RevertPlacingTile applies the same rule.
			if (prevRoomMat.mainTexture.name == "DefaultTile")
			{
				if (tileLoc.parent.name[0] == 'S' || tileLoc.parent.name[0] == 'C')
				{
					prevRoomMat.mainTextureScale = new Vector2(0.48f, 1f);
				}
				else
				{
					prevRoomMat.mainTextureScale = new Vector2(-0.48f, 1f);
				}
				
			}
			
			newRoomMat = new Material(Shader.Find("Transparent/Diffuse"));
			
			string newRoomAsset = currentBuilding.GetRoomCode();
			
			Material mNew = Resources.Load("Graphics/Building Interface/Room Stuff/Materials/" + newRoomAsset) as Material;
			
			newRoomMat.mainTexture = mNew.mainTexture;
			
			tileLoc.gameObject.renderer.material = prevRoomMat;
			
			previewRoom = Instantiate(tileLoc.gameObject, tileLoc.transform.position, tileLoc.transform.rotation) as GameObject;
			
			previewRoom.transform.localScale = new Vector3(previewRoom.transform.localScale.x * 50, previewRoom.transform.localScale.y, previewRoom.transform.localScale.z * 50);
			previewRoom.renderer.material = newRoomMat;
			
			previewInit = true;
		}
		else
		{
			tileLoc.gameObject.renderer.material.color = new Color(tileLoc.gameObject.renderer.material.color.r,
																		tileLoc.gameObject.renderer.material.color.g,
																		tileLoc.gameObject.renderer.material.color.b,
																		1f - previewT);
			previewRoom.renderer.material.color = new Color(previewRoom.renderer.material.color.r,
																previewRoom.renderer.material.color.g,
																previewRoom.renderer.material.color.b,
																previewT);
			
			if (!previewTPulse)
			{
				previewT += Time.deltaTime;
				previewT = Mathf.Clamp01(previewT);
				if (previewT == 1f)
				{
					previewTPulse = true;
				}
			}
			else
			{
				previewT -= Time.deltaTime;
				previewT = Mathf.Clamp01(previewT);
				if (previewT == 0f)
				{
					previewTPulse = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Destroys the preview materials and clone and clears previewInit, so the next PreviewRoom
	/// call rebuilds them from scratch.
	/// </summary>
	public void PreviewRoomClear()
	{
		Destroy(prevRoomMat);
		Destroy(newRoomMat);
		prevRoomMat = newRoomMat = null;
		
		if (previewRoom)
		{
			Destroy(previewRoom.gameObject);
		}
		previewRoom = null;
		previewInit = false;
	}
	
	/// <summary>
	/// Decides whether the tapped slot can take the selected room. An empty slot, still carrying
	/// its default "Room Slot N" name, goes straight to view as a new build. A slot renamed to a
	/// room code counts as an upgrade only if the type letter matches, the utility subtype at index
	/// 2 also matches for utility rooms, and the existing value is below the selected building's
	/// social value. Otherwise the deny popup opens, unless a popup already exists.
	/// </summary>
	private void checkRoomPlacement(Transform check)
	{
		string trimmedSlot = string.Empty;
		for (int da = 0; da < 4; da++)
		{
			trimmedSlot += check.name[da];
		}
		
		if (check.name == "Room Slot 1" || check.name == "Room Slot 2" || check.name == "Room Slot 3" || check.name == "Room Slot 4")
		{
			buildState = buildingState.view;
			startingZoomT = zoomT;
			mainRef.canSlide = false;
			isUpgrading = false;
			return;
		}
		
		// The existing room's value is computed with GetSocialRoomValue for every room type. For
		// example, a code with '2' and '1' at indexes 2 and 3 gives 2, so an upgrade needs a
		// social value of at least 3.
		int cValue = GetSocialRoomValue(check.name);
		bool canPlaceNewRoom = false;
		
		
		if (currentBuilding.GetRoomCode()[1] == check.name[1])
		{
			canPlaceNewRoom = true;
			
			
			if (check.name[1] == 'U')
			{
				if (check.name[2] != currentBuilding.GetRoomCode()[2])
				{
					canPlaceNewRoom = false;
				}
			}
		}
		
		
		if (cValue >= currentBuilding.GetSocial())
		{
			canPlaceNewRoom = false;
		}
			
		
		if (canPlaceNewRoom)
		{
			buildState = buildingState.view;
			startingZoomT = zoomT;
			
			mainRef.canSlide = false;
			isUpgrading = true;
		}
		
		if (!canPlaceNewRoom && remodelPopUp == null)
		{
			managerRef.CreateNGUI(ref remodelPopUp, remodelDeny, remodelDeny.localPosition);
		}
	}
	
	private void ClearActiveButtons()
	{
		// The loop index never advances; each pass destroys and removes element 0 until the list
		// is empty.
		for (int i = 0; i < buttonsActive.Count;)
		{
			Destroy(buttonsActive[i].gameObject);
			buttonsActive.Remove(buttonsActive[i]);
		}
	}
	
	/// <summary>
	/// Spawns an 80×80 pixel icon at viewport position (0, 1), named after its texture so it can be
	/// identified later.
	/// </summary>
	private void AddButtonToActive(Texture addedTexture)
	{
		GameObject buttono = Instantiate(Resources.Load("Graphics/Building Interface/Room Stuff/BaseIcon"))as GameObject;
		
		GUITexture guiT = buttono.GetComponent<GUITexture>();
		
		guiT.texture = addedTexture;
		
		guiT.transform.position = Vector3.up;
		
		guiT.pixelInset = new Rect(0, 0, 80, 80);
		
		buttono.AddComponent<AdjustGUITextures>();
		
		buttono.name = addedTexture.name;
		
		buttonsActive.Add(guiT);
		
		
	}
	
	private void ResetButtons()
	{
		for (int i = 0; i < buttonsActive.Count; i++)
		{
			Destroy(buttonsActive[i]);
			buttonsActive.Remove(buttonsActive[i]);
		}
	}
	
	/// <summary>
	/// Converts the mouse position to a screen fraction and tests it against each icon's rectangle,
	/// widened by the margins. For example, an 80-pixel-wide icon on a 1000-pixel screen spans 0.08
	/// plus widthMargin on each side. When icons overlap, the one with the larger z, which
	/// GUITexture draws on top, wins.
	/// </summary>
	private GUITexture hitTest()
	{
		Vector2 pos = Vector2.zero;
		pos = Input.mousePosition;
		GUITexture returnValue = null;
		
		foreach (GUITexture texts in buttonsActive)
		{
			if (pos.x / Screen.width > texts.transform.position.x - widthMargin)
			{
				if (pos.x / Screen.width < texts.transform.position.x + (texts.pixelInset.width / Screen.width) + widthMargin)
				{
					if (pos.y / Screen.height > texts.transform.position.y - heightMargin)
					{
						if (pos.y / Screen.height < texts.transform.position.y + (texts.pixelInset.height / Screen.height) + heightMargin)
						{
							if (returnValue == null || returnValue.transform.position.z < texts.transform.position.z)
							{
								returnValue = texts;
							}
						}
					}
				}
			}
		}
		return returnValue;
	}
	
	/// <summary>
	/// Per-frame logic while placing a tile. Highlights pulse in alpha between 70/255 and 130/255.
	/// Until payment starts, the grass preview fades in as the new tile preview fades out, together
	/// with their child renderers. A tap on a green highlight selects it.
	/// </summary>
	private void placingTileUpdate()
	{
		placingTileFlux += (placingTileFluxInc ? Time.deltaTime : -Time.deltaTime);
		placingTileFlux = Mathf.Clamp01(placingTileFlux);
		
		if (placingTileFlux == 1f || placingTileFlux == 0f)
		{
			placingTileFluxInc = !placingTileFluxInc;
		}
		
		foreach (GameObject go in highlightedTiles)
		{
			go.renderer.material.color = new Color(go.renderer.material.color.r, go.renderer.material.color.g, go.renderer.material.color.b, (70f + (60f * placingTileFlux))/255f);
		}
		
		if (!finalizeInit)
		{
			if (tileToReplace != null)
			{
				
				tileToReplace.renderer.material.color = new Color(tileToReplace.renderer.material.color.r, tileToReplace.renderer.material.color.g, tileToReplace.renderer.material.color.b, placingTileFlux);
				
				foreach (Transform t in tileToReplace.transform)
				{
					if (t.renderer == null)
					{
						continue;
					}
					t.renderer.material.color = new Color(t.renderer.material.color.r, t.renderer.material.color.g, t.renderer.material.color.b, placingTileFlux);
				}
			}
			
			if (currTile != null)
			{
				
				currTile.TileObject.renderer.material.color = new Color(currTile.TileObject.renderer.material.color.r, currTile.TileObject.renderer.material.color.g, currTile.TileObject.renderer.material.color.b, 1f - placingTileFlux);
				
				
				foreach (Transform t in currTile.TileObject.transform)
				{
					if (t.renderer == null)
					{
						continue;
					}
					t.renderer.material.color = new Color(t.renderer.material.color.r, t.renderer.material.color.g, t.renderer.material.color.b, 1f - placingTileFlux);
				}
			}
		}
		
		bool pressed = false, pressedDown = false, pressedUp = false;
		
		Vector2 screenhit = Vector2.zero;
		
		pressed = Input.GetMouseButtonUp(0) || Input.GetMouseButtonDown(0);
			
		if (pressed)
		{
			screenhit = Input.mousePosition;
			pressedUp = Input.GetMouseButtonUp(0);
			pressedDown = Input.GetMouseButtonDown(0);
		}
		
		if (pressed)
		{
			if  (pressedDown)
			{
				firstScreenTouch = screenhit;
				tileRay = myCamera.ScreenPointToRay(screenhit);
				if (Physics.Raycast(tileRay.origin, tileRay.direction, out rayHit))
				{
					firstTileLoc = rayHit.transform;
				}
			}
			else if (pressedUp)
			{
				float screenDistance = Vector2.Distance(firstScreenTouch, screenhit);
				
				// A press and release that move less than 20 pixels and hit the same collider
				// count as a tap; larger movements are treated as drags and ignored.
				if (screenDistance < 20f)
				{
					if (Physics.Raycast(tileRay.origin, tileRay.direction, out rayHit))
					{
						if (rayHit.transform == firstTileLoc)
						{
							foreach (GameObject go in highlightedTiles)
							{
								if (rayHit.transform.position == go.transform.position)
								{
									// Only green highlights can be chosen; red ones mark tiles
									// that are already built.
									if (go.name == "greenTile")
									{
										tileLocation = go.transform.position;
										buildState = buildingState.view;
										startingZoomT = zoomT;
									}
								}
							}
						}
					}
				}
			}
		}
	}
		
		/// <summary>
		/// The digit after T picks the tile type, from '0' for straight to '3' for grass. The
		/// preview spawns 50 units below the origin, out of view, until finalize moves it onto the
		/// target. Grass tiles with an adjacent built tile get a green highlight and every
		/// non-grass tile gets a red one, each raised 2 units.
		/// </summary>
		private void SetTile(char tileNum)
		{
			
			currTile = new tile();
			switch (tileNum)
			{
			case '0':
				currTile.Initialize(tileTypes.straight, false);
				currTile.TileObject = Instantiate(previewStraight, Vector3.up * -50f, Quaternion.identity) as GameObject;
				break;
			
			case '1':
				currTile.Initialize(tileTypes.circular, false);
				currTile.TileObject = Instantiate(previewCircular, Vector3.up * -50f , Quaternion.identity) as GameObject;
				break;
			
			case '2':
				currTile.Initialize(tileTypes.outdoor, false);
				currTile.TileObject = Instantiate(previewOutdoor, Vector3.up * -50f, Quaternion.identity) as GameObject;
				break;
			
			case '3':
				currTile.Initialize(tileTypes.grass, false);
				currTile.TileObject = Instantiate(previewGrass, Vector3.up * -50f, Quaternion.identity) as GameObject;
				break;
			}
			
			foreach (tile t in mainRef.TileData.GetDatabase())
			{
				if (t.tileType == tileTypes.grass)
				{
					if (mainRef.TileData.hasAdjacent(t.Location))
					{
						GameObject go = Instantiate(highlightTileGreenO, t.Location + Vector3.up * 2f, t.TileObject.transform.rotation) as GameObject;
						go.name = "greenTile";
						highlightedTiles.Add(go);
					}
				}
				else
				{
					GameObject go = Instantiate(highlightTileRedO, t.TileObject.transform.position + Vector3.up * 2f, t.TileObject.transform.rotation) as GameObject;
					go.name = "redTile";
					highlightedTiles.Add(go);
				}
			}
		}
		
		/// <summary>
		/// Turns the chosen grass tile into the bought type. Both old objects are destroyed, the
		/// tile is reinitialised, the TileObject from Initialize is cloned at the location, and
		/// trash nodes and the node graph are rebuilt. zoomT returns to 0 so the next view starts a
		/// fresh zoom.
		/// </summary>
		public void placeTile()
		{
			
			// tileLocation itself is shifted down, so each call moves it 2 more units.
			tileLocation -= Vector3.up * 2f;
			
			tile replacementTile = mainRef.TileData.FindTileAtLocation(tileLocation);
			
			if (replacementTile != null)
			{
				replacementTile.DestroyTileObject();
				currTile.DestroyTileObject();
				
				replacementTile.Initialize(currTile.tileType, true);
				
				replacementTile.TileObject = Instantiate(replacementTile.TileObject, tileLocation, Quaternion.identity) as GameObject;
				
				replacementTile.InitializeTrashNodes();
				
				managerRef.mainRef.nInterface.updateNodes();
				
			}
			
			zoomT = 0f;
		}
		
		/// <summary>
		/// Load-time version of placeTile. It needs no preview tile, and it also destroys any
		/// object that FindTileInWorld reports at that location.
		/// </summary>
		public void PlaceTileAfterLoad(tileTypes type, Vector3 location)
		{
			tile replacementTile = mainRef.TileData.FindTileAtLocation(location);
			
			if (replacementTile != null)
			{
				replacementTile.DestroyTileObject();
				
				GameObject prevFab = mainRef.TileData.FindTileInWorld(replacementTile.Location);
				if (prevFab != null)
				{
					Destroy(prevFab);
				}
				
				replacementTile.Initialize(type, true);
				
				replacementTile.TileObject = Instantiate(replacementTile.TileObject, location, Quaternion.identity) as GameObject;
				
				replacementTile.InitializeTrashNodes();
				
			}
			
			zoomT = 0f;
		}
		
		/// <summary>
		/// Rebuilds the target tile with its own unchanged type, which replaces the grass preview
		/// object created during finalize.
		/// </summary>
		public void revertTile()
		{
			
			tileLocation -= Vector3.up * 2f;
			
			tile replacementTile = mainRef.TileData.FindTileAtLocation(tileLocation);
			
			if (replacementTile != null)
			{
				replacementTile.DestroyTileObject();
				currTile.DestroyTileObject();
				
				replacementTile.Initialize(replacementTile.tileType, true);
				
				replacementTile.TileObject = Instantiate(replacementTile.TileObject, tileLocation, Quaternion.identity) as GameObject;
			}
			
			zoomT = 0f;
		}
		
		/// <summary>
		/// Returns the first unoccupied bedroom, in list order, that meets the star requirement;
		/// this is not necessarily the lowest one.
		/// </summary>
		public bool IsAvailableRoom(int bedroomReq, ref Bedroom bed)
		{
			foreach (Bedroom bedroom in bedroomsOwned)
			{
				if (bedroom.CurrentRoomState == RoomState.Occupied)
				{
					continue;
				}
				
				if (bedroom.StarValue >= bedroomReq)
				{
					bed = bedroom;
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Fills the event interface's candidate slots with new tenants. A bedroom counts as free
		/// only if it is NotOccupied and has no tenant with a non-empty id. Free star values are
		/// also stored in roomValuesAvailable. When the roster plus the request would exceed the
		/// XML tenant count, amount is cut to the remainder and the event arrays are resized to
		/// that size.
		/// </summary>
		public void GeneratePotentialTenants(int minElegible, int amount)
		{
			List<Bedroom> localOwnedBedrooms = new List<Bedroom>();
			roomValuesAvailable.Clear();
			
			foreach (Bedroom bed in bedroomsOwned)
			{
				bool tenNull = true;
				if (bed.currentTen != null)
				{
					if (bed.currentTen.GetId() != string.Empty)
					{
						tenNull = false;
					}
				}
				if (bed.CurrentRoomState == RoomState.NotOccupied && tenNull)
				{
					localOwnedBedrooms.Add(bed);
					roomValuesAvailable.Add(bed.StarValue);
				}
			}
			
			if (mRoster.tenants.Count + amount > XMLReader.Instance().GetCount())
			{
				amount = XMLReader.Instance().GetCount() - mRoster.tenants.Count;
				EventInterface.Instance().tenantState = new bool[amount];
				EventInterface.Instance().potentialTenants = new tenant[amount];
			}
			
			for (int i = 0; i < amount; i++)
			{
				mainRef.eInterface.SetPotentialTenants(i, mRoster.GenerateTenant());
				mainRef.eInterface.SetTenantState(i, false);
				// The first minElegible candidates are rerolled up to 50 times to find one whose
				// bedroom need fits the lowest free bedroom and whose social need is within the
				// house total. After 50 failures the last roll is kept.
				if (i < minElegible)
				{
					for (int j = 0; j < 50; j++)
					{
						tenant t = mainRef.eInterface.GetPotentialTenants(i);
						
						if (CheckAvailableRooms(t.BedroomReq, localOwnedBedrooms) == null || t.SocialReq > mainRef.mInterface.GetTotalSocial)
						{
							mainRef.eInterface.SetPotentialTenants(i, mRoster.GenerateTenant());
						}
						else
						{
							break;
						}
					}
					
					// On its first pass the comparison is always true, so this removes the first
					// bedroom in the local list, shrinking the pool checked for the next eligible
					// candidate.
					int bedIndex = 0;
					foreach (Bedroom bed in localOwnedBedrooms)
					{
						if (bed == localOwnedBedrooms[bedIndex])
						{
							localOwnedBedrooms.Remove(bed);
							break;
						}
						
						bedIndex++;
					}
				}
			}
		}
		
		/// <summary>
		/// Only the cheapest free bedroom is tested. With free rooms of 2 and 4 stars and a
		/// requirement of 3, the lowest is 2, so the result is null even though 4 would fit.
		/// </summary>
		public Bedroom CheckAvailableRooms(int bedroomReq, List<Bedroom> availableRooms)
		{
			Bedroom lowestBed = GetLowestAvailableRoom(availableRooms);
			if (lowestBed != null && bedroomReq <= lowestBed.StarValue)
			{
				return lowestBed;
			}
			return null;
		}
		
		/// <summary>
		/// Smallest StarValue among bedrooms not marked Occupied; the first of equal values is
		/// kept, and an empty list gives null.
		/// </summary>
		public Bedroom GetLowestAvailableRoom(List<Bedroom> availableRooms)
		{
			Bedroom lowestBed = null;
			int size = int.MaxValue;
			foreach (Bedroom bedroom in availableRooms)
			{
				if (bedroom.CurrentRoomState != RoomState.Occupied)
				{
					if (bedroom.StarValue < size)
					{
						size = bedroom.StarValue;
						lowestBed = bedroom;
					}
				}
			}
			return lowestBed;
		}
		
		/// <summary>
		/// An exact star match wins first; otherwise the smallest value at or above the requirement
		/// is used, so rooms of 1, 3 and 5 with a requirement of 2 give 3. Occupancy is not
		/// checked, and null means nothing is large enough.
		/// </summary>
		public Bedroom GetAvailableBedroom(int starRequirement)
		{
			Bedroom lowestBed = null;
			
			foreach (Bedroom bedroom in bedroomsOwned)
			{
				if (bedroom.StarValue == starRequirement)
				{
					lowestBed = bedroom;
					break;
				}
			}
			
			if (lowestBed == null)
			{
				int size = int.MaxValue;
				foreach (Bedroom bedroom in bedroomsOwned)
				{
					if (bedroom.StarValue >= starRequirement)
					{
						if (bedroom.StarValue < size)
						{
							size = bedroom.StarValue;
							lowestBed = bedroom;
						}
					}
				}
			}
			return lowestBed;
		}
		
		/// <summary>
		/// True when any free value recorded by GeneratePotentialTenants is at least starValue.
		/// </summary>
		public bool hasBedroom(int starValue)
		{
			bool can = false;
			int roomtier = starValue;
			foreach(int i in roomValuesAvailable)
			{
				if(i >= starValue)
				{
					can = true;
					break;
				}
			}
			
			return can;

		}
		
		/// <summary>
		/// Picks the smallest recorded free value between starValue and 3, because each match
		/// lowers the upper bound. For values [3, 2, 2] and starValue 2, the result is tier 2 at
		/// the last index. That value is removed from the list, and the first free bedroom with the
		/// same stars is given to the tenant. With no match, nothing changes and 3 is returned.
		/// </summary>
		public int canHasBedroom(int starValue, tenant t)
		{
			bool can = false;
			int roomtier = 3;
			int index = 0;
			
			Debug.Log (roomValuesAvailable.Count);
			
			for(int i = 0; i < roomValuesAvailable.Count; i++)
			{
				Debug.Log (roomValuesAvailable[i]);
				if(roomValuesAvailable[i] >= starValue && roomValuesAvailable[i] <= roomtier)
				{
					roomtier = roomValuesAvailable[i];
					index = i;
					can = true;
					
					Debug.Log("Success!" + roomtier);
				}
			}
			
			if(can)
			{
				Debug.Log ("Room found! Tier " + roomtier);
				roomtier = roomValuesAvailable[index];
				roomValuesAvailable.Remove(roomValuesAvailable[index]);
				
				
				foreach(Bedroom b in bedroomsOwned)
				{
					bool tenNull = true;
					if (b.currentTen != null)
					{
						if (b.currentTen.GetId() != string.Empty)
						{
							Debug.Log(b.currentTen.GetId() + " holds this room");
							tenNull = false;
						}
						
					}
					
					
					if (b.StarValue == roomtier && b.CurrentRoomState == RoomState.NotOccupied && tenNull)
					{
						b.CurrentRoomState = RoomState.Occupied;
						t.OwnedBedroom = b;
						
						b.currentTen = t;
						
						t.roomValueChosen = b.StarValue;
						
						break;
					}
				}
			}
			
			return roomtier;
		}
		
		/// <summary>
		/// Returns the value to the free pool and releases the first occupied bedroom whose tenant
		/// id matches, clearing both sides of the link.
		/// </summary>
		public void giveBackBedroom(int starValue, tenant t)
		{
			roomValuesAvailable.Add(starValue);
			foreach(Bedroom bed in bedroomsOwned)
			{
				if (bed.CurrentRoomState == RoomState.Occupied && bed.currentTen.GetId() == t.GetId())
				{
					t.OwnedBedroom = null;
					t.roomValueChosen = 0;
					
					bed.CurrentRoomState = RoomState.NotOccupied;
					bed.currentTen = null;
					break;
				}
			}
		}
		
		/// <summary>
		/// Wires references from the parent's "Manager Interface" sibling and resets all build
		/// flags to browsing. Loading of textures and prefabs is started here but finishes
		/// asynchronously.
		/// </summary>
		public void initialize(mainInterface main)
		{
			mainRef = main;
			
			Transform m = transform.parent.FindChild("Manager Interface");
			managerRef = m.GetComponent<managerInterface>();
			mRoster = m.GetComponent<roster>();
			
			
			myCamera = Camera.main;
			camSliding = myCamera.GetComponent<cameraSliding>();
			
			zoomT = 0f;
			
			buildState = buildingState.browsing;
			
			widthMargin = mainRef.WidthMargin;
			heightMargin = mainRef.HeightMargin;
			
			finalizeInit = previewInit = previewTPulse = placingTile = false;
			
			canSelect = false;
			
			isActive = false;
			
			StartCoroutine(LoadResources());
			
		}
		
		/// <summary>
		/// The two 0.3-second waits mean that button textures, highlights and tile previews stay
		/// unset for about 0.6 seconds after initialize.
		/// </summary>
		private IEnumerator LoadResources()
		{
			yield return new WaitForSeconds(0.3f);
			
			foreach (Object o in Resources.LoadAll("Graphics/Building Interface/Room Stuff/Room Art"))
			{
				Texture buttonO = o as Texture;
				
				buttons.Add(buttonO);
			}
			
			yield return new WaitForSeconds(0.3f);
			
			highlightTileGreenO = Resources.Load("Game Objects/Tiles/HighlightTileGreen") as GameObject;
			highlightTileRedO = Resources.Load("Game Objects/Tiles/HighlightTileRed") as GameObject;
			
			
			previewStraight = Resources.Load("Game Objects/Tiles/Preview/StraightTile") as GameObject;
			previewCircular = Resources.Load("Game Objects/Tiles/Preview/CircularTile") as GameObject;
			previewOutdoor = Resources.Load("Game Objects/Tiles/Preview/OutdoorTile") as GameObject;
			previewGrass = Resources.Load("Game Objects/Tiles/Preview/GrassTile") as GameObject;
		}
		
		/// <summary>
		/// Selects the build-menu entry, or clears it when given null. Any previous preview tile
		/// and highlights are removed. A code starting with T enters tile placement; SetTile runs
		/// only when isBuilding is false, and isBuilding is reset by switching to a different code,
		/// so reselecting the same tile does not respawn its highlights.
		/// </summary>
		public void SetCurrentRoom(BuildingButton cRoom)
		{
			if (cRoom && currentBuilding)
			{
				if (currentBuilding.GetRoomCode() != cRoom.GetRoomCode())
				{
					isBuilding = false;
				}
			}
			
			if (currTile != null && currTile.TileObject)
			{
				currTile.DestroyTileObject();
			}
			
			
			currentBuilding = cRoom;
			
			canSelect = false;
			
			RemoveHighlightedTiles();
			highlightedTiles.Clear();
			
			placingTile = false;
			
			if (currentBuilding == null)
			{
				isBuilding = false;
			}
			
			if (currentBuilding)
			{
				canSelect = true;
				
				if (currentBuilding.GetRoomCode()[0] == 'T')
				{
					placingTile = true;
					
					if (!isBuilding)
					{
						SetTile(currentBuilding.GetRoomCode()[1]);
						isBuilding = true;
					}
				}
			}
		}
		
		private void inputUpdate()
		{
			switch (buildState)
			{
			case buildingState.browsing:
				bool pressed = false, pressedDown = false, pressedUp = false;
				
				pressed = Input.GetMouseButtonUp(0) || Input.GetMouseButtonDown(0);
				
				if (pressed)
				{
					pressedUp = Input.GetMouseButtonUp(0);
					pressedDown = Input.GetMouseButtonDown(0);
				}
				
				
				// Presses over an on-screen icon are ignored; world hits use the camera position
				// with the direction of the ray captured on press.
				if (pressed && hitTest() == null)
				{
					if (Physics.Raycast(myCamera.transform.position, tileRay.direction, out rayHit) && pressedDown)
					{
						firstTileLoc = rayHit.transform;
					}
					else if (Physics.Raycast(myCamera.transform.position, tileRay.direction, out rayHit) && pressedUp && canSelect)
					{
						bool leftShop = false;
						Vector3 getScreenPosition = myCamera.WorldToScreenPoint(rayHit.point);
						
						// Hits in the left part of the screen count as the shop panel, so a
						// release there is not a selection; on a 1920-pixel screen, that means x
						// below about 853.
						if (getScreenPosition.x < Screen.width / 2.25f)
						{
							leftShop = true;
						}
						
						if (rayHit.transform == firstTileLoc && canSelect && !leftShop)
						{
							tileLoc = rayHit.transform;
							
							bool tileLocIsRoom = false;
							
							if (tileLoc.tag == "roomSlot1" || tileLoc.tag == "roomSlot2" || tileLoc.tag == "roomSlot3" || tileLoc.tag == "roomSlot4")
							{
								// An open remodel popup blocks new slot selections until
								// CancelPlacement destroys it.
								if (remodelPopUp == null)
								{
									tileLocIsRoom = true;
									previewT = 0f;
								}
							}
							
							if (tileLocIsRoom)
							{
								Debug.Log("2");
								checkRoomPlacement(tileLoc);
							}
						}
					}
				}
				break;
			
			case buildingState.view:
				builds.TurnOff();
				// When zoomT is exactly 0, the zoom is starting, so the follow target resets and
				// the start position is recorded. The camera then lerps to the follow position
				// over 1/cameraSpeed seconds.
				if (zoomT == 0f)
				{
					mainRef.canSlide = false;
					camSliding.forcingFollow = true;
					
					camSliding.follow.localPosition = camSliding.initFollowPos;
					
					camLerpPos = mainRef.cam.transform.localPosition;
					
					zoomT += Time.deltaTime * cameraSpeed;
					
					  
					mainRef.cam.transform.position = Vector3.Lerp(camLerpPos, camSliding.initFollowPos, zoomT);
				}
				else if (zoomT > 0f && zoomT < 1f)
				{
					zoomT += Time.deltaTime * cameraSpeed;
					zoomT = Mathf.Clamp01(zoomT);
					mainRef.cam.transform.localPosition = Vector3.Lerp(camLerpPos, camSliding.initFollowPos, zoomT);
				}
				else
				{
					// After the zoom, the point where the camera's forward ray meets a horizontal
					// plane at the target's height is found. The camera rig then moves so that
					// this point lands on the target, covering twice the frame time's fraction of
					// the gap each frame. Once within 0.5 units, it moves to finalize.
					Ray moveDir = new Ray(mainRef.cam.transform.position, mainRef.cam.transform.forward);
					float distance;
					
					Plane plane = new Plane(Vector3.up, (placingTile ? tileLocation : tileLoc.position));
					
					plane.Raycast(moveDir, out distance);
					
					Vector3 tileHitPoint = mainRef.cam.transform.position + mainRef.cam.transform.forward * distance;
					
					Vector3 hitPointToCam = tileHitPoint - mainRef.cam.transform.position;
					
					Vector3 centerOfTilePoint = (placingTile ? tileLocation : tileLoc.position);
					
					Vector3 finalCamPoint = new Vector3(centerOfTilePoint.x - hitPointToCam.x, mainRef.cam.transform.position.y, centerOfTilePoint.z - hitPointToCam.z);
					
					if (Vector3.Distance(mainRef.cam.transform.position, finalCamPoint) > 0.5f)
					{
						mainRef.cam.transform.parent.position -= (mainRef.cam.transform.parent.position - finalCamPoint) * Time.deltaTime * 2f;
					}
					else if (Vector3.Distance(mainRef.cam.transform.parent.position, finalCamPoint) <= .5f)
					{
						buildState = buildingState.finalize;
						zoomT = startingZoomT;
					}
					
					
				}
				break;
			
			
			
			case buildingState.finalize:
				
				
				
				if (!placingTile)
				{
					// Until PayTime is called, the purchase UI is shown every frame unless payment
					// is already in progress; upgrades also open the approval popup.
					if (!finalizeInit)
					{
						if (!builds.IsPaying)
						{
							builds.Toggle(true);
							if (isUpgrading)
						{
							if (remodelPopUp == null)
							{
								managerRef.CreateNGUI(ref remodelPopUp, remodelApproval, remodelDeny.localPosition);
							}
						}
						}
					
					}
					else
					{
						bool debited = false;
						int roomCost = currentBuilding.GetCost();
						
						// An upgrade costs two thirds of the listed price, using integer division:
						// 400 becomes 800 and then 266.
						if (isUpgrading)
						{
							roomCost *= 2;
							roomCost = roomCost/3;
						}
					
						if (builds.IsDebit())
						{
							debited = mainRef.mInterface.SubtractFunds(managerInterface.PaymentType.Debit, roomCost);
						}
						else
						{
							// Credit purchases pass the negated cost to SubtractFunds, while debit
							// passes the positive cost.
							debited = mainRef.mInterface.SubtractFunds(managerInterface.PaymentType.Credit, -roomCost);
						}
						
						
						if (debited)
						{
							mainRef.mInterface.AddHousePaid(roomCost);
							placeRoom(currentBuilding.GetRoomCode());
							
							
							foreach (tenant t in roster.Instance().tenants)
							{
								Debug.Log(t.BonusRoom.Remove(4));
								Debug.Log(currentBuilding.GetRoomCode());
								// Remove(4) keeps the first four characters of the tenant's bonus
								// room, which are compared with the bought code to award a dream
								// room only once.
								if (t.BonusRoom.Remove(4) == currentBuilding.GetRoomCode())
								{
									if (!t.HasDreamRoom())
									{
										t.GotDreamRoom();
									}
								}
							}
						}
						mainRef.RefreshNGUI();
						// Whether or not the charge succeeded, the flow returns to browsing.
						CancelPlacement(debited);
					}
				}
				else
				{
					// Before payment, the target tile's object is swapped for the grass preview,
					// and the selected tile's preview is moved onto it so placingTileUpdate can
					// crossfade the two.
					if (!finalizeInit)
					{
						builds.Toggle(true);
						RemoveHighlightedTiles();
						highlightedTiles.Clear();
						tile replacementTile = mainRef.TileData.FindTileAtLocation(tileLocation - Vector3.up * 2f);
						if (replacementTile != null)
						{
							replacementTile.DestroyTileObject();
							replacementTile.TileObject = Instantiate(previewGrass, tileLocation - Vector3.up * 2f, Quaternion.identity) as GameObject;
							tileToReplace = replacementTile.TileObject;
							
							currTile.TileObject.transform.position = tileToReplace.transform.position;
							
						}
					}
					else
					{
						bool debited = false;
						
						if (builds.IsDebit())
						{
							debited = mainRef.mInterface.SubtractFunds(managerInterface.PaymentType.Debit, currentBuilding.GetCost());
						}
						else
						{
							debited = mainRef.mInterface.SubtractFunds(managerInterface.PaymentType.Credit, -currentBuilding.GetCost());
						}
						
						
						if (debited)
						{
							mainRef.mInterface.AddHousePaid(currentBuilding.GetCost());
							PreviewRoomClear();
							placeTile();
						}
						
						if (!debited)
						{
							revertTile();
						}
						
						isBuilding = false;
						mainRef.RefreshNGUI();
						CancelPlacement(debited);
					}
				}
				break;
			}
			
		}
		
		/// <summary>
		/// Destroys the highlight objects but leaves their references in the list.
		/// </summary>
		private void RemoveHighlightedTiles()
		{
			foreach (GameObject go in highlightedTiles)
			{
				Destroy(go.gameObject);
			}
		}
		
		/// <summary>
		/// Resets the tapped slot to the default floor material at full opacity, with the same
		/// mirrored 0.48 tiling rule as PreviewRoom.
		/// </summary>
		public void RevertPlacingTile()
		{
			previewT = 0f;
			
			Material newRoom = Resources.Load("Graphics/Building Interface/Room Stuff/Materials/default_tile_floor") as Material;
			
			tileLoc.gameObject.renderer.material = newRoom;
			
			if (tileLoc.gameObject.renderer.material.HasProperty("_Color"))
			{
					tileLoc.gameObject.renderer.material.color = new Color(tileLoc.gameObject.renderer.material.color.r, 
						tileLoc.gameObject.renderer.material.color.g, 
						tileLoc.gameObject.renderer.material.color.b,
						1f);
			}
			
			if (tileLoc.parent.name[0] == 'S' || tileLoc.parent.name[0] == 'C')
			{
				tileLoc.gameObject.renderer.material.mainTextureScale = new Vector2(0.48f, 1f);
			}
			else
			{
				tileLoc.gameObject.renderer.material.mainTextureScale = new Vector2(-0.48f, 1f);
			}
			
		}
			
		
		/// <summary>
		/// Lets the finalize state charge on its next frame instead of only showing the purchase
		/// UI.
		/// </summary>
		public void PayTime()
		{
			finalizeInit = true;
		}
		
		/// <summary>
		/// Ends any placement and returns to browsing. An unbought tile placement restores the
		/// target tile. SetCurrentRoom(null) clears placingTile before the later check, so an
		/// unbought placement with tileLoc set gets its slot restored to full opacity. Any remodel
		/// popup is destroyed.
		/// </summary>
		public void CancelPlacement(bool didBuy)
		{
			if (!didBuy)
			{
				if (placingTile)
				{
					revertTile();
					RemoveHighlightedTiles();
				}
			}
			SetCurrentRoom(null);
			builds.Toggle(false);
			
			PreviewRoomClear();
			buildState = buildingState.browsing;
			isUpgrading = false;
			previewInit = false;
			previewT = 0f;
			ClearActiveButtons();
			finalizeInit = false;
			mainRef.canSlide = true;
			
			if (currTile != null && currTile.TileObject)
			{
				if (didBuy)
				{
					currTile.DestroyTileObject();
				}
			}
			
			if(!didBuy && !placingTile)
			{
				if (tileLoc)
				{
					if (tileLoc.gameObject.renderer.material.HasProperty("_Color"))
					{
						tileLoc.gameObject.renderer.material.color = new Color
							(tileLoc.gameObject.renderer.material.color.r, 
							 tileLoc.gameObject.renderer.material.color.g, 
							 tileLoc.gameObject.renderer.material.color.b, 1f);
					}
				}
			}
			
			camSliding.forcingFollow = false;
			
			placingTile = false;
			
			if (remodelPopUp != null)
			{
				Destroy(remodelPopUp.gameObject);
			}
		}
		
		/// <summary>
		/// Drops the tile-placement preview and highlights when the menu tab changes, and forces
		/// the next tile selection to rerun SetTile.
		/// </summary>
		public void SwitchedTabs()
		{
			isBuilding = false;
			RemoveHighlightedTiles();
			
			placingTile = false;
			
			canSelect = false;

			if (currTile != null && currTile.TileObject)
			{
				currTile.DestroyTileObject();
			}
		}
			
	}
