using System.Collections.Generic;

/// <summary>
/// An event of the house's calendar, at a time on a day; it shows its pop-up through the event
/// interface.
/// </summary>
public abstract class GameEvent
{
	public EventTime mTime;
	public managerInterface mInterface;
	public Day mDay;
	public EventInterface interfaceScript = EventInterface.Instance();
	
	public virtual string GetDescription()
	{
		return string.Empty;
	}
	
	public virtual List<EventOption> GetEventOptions()
	{
		return new List<EventOption>();
	}
	
	public virtual void AddPostParty(EventOption option)
	{
	}
	
	public abstract void Trigger();
	
	public abstract string Print();
	
	public abstract void EndEvent();
	
	public abstract GameEventType GetEventType();
}
