/// <summary>
/// The game's modes; mainInterface starts in gameNone.
/// </summary>
public enum gameState
{
	gameNone,
	gameTiles,
	gameBuilding,
}
