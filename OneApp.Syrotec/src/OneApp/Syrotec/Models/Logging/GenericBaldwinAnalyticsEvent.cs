/*
 * Adds the state name under the key state to the property map that the base constructor already
 * created with eventid.
 */
using System;

namespace OneApp.Syrotec.Models.Logging;

public class GenericBaldwinAnalyticsEvent : BaldwinAnalyticsEventBase
{
    public GenericBaldwinAnalyticsEvent(string serial, byte eventId, string state, DateTime timestamp, string swVersion, string typeNumber)
        : base(serial, eventId, timestamp, swVersion, typeNumber)
    {
        Properties.Add("state", state);
    }
}
