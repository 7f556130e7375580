using UnityEngine;

/// <summary>
/// The house's money and values: funds and credit, what the house has cost, the event costs and
/// the social total; and the pop-ups it opens.
/// </summary>
public class managerInterface : MonoBehaviour
{
	public enum PaymentType
	{
		Debit,
		Credit,
	}
	
	[DoNotSerialize]
	public mainInterface mainRef;
	
	public int funds = 5000;
	
	// Credit still available to draw on.
	public int credit = 2000;
	
	public int housePaid;
	
	public int eventCosts;
	
	private int totalSocial;
	
	public int GetTotalSocial
	{
		get{ return totalSocial; }
	}
	
	/// <summary>
	/// Opens a pop-up: a copy of the prefab under this interface, at the local position.
	/// </summary>
	public void CreateNGUI(ref Transform popUp, Transform prefab, Vector3 localPosition)
	{
		popUp = (Instantiate(prefab.gameObject) as GameObject).transform;
		popUp.parent = transform;
		popUp.localPosition = localPosition;
	}
	
	public void AddHousePaid(int amount)
	{
		housePaid += amount;
	}
	
	/// <summary>
	/// Debit takes the amount from the funds; credit receives the cost negated and adds it to the
	/// credit left. Nothing is taken, and false returned, when that would go below zero.
	/// </summary>
	public bool SubtractFunds(PaymentType type, int amount)
	{
		if (type == PaymentType.Debit)
		{
			if (funds < amount)
			{
				return false;
			}
			funds -= amount;
		}
		else
		{
			if (credit + amount < 0)
			{
				return false;
			}
			credit += amount;
		}
		return true;
	}
	
	/// <summary>
	/// The rooms in the house's tiles become the owned rooms, and the social total follows them.
	/// </summary>
	public void UpdateHouseValues()
	{
		buildingInterface building = buildingInterface.Instance();
		building.bedroomsOwned.Clear();
		building.utilityRoomsOwned.Clear();
		building.socialRoomsOwned.Clear();
		totalSocial = 0;
		
		foreach (tile t in mainRef.TileData.GetDatabase())
		{
			foreach (room r in t.Rooms)
			{
				if (r is Bedroom)
				{
					building.bedroomsOwned.Add((Bedroom)r);
				}
				else if (r is UtilityRoom)
				{
					building.utilityRoomsOwned.Add((UtilityRoom)r);
				}
				else if (r is SocialRoom)
				{
					building.socialRoomsOwned.Add((SocialRoom)r);
					totalSocial += (int)((SocialRoom)r).SocialValue;
				}
			}
		}
	}
	
	public void AddEventCost(int cost)
	{
		eventCosts += cost;
	}
}
