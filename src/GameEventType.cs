/// <summary>
/// The kinds an event reports through GameEvent.GetEventType.
/// </summary>
public enum GameEventType
{
	Party,
	PostParty,
	RentCollect,
}
