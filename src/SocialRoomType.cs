/// <summary>
/// The social room kinds, numbered by the third character of their room code.
/// </summary>
public enum SocialRoomType
{
	NumberRoom = 0,
	SnackShop = 1,
	Library = 3,
	Gambling = 4,
	Theater = 5,
	GameRoom = 6,
	MomsRoom = 7,
	GoldRoom = 8,
}
