/*
 * Reports a step of an impersonation session, with the action text and two session lengths in
 * minutes. The static status strings give the expected action values. Both lengths default to 0
 * for actions that have no length.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class ImpersonationAnalyticsMessage : AnalyticsMessage
{
    private readonly string _action;
    private readonly int _sessionLength;
    private readonly int _sessionLengthRequested;

    /// <summary>
    /// Note the parameter order: the requested length comes before the actual length, which is the
    /// reverse of the field order.
    /// </summary>
    public ImpersonationAnalyticsMessage(string action, int sessionLengthRequested = 0, int sessionLength = 0) : base(AnalyticTypes.Impersonation)
    {
        _action = action;
        _sessionLength = sessionLength;
        _sessionLengthRequested = sessionLengthRequested;
    }

    public static string GiveAccessStatus => "Giving access";

    public static string TakeControlStatus => "Taking control";

    public static string RequestExtendStatus => "Requesting extend";

    public static string SessionEndStatus => "Session ended";

    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "Action", _action},
        { "SessionLengthRequestedInMinutes", _sessionLengthRequested },
        { "SessionLengthInMinutes", _sessionLength }
    };
}
