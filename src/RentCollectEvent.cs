/*
 * A rent-collection event: the constructor keeps the time and copies any options passed, Trigger
 * opens the interface popup with the "RentCollect" view, and Print returns a label followed by the
 * time.
 */
using System.Collections.Generic;
using UnityEngine;

public class RentCollectEvent : GameEvent
{
    private string mDescription;
    private List<EventOption> mOptions;

    public RentCollectEvent() { }

    /// <summary>
    /// Because the options are params, a caller may pass none, which leaves an empty option list.
    /// </summary>
    public RentCollectEvent(string desc, EventTime time, params EventOption[] options)
    {
        mTime = time;
        mOptions = new List<EventOption>();

        for(int i=0; i < options.Length; i++)
        {
            mOptions.Add(options[i]);
        }
    }

    public override void Trigger()
    {
        Debug.Log("Rent collect trigger..");

        interfaceScript.PopupActive();
        interfaceScript.DisplayEventGUI("RentCollect", this);
    }
    
    public override string Print()
    {
       	string b = mTime.PrintTime();
       	// This label uses tab characters rather than spaces to set the gap before the time.
       	string toSuture = "Rent Collect\t\t       " + b;
       	
        return toSuture;
    }
    
    public override void EndEvent(){}
    
    public override GameEventType GetEventType()
    {
    	return GameEventType.RentCollect;
    }
}
