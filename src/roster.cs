using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tenants living in the house, and new candidates drawn from XMLReader's records.
/// </summary>
public class roster : MonoBehaviour
{
	private static roster mInst;
	
	public List<tenant> tenants = new List<tenant>();
	
	public static roster Instance()
	{
		return mInst;
	}
	
	void Awake()
	{
		if (!mInst)
		{
			mInst = this;
		}
	}
	
	/// <summary>
	/// A random record, ids 1 to the record count, of someone not yet living here; null when
	/// everyone does.
	/// </summary>
	public tenant GenerateTenant()
	{
		List<tenant> candidates = new List<tenant>();
		
		for (int id = 1; id <= XMLReader.Instance().GetCount(); id++)
		{
			tenant t = XMLReader.Instance().GetTenant(id);
			if (t != null && !tenants.Exists(living => living.XmlId == id))
			{
				candidates.Add(t);
			}
		}
		
		if (candidates.Count == 0)
		{
			return null;
		}
		return candidates[Random.Range(0, candidates.Count)];
	}
}
