/*
 * Fills the common AnalyticsEvent fields from a decoded event: the serial as device id, the id's
 * name from the converter lookup, and a property map that starts with the raw eventid.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product.Analytics;

namespace OneApp.Syrotec.Models.Logging;

public abstract class BaldwinAnalyticsEventBase : AnalyticsEvent
{
    public BaldwinAnalyticsEventBase(string serial, byte eventId, DateTime timestamp, string swVersion, string typeNumber)
    {
        DeviceId = serial;
        EventName = BaldwinAnalyticsDataConverter.GetEventName(eventId);
        Properties = new Dictionary<string, JsonNode> { { "eventid", eventId } };
        SwVersion = swVersion;
        Time = timestamp;
        TypeNumber = typeNumber;
    }
}
