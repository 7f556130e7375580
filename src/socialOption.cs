/*
 * An EventOption subtype that adds no members. Each constructor passes its arguments unchanged to
 * the matching EventOption constructor: plain, with a cost and newSoc value, with a required month
 * and day, or with a month only.
 */
using UnityEngine;

public class SocialOption : EventOption {

	public SocialOption(){}
	
	public SocialOption(string optionText, Texture pic, Texture sadPic) : base(optionText, pic, sadPic) {}
	
	public SocialOption(string optionText, int newCost, int newSoc, Texture pic, Texture sadPic) : base(optionText, newCost, newSoc, pic, sadPic) {}
	
	public SocialOption(string optionText, Texture pic, Texture sadPic, Month requiredMonth, int requiredDay) : base(optionText, pic, sadPic, requiredMonth, requiredDay){}
	
	public SocialOption(string optionText, Texture pic, Texture sadPic, Month requiredMonth) : base(optionText, pic, sadPic, requiredMonth){}
}
