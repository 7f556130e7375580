/*
 * A room subclass that holds a utility room's type and a float utility value, exposed through
 * plain get and set properties.
 */
using UnityEngine;

[SerializeAll]
public class UtilityRoom : room {

	private UtilRoomType currentRoomType;
	private float utilityValue;

	public UtilityRoom()
	{
		
	}

	[DoNotSerialize]
	public UtilRoomType CurrentRoomType
	{
		get{ return currentRoomType; }
		set{ currentRoomType = value; }
	}

	[DoNotSerialize]
	public float UtilityValue
	{
		get{ return utilityValue; }
		set{ utilityValue = value; }
	}
}
