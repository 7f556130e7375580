/*
 * A room subclass that holds a social room's type and a float social value, exposed through plain
 * get and set properties.
 */
using UnityEngine;

[SerializeAll]
public class SocialRoom : room 
{
	private SocialRoomType currentRoomType;
	private float socialValue;

	public SocialRoom()
	{
		
	}

	[DoNotSerialize]
	public SocialRoomType CurrentRoomType
	{
		get{ return currentRoomType; }
		set{ currentRoomType = value; }
	}

	[DoNotSerialize]
	public float SocialValue
	{
		get{ return socialValue; }
		set{ socialValue = value; }
	}
}
