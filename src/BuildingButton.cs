using UnityEngine;

/// <summary>
/// A shop entry, holding a room code such as RB21 or a tile code such as T0, priced by the
/// building interface.
/// </summary>
public class BuildingButton : MonoBehaviour
{
	public string roomCode;
	
	public string GetRoomCode()
	{
		return roomCode;
	}
	
	public int GetCost()
	{
		return buildingInterface.Instance().GetRoomCost(roomCode);
	}
	
	public int GetSocial()
	{
		return buildingInterface.Instance().GetRoomValue(roomCode);
	}
	
	public void OnClick()
	{
		buildingInterface.Instance().SetCurrentRoom(this);
	}
}
