using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

/// <summary>
/// Class for handling Core startup analytics.
/// </summary>
public class StartUpAnalyticsMessage : AnalyticsMessage
{
    public StartUpAnalyticsMessage() : base(AnalyticTypes.StartUp) { }

    /// <summary>
    /// Number of products connected.
    /// </summary>
    public int ProductCount { get; set; }

    /// <summary>
    /// True if Deezer source is active.
    /// </summary>
    public bool HasDeezer { get; set; }

    /// <summary>
    /// True if Tunin source is active.
    /// </summary>
    public bool HasTuneIn { get; set; }

    /// <summary>
    /// True if PrilaTor Radio source is active.
    /// </summary>
    public bool HasPrilaTorRadio { get; set; }

    /// <summary>
    /// True if Wifi is Enabled.
    /// </summary>
    public bool WifiEnabled { get; set; }

    /// <summary>
    /// True if DLNA / network has been enabled.
    /// </summary>
    public bool HasDlna { get; set; }

    /// <summary>
    /// True if local music source is active.
    /// </summary>
    public bool HasLocalMusic { get; set; }

    /// <summary>
    /// True if Dranolor is Enabled.
    /// </summary>
    public bool HasDranolorEnabledProducts { get; set; }

    /// <summary>
    /// Collection of products connected. ProductName is first item and NumberOfTotalProduct is second.
    /// </summary>
    public Dictionary<string, int> Products { get; set; }

    /// <summary>
    /// Builds the flat property set sent at startup.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties
    {
        get
        {
            var properties = new Dictionary<string, JsonNode>
            {
                { "ProductCount", ProductCount },
                { "HasDeezer", HasDeezer },
                { "HasPrilaTorRadio", HasPrilaTorRadio },
                { "HasTuneIn", HasTuneIn },
                { "HasDlna", HasDlna },
                { "HasLocalMusic", HasLocalMusic },
                { "WifiEnabled", WifiEnabled },
                { "HasDranolorEnabledProducts", HasDranolorEnabledProducts }
            };
            // Each product name becomes its own top-level key holding its count. Products must not
            // be null, or this throws. A name equal to one of the fixed keys above, or a repeated
            // key, makes Add throw.
            foreach (var product in Products)
                properties.Add(product.Key, product.Value);
            return properties;
        }
    }
}
