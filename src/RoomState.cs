/// <summary>
/// Two states of a room: not occupied or occupied.
/// </summary>
public enum RoomState
{
	NotOccupied,
	Occupied,
}
