/*
 * A follow-up event to a party that, when triggered, opens the interface popup with the "Post"
 * view; Print gives its label and time.
 */
using UnityEngine;

public class PostPartyEvent : GameEvent
{
    private string mDescription;

    public PostPartyEvent() { }

    public PostPartyEvent(string desc, EventTime time)
    {
        mTime = time;
    }

    public override void Trigger()
    {
        Debug.Log("Post Party trigger");

        interfaceScript.PopupActive();
        interfaceScript.DisplayEventGUI("Post", this);
    }

    public override string Print()
    {
       	string b = mTime.PrintTime();
       	// The name is padded with spaces to 20 characters, as in PartyEvent's label, so the time
       	// starts at the same column.
       	string toSuture = "Post                " + b;
       	
        return toSuture;
    }
    
    public override void EndEvent(){}
    
    public override GameEventType GetEventType()
    {
    	return GameEventType.PostParty;
    }
}
