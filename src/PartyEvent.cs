/*
 * A party event that keeps a description and a list of options and, when triggered, opens the
 * interface popup with the "Party" view. AddPostParty schedules a PostPartyEvent one hour after
 * the party on the same day object and charges the chosen option's cost through the interface.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartyEvent : GameEvent
{
	
    private string mDescription;
    private List<EventOption> mOptions = new List<EventOption>();

    public PartyEvent() { }

    public PartyEvent(string desc, EventTime time, EventOption[] options)
    {
        mDescription = desc;
        mTime = time;
        // The interface is looked up by the "MainInterface" tag when the event is built, so an
        // object with that tag must exist at that moment.
        mInterface = GameObject.FindGameObjectWithTag("MainInterface").GetComponentInChildren<managerInterface>();

        // The options are copied into a new list, so later reassigning slots in the caller's array
        // does not change the event's options.
        mOptions = new List<EventOption>();

        for (int i = 0; i < options.Length; i++)
        {
            mOptions.Add(options[i]);
        }
    }

    public override string GetDescription()
    {
        return mDescription;
    }

    public override List<EventOption> GetEventOptions()
    {
        return mOptions;
    }

    public override void Trigger()
    {
        interfaceScript.PopupActive();
        interfaceScript.DisplayEventGUI("Party", this);
    }

    public override void AddPostParty(EventOption option)
    {
        // The hour wraps at midnight and the minutes are kept, so a party at 23:30 gets its
        // post-party event at 0:30.
        int newHours = (mTime.Hours + 1) % 24;
        EventTime postPartyTime = new EventTime(newHours, mTime.Minutes);

        PostPartyEvent postParty = new PostPartyEvent("Post party", postPartyTime);
        mDay.AddEvent(postPartyTime, postParty);
        mInterface.AddEventCost(option.Cost);
    }

    public override string Print()
    {
    	string b = mTime.PrintTime();
       	string toSuture = "Party               " + b;
       	
        return toSuture;
    }
    
    public override void EndEvent(){}
    
    public override GameEventType GetEventType()
    {
    	return GameEventType.Party;
    }
}
