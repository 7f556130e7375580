/// <summary>
/// A time of day, in hours from 0 to 23 and minutes.
/// </summary>
public class EventTime
{
	public int Hours;
	public int Minutes;
	
	public EventTime(int hours, int minutes)
	{
		Hours = hours;
		Minutes = minutes;
	}
	
	/// <summary>
	/// Hours, then two-digit minutes: 0:30.
	/// </summary>
	public string PrintTime()
	{
		return Hours + ":" + Minutes.ToString("00");
	}
}
