/*
 * Builds a spatial audio analytics event for a product that reports either the spatial audio mode
 * or the head-tracking state, never both. Each constructor sets one nullable field and clears the
 * other. GetProperties adds only the fields that are not null.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product.SpatialAudio;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class SpatialAudioAnalyticsMessage : ProductSpecificAnalyticsMessageBase
{
    private readonly SpatialAudioValues.SpatialAudioMode? _spatialAudioMode;
    private readonly bool? _isHeadTrackingEnabled;

    /// <summary>
    /// A null mode is accepted, and the event then carries no properties.
    /// </summary>
    public SpatialAudioAnalyticsMessage(ProductInfo productInfo, SpatialAudioValues.SpatialAudioMode? spatialAudioMode) : base(productInfo, AnalyticTypes.SpatialAudio)
    {
        _spatialAudioMode = spatialAudioMode;
        _isHeadTrackingEnabled = null;
    }

    public SpatialAudioAnalyticsMessage(ProductInfo productInfo, bool isHeadTrackingEnabled) : base(productInfo, AnalyticTypes.SpatialAudio)
    {
        _spatialAudioMode = null;
        _isHeadTrackingEnabled = isHeadTrackingEnabled;
    }
    
    public override Dictionary<string, JsonNode> GetProperties
    {
        get
        {
            var dict = new Dictionary<string, JsonNode>();
            if (_spatialAudioMode != null) 
                dict.Add("SpatialAudioMode", $"{_spatialAudioMode}");
            if (_isHeadTrackingEnabled != null) 
                dict.Add("IsHeadTrackingEnabled", _isHeadTrackingEnabled);
            return dict;
        }
    }

    /// <summary>
    /// These factories give the two constructors names that say which change is being reported.
    /// </summary>
    public static SpatialAudioAnalyticsMessage SpatialAudioModeChanged(ProductInfo productInfo, SpatialAudioValues.SpatialAudioMode? spatialAudioMode) => new SpatialAudioAnalyticsMessage(productInfo, spatialAudioMode);
    public static SpatialAudioAnalyticsMessage HeadTrackingChanged(ProductInfo productInfo, bool isHeadTrackingEnabled) => new SpatialAudioAnalyticsMessage(productInfo, isHeadTrackingEnabled);
}
