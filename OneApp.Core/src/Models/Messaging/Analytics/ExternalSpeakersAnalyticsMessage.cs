/*
 * Records adding or removing external speakers as an analytics event, with the speaker total, the
 * connection type and the speaker type. The two static factories differ only in the event type
 * they pass to the constructor. GetProperties turns the three stored values into named JSON
 * properties each time it is read.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class ExternalSpeakersAnalyticsMessage : AnalyticsMessage
{
    private int _totalAmountSpeakers;
    private string _connectionType;
    private string _speakerType;

    public ExternalSpeakersAnalyticsMessage(AnalyticTypes eventType, int totalAmount, string connectionType, string speakerType)
        : base(eventType)
    {
        _totalAmountSpeakers = totalAmount;
        _connectionType = connectionType;
        _speakerType = speakerType;
    }

    /// <summary>
    /// A new dictionary is built on every read, so a caller can change the result without affecting
    /// the message or later reads.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "TotalAmountSpeakers", _totalAmountSpeakers },
        { "ConnectionType", _connectionType },
        { "SpeakerType", _speakerType },
    };

    public static ExternalSpeakersAnalyticsMessage
        AddSpeakers(int total, string connection, string speakerType) =>
        new ExternalSpeakersAnalyticsMessage(AnalyticTypes.AddedSpeaker, total, connection, speakerType);

    public static ExternalSpeakersAnalyticsMessage
        RemoveSpeaker(int total, string connection, string speakerType) =>
        new ExternalSpeakersAnalyticsMessage(AnalyticTypes.RemovedSpeaker, total, connection, speakerType);
}
