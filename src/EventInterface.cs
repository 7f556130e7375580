/*
 * Holds the first EventInterface to wake as the static instance; any later one still sizes its own
 * arrays. Awake sizes both candidate arrays from potentialTenantCount, so that count must be set
 * before Awake runs. The index setters and the getter throw outside 0 to count minus 1.
 * DisplayEventGUI records the pop-up and event and logs Print, so the event must not be null.
 */
using UnityEngine;

/// <summary>
/// Holds the candidate tenants on offer, and shows the events' pop-ups.
/// </summary>
public class EventInterface : MonoBehaviour
{
	private static EventInterface mInst;
	
	public int potentialTenantCount = 3;
	
	public bool[] tenantState;
	public tenant[] potentialTenants;
	
	public bool popupActive;
	public string eventPopUp = string.Empty;
	public GameEvent shownEvent;
	
	public static EventInterface Instance()
	{
		return mInst;
	}
	
	void Awake()
	{
		if (!mInst)
		{
			mInst = this;
		}
		
		tenantState = new bool[potentialTenantCount];
		potentialTenants = new tenant[potentialTenantCount];
	}
	
	public void SetPotentialTenants(int index, tenant t)
	{
		potentialTenants[index] = t;
	}
	
	public void SetTenantState(int index, bool state)
	{
		tenantState[index] = state;
	}
	
	public tenant GetPotentialTenants(int index)
	{
		return potentialTenants[index];
	}
	
	public void PopupActive()
	{
		popupActive = true;
	}
	
	public void DisplayEventGUI(string popUp, GameEvent gameEvent)
	{
		eventPopUp = popUp;
		shownEvent = gameEvent;
		Debug.Log(gameEvent.Print());
	}
}
