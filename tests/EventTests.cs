/*
 * Checks the three event kinds through their public calls after Play.Start builds the scene.
 * Triggering an event sets the pop-up name and shown event on the shared EventInterface. Print
 * gives the kind and time, and a party given a costed option adds a post party to its day and
 * charges the manager.
 */
using Xunit;

public class EventTests
{
	[Fact]
	public void PartyShowsItsPopUpAndAddsAPostPartyAnHourLater()
	{
		Play.Start();
		EventOption pizza = new SocialOption("Pizza", 120, 5, null, null);
		PartyEvent party = new PartyEvent("House party", new EventTime(23, 30), new EventOption[] { pizza });
		Day day = new Day();
		// The party goes on the day first, so the post party added later is expected as events[1].
		day.AddEvent(party.mTime, party);

		party.Trigger();
		party.AddPostParty(pizza);

		Assert.Equal("House party", party.GetDescription());
		Assert.Same(pizza, party.GetEventOptions()[0]);
		Assert.Equal(GameEventType.Party, party.GetEventType());
		// The kind name is padded to 20 characters before the time. "Party" takes 15 spaces, and
		// the hour has no leading zero.
		Assert.Equal("Party               23:30", party.Print());
		Assert.Equal("Party", EventInterface.Instance().eventPopUp);
		Assert.True(EventInterface.Instance().popupActive);
		// Past midnight the post party wraps to 0:30 on the same day.
		Assert.Equal(2, day.events.Count);
		Assert.Equal("Post                0:30", day.events[1].Print());
		// The pizza option's cost of 120 is what the manager's eventCosts holds once the post
		// party is added.
		Assert.Equal(120, Play.Manager.eventCosts);
	}

	[Fact]
	public void PostPartyAndRentCollectionShowTheirPopUps()
	{
		Play.Start();
		PostPartyEvent post = new PostPartyEvent("Post party", new EventTime(1, 5));
		RentCollectEvent rent = new RentCollectEvent("Rent", new EventTime(9, 0));

		post.Trigger();
		Assert.Equal("Post", EventInterface.Instance().eventPopUp);
		rent.Trigger();
		Assert.Equal("RentCollect", EventInterface.Instance().eventPopUp);
		// shownEvent holds the latest triggered event, so it is rent here, not post.
		Assert.Same(rent, EventInterface.Instance().shownEvent);

		Assert.Equal("Post                1:05", post.Print());
		// Rent collection prints with tabs rather than the 20-character padding, so its string is
		// matched literally.
		Assert.Equal("Rent Collect\t\t       9:00", rent.Print());
		Assert.Equal(GameEventType.PostParty, post.GetEventType());
		Assert.Equal(GameEventType.RentCollect, rent.GetEventType());
	}

	[Fact]
	public void SocialOptionsCostOnlyWhenGivenACost()
	{
		Assert.Equal(120, new SocialOption("Pizza", 120, 5, null, null).Cost);
		// Only the constructor given 120 sets a cost. These other forms and the default leave Cost
		// at 0.
		Assert.Equal(0, new SocialOption("Games", null, null).Cost);
		Assert.Equal(0, new SocialOption("Carols", null, null, Month.December, 24).Cost);
		Assert.Equal(0, new SocialOption("Picnic", null, null, Month.June).Cost);
		Assert.Equal(0, new SocialOption().Cost);
	}
}
