/*
 * Builds product-specific stereo pairing analytics events for a pairing, an unpairing or a mode
 * change. The constructor is private, so instances come only from the three factories. Each
 * factory sets the action and at most one optional value. GetProperties always emits the action
 * name and adds pairingCount or mode only when the factory supplied it.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class StereoPairingAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
{
    public enum StereoMode
    {
        Party,
        Stereo,
        /// <summary>
        /// This lowercase alias shares Stereo's value, so either spelling parses to the same
        /// member.
        /// </summary>
        stereo = Stereo
    }

    private StereoPairingAnalyticsMessageBase(ProductInfo productInfo, Actions action) : base(productInfo, AnalyticTypes.StereoPairing)
    {
        Action = action;
        Unfinished.Analytics.TODO("CreateUnpaired and CreateChanged not used");
    }

    public override Dictionary<string, JsonNode> GetProperties
    {
        get
        {
            // The action is written as its enum name, such as Paired.
            var d = new Dictionary<string, JsonNode>
            {
                { "action", $"{Action}" }
            };

            if (PairingCount != null)
                d.Add("pairingCount", PairingCount.Value);
            if (Mode != null)
                d.Add("mode", Mode.ToString());
            return d;
        }
    }

    /// <summary>
    /// Only this factory sets PairingCount. For example, a count of 2 gives action Paired and
    /// pairingCount 2.
    /// </summary>
    public static StereoPairingAnalyticsMessageBase CreatePaired(ProductInfo productInfo, int pairingCount)
    {
        return new StereoPairingAnalyticsMessageBase(productInfo, Actions.Paired)
        {
            PairingCount = pairingCount
        };
    }

    public static StereoPairingAnalyticsMessageBase CreateUnpaired(ProductInfo productInfo)
    {
        return new StereoPairingAnalyticsMessageBase(productInfo, Actions.Unpaired);
    }

    public static StereoPairingAnalyticsMessageBase CreateChanged(ProductInfo productInfo, StereoMode mode)
    {
        return new StereoPairingAnalyticsMessageBase(productInfo, Actions.Changed)
        {
            Mode = mode
        };
    }

    #region Private AnalyticsInfo implementation

    private Actions Action { get; set; }
    private int? PairingCount { get; set; }
    private StereoMode? Mode { get; set; }

    #endregion

    private enum Actions
    {
        Paired,
        Unpaired,
        Changed
    }
}
