/*
 * Product-specific analytics event for creating, deleting or editing listening modes. Each factory
 * picks the analytic type and passes the mode count, a speaker count and the product type, whose
 * family name is stored and reported as Product.
 */
using System.Text.Json.Nodes;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;

namespace OneApp.Utilities.Messaging.Analytics;

public class ListeningModeAnalyticsMessage : ProductSpecificAnalyticsMessageBase
{
    private readonly int _numberOfListeningModes;
    private readonly int _numberOfSpeakers;
    private readonly string _productName;

    /// <summary>
    /// The analytic type comes from the caller rather than being fixed, so this one class carries
    /// all three event kinds.
    /// </summary>
    public ListeningModeAnalyticsMessage(
        ProductInfo productInfo,
        ProductType productType,
        AnalyticTypes analyticType,
        int listeningModes,
        int speakers)
        : base(productInfo, analyticType)
    {
        _numberOfListeningModes = listeningModes;
        _numberOfSpeakers = speakers;
        _productName = productType.FamilyName;
        Unfinished.Analytics.TODO($"Delete and edit not used");
    }

    public override Dictionary<string, JsonNode> GetProperties
    {
        get
        {
            // The speaker count is reported under NumberOfSpeakerLinkSecondaries, and the family
            // name was captured at construction rather than read again here.
            return new Dictionary<string, JsonNode>
            {
                { "NumberOfListeningModes", _numberOfListeningModes },
                { "NumberOfSpeakerLinkSecondaries", _numberOfSpeakers },
                { "Product", _productName },
            };
        }
    }

    public static ListeningModeAnalyticsMessage CreateListeningMode(
        ProductInfo productInfo,
        ProductType productType,
        int numberOfListeningModes,
        int numberOfSpeakers)
    {
        return new ListeningModeAnalyticsMessage(productInfo, productType, AnalyticTypes.CreatedListeningMode, numberOfListeningModes, numberOfSpeakers);
    }

    public static ListeningModeAnalyticsMessage DeleteListeningMode(
        ProductInfo productInfo,
        ProductType productType,
        int numberOfListeningModes,
        int numberOfSpeakers)
    {
        return new ListeningModeAnalyticsMessage(productInfo, productType, AnalyticTypes.DeletedListeningMode, numberOfListeningModes, numberOfSpeakers);
    }

    public static ListeningModeAnalyticsMessage EditListeningMode(
        ProductInfo productInfo,
        ProductType productType,
        int numberOfListeningModes)
    {
        // Editing carries no speaker count, so 0 is always reported for
        // NumberOfSpeakerLinkSecondaries.
        return new ListeningModeAnalyticsMessage(productInfo, productType, AnalyticTypes.EditListeningMode, numberOfListeningModes, 0);
    }
}
