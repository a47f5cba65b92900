/*
 * Reports products being added to, removed from or reordered on the home screen. Add and remove
 * events carry the product types involved and whether the change was automatic. Reordering uses
 * the short constructor, which sends an empty list and IsAutomatic false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class HomeEditedAnalyticsMessage : AnalyticsMessage
{
    private readonly IReadOnlyList<string> _productTypes;
    private readonly bool _isAutomatic; // false means manual

    public HomeEditedAnalyticsMessage(AnalyticTypes eventType, IEnumerable<string> productTypes, bool isAutomatic)
        : base(eventType)
    {
        // ToList copies the input, so later changes by the caller don't alter the event. Null
        // becomes an empty list, so GetProperties never needs a null check.
        _productTypes = productTypes?.ToList() ?? new List<string>();
        _isAutomatic = isAutomatic;
    }

    public HomeEditedAnalyticsMessage(AnalyticTypes eventType)
        : base(eventType)
    {
        _productTypes = Array.Empty<string>();
        _isAutomatic = false; // This shouldn't be possible for the case of reordering anyway, so we hide it.
    }

    /// <summary>
    /// For product types A and B this gives ProductTypes ["A","B"]; a reorder gives an empty array.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties => new()
    {
        { "ProductTypes", new JsonArray(_productTypes.Select(t => JsonValue.Create(t)).ToArray()) },
        { "IsAutomatic", JsonValue.Create(_isAutomatic) }
    };

    public static HomeEditedAnalyticsMessage HomeProductsAdded(List<string> productTypes, bool isAutomatic) =>
        new(AnalyticTypes.HomeProductsAdded, productTypes, isAutomatic);

    public static HomeEditedAnalyticsMessage HomeProductsRemoved(List<string> productTypes, bool isAutomatic) =>
        new(AnalyticTypes.HomeProductsRemoved, productTypes, isAutomatic);

    public static HomeEditedAnalyticsMessage HomeProductsReordered() =>
        new(AnalyticTypes.HomeProductsReordered);
}
