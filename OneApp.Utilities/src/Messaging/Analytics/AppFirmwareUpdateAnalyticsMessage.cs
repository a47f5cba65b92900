/*
 * Analytics event for firmware updates whose only property is NumberOfUpdates; the static
 * AppFirmwareUpdate factory is the shown way to build one.
 */
using System.Text.Json.Nodes;
using OneApp.Core.Models.Messaging.Analytics;

namespace OneApp.Utilities.Messaging.Analytics;

public class AppFirmwareUpdateAnalyticsMessage(
    AnalyticTypes eventType,
    JsonNode numberOfFirmwareUpdates)
    : AnalyticsMessage(eventType)
{
    private readonly JsonNode _numberOfFirmwareUpdates = numberOfFirmwareUpdates;

    public override Dictionary<string, JsonNode> GetProperties
    {
        get
        {
            return new Dictionary<string, JsonNode>
            {
                { "NumberOfUpdates", _numberOfFirmwareUpdates },
            };
        }
    }

    public static AppFirmwareUpdateAnalyticsMessage AppFirmwareUpdate()
    {
        // The count is parsed from the text "1", so every message from this factory reports
        // exactly one update.
        var numberOfUpdates = JsonNode.Parse(1.ToString());

        return new AppFirmwareUpdateAnalyticsMessage(AnalyticTypes.AppFirmwareUpdate, numberOfUpdates);
    }
}
