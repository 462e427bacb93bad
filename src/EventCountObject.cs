/*
 * Holds an event id and its text together with a count and a test error id.
 */
using System;

public class EventCountObject
{
    public EventCountObject(byte eventID, string eventString)
    {
        EventID = eventID;
        EventString = eventString;
    }

    public int NrOfEvents;
    public byte EventID;
    public UInt16 TestErrorId;
    public string EventString = "";
}
