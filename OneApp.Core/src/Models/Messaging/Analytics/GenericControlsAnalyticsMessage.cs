/*
 * Reports a product's on/off control setting as a GenericControlAnalytics event, with the
 * control's name in EventName and its new state in Value. The static factories fix the event name
 * for three known controls. The public constructor accepts any name, so it can report other
 * controls.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class GenericControlsAnalyticsMessage : ProductSpecificAnalyticsMessageBase
{
    private readonly string _eventName;
    private readonly bool _value;

    public GenericControlsAnalyticsMessage(ProductInfo productInfo, string eventName, bool value)
        : base(productInfo, AnalyticTypes.GenericControlAnalytics)
    {
        _eventName = eventName;
        _value = value;
    }

    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "EventName", _eventName },
        { "Value", _value }
    };

    /// <summary>
    /// Each factory only supplies a fixed EventName string and passes the bool through unchanged.
    /// </summary>
    public static GenericControlsAnalyticsMessage CreateDoNotDisturbMessage(ProductInfo productInfo, bool value) =>
        new GenericControlsAnalyticsMessage(productInfo, "DoNotDisturb", value);

    public static GenericControlsAnalyticsMessage CreateAutoConnectBluetoothMessage(ProductInfo productInfo, bool value) =>
        new GenericControlsAnalyticsMessage(productInfo, "AutoConnectBluetooth", value);

    public static GenericControlsAnalyticsMessage CreateAutoMuteGamingMessage(ProductInfo productInfo, bool value) =>
        new GenericControlsAnalyticsMessage(productInfo, "AutoMuteGamingSoundInCall", value);
}
