/*
 * Base data for a placed room: its scene object, grid position, cost and material. The object, the
 * position and the material name are private fields marked SerializeThis. The material field and
 * every public property are marked DoNotSerialize.
 */
using UnityEngine;

[SerializeAll]
public class room : object
{
    [SerializeThis]
    private GameObject roomObject;
    [SerializeThis]
    private RoomPosition roomPosition;
	private int roomCost;
	[DoNotSerialize]
	private Material roomMaterial;
	[SerializeThis]
	private string	roomMaterialName = string.Empty;
	
	public room()
	{
		
	}
	
	[DoNotSerialize]
	public int RoomCost
	{
		get { return roomCost; }
		set { roomCost = value; }
	}
	
	[DoNotSerialize]
	public Material RoomMaterial
	{
		get { return roomMaterial; }
		// Setting a material also copies its name into a field marked SerializeThis. Setting null
		// throws when that name is read.
		set 
		{ 
			roomMaterial = value; 
			roomMaterialName = roomMaterial.name;
		}
	}
	
	[DoNotSerialize]
	public string RoomMaterialName
	{
		get{ return roomMaterialName; }
		set{ roomMaterialName = value; }
	}
	
    [DoNotSerialize]
    public GameObject RoomObject
	{
		get { return roomObject; }
		set { roomObject = value; }
	}

    [DoNotSerialize]
    public RoomPosition RoomPosition
	{
		get { return roomPosition; }
		set { roomPosition = value; }
	}
}
