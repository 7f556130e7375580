using UnityEngine;

/// <summary>
/// A tenant read from the roster XML. The personality level is the bedroom stars asked for, and
/// the dream room is the bedroom of that many stars; a tenant who is not agreeable also asks the
/// house for that much social value.
/// </summary>
public class tenant
{
	public int XmlId;
	private string id = string.Empty;
	private string tenName = string.Empty;
	
	public Bedroom OwnedBedroom;
	public int roomValueChosen;
	
	public string BonusRoom = string.Empty;
	public int BedroomReq;
	public int SocialReq;
	private bool hasDreamRoom;
	
	public void Initialize(Texture staticPic, Texture headPic, int income, int preferredRent, int maxPatience, string name, string surName, string prefPartner, int level, bool agreeable, string bio, Gender gender, string staticPicName, int xmlId)
	{
		XmlId = xmlId;
		id = xmlId.ToString();
		tenName = name;
		BedroomReq = level;
		SocialReq = agreeable ? 0 : level;
		// A bedroom code's third character is its stars less one: RB21 is a 3-star bedroom.
		BonusRoom = "RB" + (level - 1) + "1";
	}
	
	public string GetName()
	{
		return tenName;
	}
	
	/// <summary>
	/// Empty until the tenant is initialized.
	/// </summary>
	public string GetId()
	{
		return id;
	}
	
	public bool HasDreamRoom()
	{
		return hasDreamRoom;
	}
	
	public void GotDreamRoom()
	{
		hasDreamRoom = true;
	}
}
