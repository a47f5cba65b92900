/*
 * Builds an analytics event for a product's console pairing, carrying the pairing status, whether
 * the product was already paired, and where pairing happened. Callers go through the two
 * factories, which fix the location text and pass everything to the private constructor; the three
 * readonly fields then become the properties that GetProperties returns.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

/// <summary>
/// Console pairing event; the factories set the location to either "Setup" or "Settings".
/// </summary>
public class XBoxPairingAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
{
    private readonly PairingStatus _status;
    private readonly bool _wasAlreadyPaired;
    private readonly string _location;

    private XBoxPairingAnalyticsMessageBase(ProductInfo productInfo, PairingStatus status, bool wasAlreadyPaired, string location)
        : base(productInfo, AnalyticTypes.XBoxPairing)
    {
        _status = status;
        _wasAlreadyPaired = wasAlreadyPaired;
        _location = location;
    }

    public enum PairingStatus
    {
        DidPair,
        FailedPairing,
        Skipped,
        Connected,
        /// <summary>
        /// Success and Fail share values with DidPair and FailedPairing, so the Status text sent
        /// for them is one of the two shared names, not necessarily the alias that was passed.
        /// </summary>
        Success = DidPair,
        Fail = FailedPairing
    }

    /// <summary>
    /// Status is sent as its enum name; AlreadyPaired stays a JSON boolean.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties => new()
    {
        { "Status", _status.ToString() },
        { "AlreadyPaired", _wasAlreadyPaired },
        { "Location", _location }
    };

    public static XBoxPairingAnalyticsMessageBase CreateFromSetup(ProductInfo productInfo, PairingStatus status, bool wasAlreadyPaired)
    {
        return new XBoxPairingAnalyticsMessageBase(productInfo, status, wasAlreadyPaired, "Setup");
    }

    /// <summary>
    /// Differs from CreateFromSetup only in the location text.
    /// </summary>
    public static XBoxPairingAnalyticsMessageBase CreateFromSettings(ProductInfo productInfo, PairingStatus status, bool wasAlreadyPaired)
    {
        return new XBoxPairingAnalyticsMessageBase(productInfo, status, wasAlreadyPaired, "Settings");
    }
}
