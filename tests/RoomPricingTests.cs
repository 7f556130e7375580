/*
 * Checks how buildingInterface turns shop codes such as RB21, RU12 and RS32 into values, costs and
 * room objects. Each test calls Play.Start first.
 */
using Xunit;

public class RoomPricingTests
{
	[Fact]
	public void ShopCodesArePricedAndMadeIntoRooms()
	{
		buildingInterface b = Play.Start();

		Bedroom bed = b.CreateNewBedRoom("RB21");
		UtilityRoom utility = b.CreateNewUtilityRoom("RU12");
		SocialRoom social = b.CreateNewSocialRoom("RS32");

		Assert.Equal(3, bed.StarValue);
		Assert.Equal(400, bed.RoomCost);
		Assert.Equal(2f, utility.UtilityValue);
		Assert.Equal(350, utility.RoomCost);
		Assert.Equal(2f, social.SocialValue);
		Assert.Equal(400, social.RoomCost);
		// T0 is priced at 1000 with value 0.
		Assert.Equal(1000, b.GetRoomCost("T0"));
		Assert.Equal(0, b.GetRoomValue("T0"));
	}

	[Theory]
	[InlineData("RU14", 1)]
	[InlineData("RU13", 3)]
	[InlineData("RU10", 0)]
	public void UtilityDigitsFoldIntoThreeValues(string code, int value)
	{
		// The second utility digit folds: 4 gives 1, 3 gives 3 and 0 gives 0.
		Assert.Equal(value, Play.Start().GetRoomValue(code));
	}

	[Theory]
	[InlineData("RS05", 5)]
	[InlineData("RS13", 3)]
	[InlineData("RS17", 4)]
	[InlineData("RS21", 2)]
	[InlineData("RS33", 3)]
	[InlineData("RS49", 4)]
	[InlineData("RS52", 3)]
	[InlineData("RS62", 3)]
	[InlineData("RS70", 4)]
	[InlineData("RS80", 5)]
	[InlineData("RS93", 9)]
	public void EachSocialKindHasItsValueRule(string code, int value)
	{
		buildingInterface b = Play.Start();

		Assert.Equal(value, b.GetSocialRoomValue(code));
		// Cost is 300 plus 100 per value point above one. Value 5 costs 700 and value 9 costs
		// 1100.
		Assert.Equal((value - 1) * 100 + 300, b.GetRoomCost(code));
	}
}
