using OneApp.Strings;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI;

/// <summary>
/// Reads the part and element back from the segment titles of the customisation page's
/// selectors.
/// </summary>
public static class SyrotecUiCustomisationSelectorExtensions
{
    public static SyrotecUiCustomisationPartEnum ConvertToPartEnum(this string segmentTitle)
    {
        if (segmentTitle == FeatureResources.GeneralLeft)
        {
            return SyrotecUiCustomisationPartEnum.Left;
        }

        return segmentTitle == FeatureResources.GeneralRight
            ? SyrotecUiCustomisationPartEnum.Right
            : SyrotecUiCustomisationPartEnum.Case;
    }

    public static SyrotecUiCustomisationElementEnum ConvertToElementEnum(this string segmentTitle)
    {
        if (segmentTitle == FeatureResources.ForcePressTitle)
        {
            return SyrotecUiCustomisationElementEnum.ForcePress;
        }

        return segmentTitle == FeatureResources.NearTapTitle
            ? SyrotecUiCustomisationElementEnum.ProximityTap
            : SyrotecUiCustomisationElementEnum.None;
    }
}
