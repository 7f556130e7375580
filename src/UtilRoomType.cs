/// <summary>
/// The utility room kinds, numbered by the third character of their room code; no script names one
/// yet.
/// </summary>
public enum UtilRoomType
{
}
