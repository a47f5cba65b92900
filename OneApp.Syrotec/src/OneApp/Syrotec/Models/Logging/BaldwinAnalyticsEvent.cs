/*
 * Holds one decoded analytics word: its type byte, absolute time and payload bytes, with names
 * looked up through BaldwinAnalyticsDataConverter.
 */
using System;
using System.Linq;

namespace OneApp.Syrotec.Models.Logging;

internal class BaldwinAnalyticsEvent
{
    internal BaldwinAnalyticsEvent(byte eventType, DateTime date, byte[] payload)
    {
        EventType = eventType;
        Date = date;
        Payload = payload;
    }

    internal byte EventType { get; }

    internal DateTime Date { get; }

    internal byte[] Payload { get; }

    internal string EventName => BaldwinAnalyticsDataConverter.GetEventName(EventType);

    internal string StateName
    {
        get
        {
            // The state is the final payload byte, which the converter takes from the word's top
            // byte.
            var state = Payload.Last();
            return BaldwinAnalyticsDataConverter.GetStateName(state);
        }
    }
}
