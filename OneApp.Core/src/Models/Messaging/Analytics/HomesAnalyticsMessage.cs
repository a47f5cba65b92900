/*
 * Reports a home being created or deleted, with the product types in it and two flags: whether the
 * home was auto-suggested and whether the action was automatic. Both factories default the flags
 * to false, so a call that passes only the list reports a manual, non-suggested home.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class HomesAnalyticsMessage : AnalyticsMessage
{
    private readonly IReadOnlyList<string> _productTypes;
    private readonly bool _isAutoSuggested;
    private readonly bool _isAutomatic; // false means manual

    public HomesAnalyticsMessage(AnalyticTypes eventType, IEnumerable<string> productTypes, bool isAutoSuggested, bool isAutomatic)
        : base(eventType)
    {
        // Copies the input and turns null into an empty list, so ProductTypes is always sent,
        // possibly as [].
        _productTypes = productTypes?.ToList() ?? new List<string>();
        _isAutoSuggested = isAutoSuggested;
        _isAutomatic = isAutomatic;
    }

    public override Dictionary<string, JsonNode> GetProperties => new()
    {
        { "ProductTypes", new JsonArray(_productTypes.Select(t => JsonValue.Create(t)).ToArray()) },
        { "IsAutoSuggested", JsonValue.Create(_isAutoSuggested) },
        { "IsAutomatic", JsonValue.Create(_isAutomatic) }
    };

    public static HomesAnalyticsMessage HomeCreated(List<string> productTypes, bool isAutoSuggested = false, bool isAutomatic = false) =>
        new(AnalyticTypes.HomeCreated, productTypes, isAutoSuggested, isAutomatic);

    public static HomesAnalyticsMessage HomeDeleted(List<string> productTypes, bool isAutoSuggested = false, bool isAutomatic = false) =>
        new(AnalyticTypes.HomeDeleted, productTypes, isAutoSuggested, isAutomatic);
}
