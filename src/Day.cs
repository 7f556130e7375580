using System.Collections.Generic;

/// <summary>
/// A day of the calendar and its events.
/// </summary>
public class Day
{
	public List<GameEvent> events = new List<GameEvent>();
	
	/// <summary>
	/// Schedules the event at the time, and gives it this day.
	/// </summary>
	public void AddEvent(EventTime time, GameEvent newEvent)
	{
		newEvent.mTime = time;
		newEvent.mDay = this;
		events.Add(newEvent);
	}
}
