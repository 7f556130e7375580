/// <summary>
/// The four corner slots a tile's rooms occupy.
/// </summary>
public enum RoomPosition
{
	topLeft,
	topRight,
	botLeft,
	botRight,
}
