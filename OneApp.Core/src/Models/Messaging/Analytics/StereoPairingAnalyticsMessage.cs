/*
 * Reports a stereo pairing result as an analytics event with a product name and a status string,
 * not tied to a ProductInfo.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class StereoPairingAnalyticsMessage : AnalyticsMessage
{
    private readonly string _product;
    private readonly string _status;

    public StereoPairingAnalyticsMessage(string product, string status) : base(AnalyticTypes.StereoPairing)
    {
        _product = product;
        _status = status;
    }

    /// <summary>
    /// Callers take their status values from these two properties: Paired or FailedPairing.
    /// </summary>
    public static string DidPairedStatus => "Paired";
        
    public static string FailedStatus => "FailedPairing";
        
    public override Dictionary<string, JsonNode> GetProperties => new() { { "Product", _product }, { "Status", _status } };
}
