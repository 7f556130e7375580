/*
 * A room subclass that stores a bedroom's occupancy state, a star value and the tenant in it, with
 * plain get and set properties for the first two.
 */
using UnityEngine;

[System.Serializable]
[SerializeAll]
public class Bedroom : room
{
	private RoomState currentRoomState = RoomState.NotOccupied;
	private int starValue;
	public tenant currentTen;

	public Bedroom()
	{
	}

	[DoNotSerialize]
	public RoomState CurrentRoomState
	{ 
		get { return currentRoomState; } 
		set { currentRoomState = value; } 
	}
	
	[DoNotSerialize]
	public int	StarValue
	{
		get{ return starValue; }
		set{ starValue = value; }
	}
}
