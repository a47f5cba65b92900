using OneApp.Core.Extensions;
using OneApp.Core.Models.Product.SweetSpot;
using OneApp.Strings;

namespace OneApp.ViewModels.ProductControl.SweetSpot;

/// <summary>
/// The title and description the sweet spot sheet shows for a failed check or calibration. A
/// listener outside the limits is told which way to move; when the limits are known the
/// description takes the limit it was measured against. Results with no text of their own get the
/// generic failure.
/// </summary>
public static class SweetSpotResultMapper
{
    public static (string Title, string Description) GetFailureTitleAndDescription(SweetSpotResult result, SweetSpotLimits limits)
    {
        return result switch
        {
            SweetSpotResult.LimitsTooFar => (FeatureResources.FlexibleSweetSpotExperienceFailureCloserTitle,
                WithLimit(FeatureResources.FlexibleSweetSpotExperienceFailureCloserDescription, limits?.DistanceMax)),
            SweetSpotResult.LimitsTooClose => (FeatureResources.FlexibleSweetSpotExperienceFailureFurtherTitle,
                WithLimit(FeatureResources.FlexibleSweetSpotExperienceFailureFurtherDescription, limits?.DistanceMin)),
            SweetSpotResult.LimitsOutsideRatio => (FeatureResources.FlexibleSweetSpotExperienceFailureRatioTitle,
                WithLimit(FeatureResources.FlexibleSweetSpotExperienceFailureRatioDescription, limits?.Ratio)),
            SweetSpotResult.NoPermissions => (FeatureResources.FlexibleSweetSpotExperienceFailureNoPermissionsTitle,
                FeatureResources.FlexibleSweetSpotExperienceFailureNoPermissionsDescription),
            SweetSpotResult.NotConnected => (FeatureResources.FlexibleSweetSpotExperienceFailureNotConnectedTitle,
                FeatureResources.FlexibleSweetSpotExperienceFailureNotConnectedDescription),
            SweetSpotResult.UwbNotEnabled => (FeatureResources.FlexibleSweetSpotExperienceFailureNotEnabledTitle,
                FeatureResources.FlexibleSweetSpotExperienceFailureNotEnabledDescription),
            SweetSpotResult.NotStereoPair => (FeatureResources.FlexibleSweetSpotExperienceFailureNotStereoPairTitle,
                FeatureResources.FlexibleSweetSpotExperienceFailureNotStereoPairDescription),
            _ => (FeatureResources.FlexibleSweetSpotExperienceFailureGenericTitle,
                FeatureResources.FlexibleSweetSpotExperienceFailureGenericDescription)
        };
    }

    private static string WithLimit(string description, float? limit)
    {
        return limit is { } value ? description.SafeFormat(value) : description;
    }
}
