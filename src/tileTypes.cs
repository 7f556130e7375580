/// <summary>
/// Tile kinds; Scene's row letters rely on distinct first letters of their prefab names.
/// </summary>
public enum tileTypes
{
	straight,
	circular,
	outdoor,
	grass,
}
