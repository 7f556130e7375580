/*
 * Keeps only the cost. The constructors taking text chain to the five-argument one, which stores
 * newCost and drops the other arguments. The three-argument and month forms give cost 0, and the
 * empty constructor leaves it 0.
 */
using UnityEngine;

/// <summary>
/// A choice offered by an event, and what it costs.
/// </summary>
public class EventOption
{
	private int cost;
	
	public EventOption()
	{
	}
	
	public EventOption(string optionText, Texture pic, Texture sadPic) : this(optionText, 0, 0, pic, sadPic)
	{
	}
	
	public EventOption(string optionText, int newCost, int newSoc, Texture pic, Texture sadPic)
	{
		cost = newCost;
	}
	
	public EventOption(string optionText, Texture pic, Texture sadPic, Month requiredMonth, int requiredDay) : this(optionText, pic, sadPic)
	{
	}
	
	public EventOption(string optionText, Texture pic, Texture sadPic, Month requiredMonth) : this(optionText, pic, sadPic)
	{
	}
	
	public int Cost
	{
		get{ return cost; }
	}
}
