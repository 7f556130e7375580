/*
 * Loads a tenant roster when the component wakes. It reads the text resource named by fileName,
 * parses it as XML and turns each Tenant element into a tenant object with its textures, numbers
 * and text fields. The first instance to wake is kept as Instance. Other code can then count the
 * tenants or look one up by its XML id.
 */
using UnityEngine;
using System.IO;

[SerializeAll]
public class XMLReader : MonoBehaviour
{
    public string fileName;
    private TextAsset tenantTextAsset;
    private static XMLReader mInst;

	private System.Collections.Generic.List<tenant> tenantRoster = new System.Collections.Generic.List<tenant>();
	
	[DoNotSerialize]
    private System.Xml.XmlDocument xmlDocument;
    
    public static XMLReader Instance()
    {
    	return mInst;
    }

    public int GetCount()
    {
    	return tenantRoster.Count;
    }

	void Awake()
	{
        // Only the first XMLReader to wake becomes Instance, but later ones still load their own
        // roster.
        if (!mInst)
        {
            mInst = this;
        }

        tenantTextAsset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
        xmlDocument = new System.Xml.XmlDocument();
        // With no resolver set, Load does not fetch external resources that the document refers
        // to.
        xmlDocument.XmlResolver = null;

        StringReader stringReader = new StringReader(tenantTextAsset.text);
        // Skips a byte order mark before parsing, which lets the load succeed with or without one.
        if (stringReader.Peek() == 0xFEFF)
            stringReader.Read(); // Magic right here

        xmlDocument.Load(stringReader);
		GenerateTenantList();
	}

	// Build a list of objects from XML
	void GenerateTenantList()
	{
		//get root element/outermost tags
		System.Xml.XmlElement root = xmlDocument.DocumentElement;

		//get all items with this TagName
		System.Xml.XmlNodeList objectElements = root.GetElementsByTagName("Tenant");

		//check to see that the count of elements in this list is correct
		Debug.Log(objectElements.Count);

		//loop through all returned elements
		for (int i = 0; i < objectElements.Count; i++)
		{
			//cast each element as XmlElement type
			System.Xml.XmlElement objectRecord = (System.Xml.XmlElement)objectElements[i];

            // The format is read by position: each Tenant needs a numeric id attribute and at
            // least three child elements, taken in order as basic info, personality and
            // preferences. A missing child or a non-numeric value throws and stops the rest of the
            // load.
            int XmlId = int.Parse(objectRecord.GetAttribute("id"));

			//copy the displayed value (XMLNode)
			System.Xml.XmlNode basicInfoNode = objectRecord.ChildNodes[0];
			System.Xml.XmlNode personalityNode = objectRecord.ChildNodes[1];
			System.Xml.XmlNode preferenceNode = objectRecord.ChildNodes[2];

            // The head and full-body textures share the name in basic info's fifth child. For the
            // head, every "s" becomes "h", so "s12" loads Heads/h12. If no resource matches, the
            // texture is null.
            string headPicName = basicInfoNode.ChildNodes[4].InnerText;
            headPicName = headPicName.Replace("s", "h");
            Texture headPic = Resources.Load("Graphics/People/Heads/" + headPicName) as Texture;

            string staticPicName = basicInfoNode.ChildNodes[4].InnerText;
            Texture staticPic = Resources.Load("Graphics/People/StaticPeople/" + staticPicName) as Texture;

			int income = int.Parse(preferenceNode.ChildNodes[0].InnerText);
			int preferredRent = int.Parse(preferenceNode.ChildNodes[2].InnerText);
			int maxPatience = int.Parse(basicInfoNode.ChildNodes[1].InnerText);

            string tenName = basicInfoNode.ChildNodes[0].InnerText;
            string tenSurName = basicInfoNode.ChildNodes[2].InnerText;
            string bio = basicInfoNode.ChildNodes[3].InnerText;

            int level = int.Parse(personalityNode.ChildNodes[0].InnerText);
            string agreeable = personalityNode.ChildNodes[1].InnerText;
            // Only the exact text "yes" counts as agreeable; "Yes" or any other value gives false.
            bool aGreeable = false;
            if (agreeable == "yes")
                aGreeable = true;

            string prefPartner = preferenceNode.ChildNodes[1].InnerText;

            // Gender is male unless basic info's sixth child reads exactly "Female".
            Gender newGender = Gender.Male;
            string genderInfo = basicInfoNode.ChildNodes[5].InnerText;
            if (genderInfo == "Female")
                newGender = Gender.Female;

            tenant temp = new tenant();
            temp.Initialize(staticPic, headPic, income, preferredRent, maxPatience, tenName, tenSurName, prefPartner, level, aGreeable, bio, newGender, staticPicName, XmlId);
            tenantRoster.Add(temp);

		}
	}
	
	/// <summary>
	/// Searches the roster in order and returns the first tenant with a matching XML id, or null if
	/// there is none.
	/// </summary>
	public tenant GetTenant(int idToFind)
	{
		foreach(tenant snekky in tenantRoster)
		{
			if(snekky.XmlId == idToFind)
				return snekky;
		}
		return null;
	}
}
