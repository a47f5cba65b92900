/*
 * Reports a OneTouch event naming the product and the OneTouch setting involved.
 * FailedToSetConnectMode is a ready-made setting value for when setting the connect mode failed.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class OneTouchAnalyticsMessage : AnalyticsMessage
{
    private readonly string _product;
    private readonly string _oneTouchSetting;

    public OneTouchAnalyticsMessage(string product, string oneTouchSetting)
        : base(AnalyticTypes.OneTouch)
    {
        _product = product;
        _oneTouchSetting = oneTouchSetting;
    }

    public static string FailedToSetConnectMode => "FailedToSetConnectMode";

    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "Product", _product },
        { "OneTouchSetting", _oneTouchSetting }
    };
}
