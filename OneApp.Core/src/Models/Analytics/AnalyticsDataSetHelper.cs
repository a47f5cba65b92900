/*
 * Splits a raw analytics byte buffer into 8-byte events, and exposes each event's timestamp, id
 * and payload by fixed offsets.
 */
namespace OneApp.Core.Models.Analytics;

public static class AnalyticsDataSetHelper
{
    public static List<DecodedAnalyticsDataSetEvent> DecodeChunkDataToAnalyticEvents(byte[] bytes)
    {
        var decodedData = new List<DecodedAnalyticsDataSetEvent>();
        // A fractional count lets the loop include a trailing partial event. For example, 20 bytes
        // gives 2.5, so indexes 0, 1 and 2 run, and the last event holds only 4 bytes.
        float amountOfEvents = bytes.Length / 8f;

        for (int index = 0; index < amountOfEvents; index++)
        {
            // each event is 8 bytes long, and in packs of 8
            int currentEvent = index * 8;

            var analyticsDataSetEvent = new DecodedAnalyticsDataSetEvent(
                bytes.Skip(currentEvent)
                     .Take(8)
                     .ToArray());

            decodedData.Add(analyticsDataSetEvent);
        }

        return decodedData;
    }
}

public class DecodedAnalyticsDataSetEvent
{
    public DecodedAnalyticsDataSetEvent(byte[] eventInBytes)
    {
        EventInBytes = eventInBytes;
    }
    
    /// <summary>
    /// Timestamp reads bytes 0 to 3 in the machine's byte order; bytes 6 and 7 are not read.
    /// </summary>
    public int Timestamp => BitConverter.ToInt32(EventInBytes, 0);
    public byte EventId => EventInBytes[4];
    public byte Payload => EventInBytes[5];

    public byte[] EventInBytes { get; }
}
