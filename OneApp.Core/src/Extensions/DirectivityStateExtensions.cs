using OneApp.Core.Models.Product.Configurations;
using OneApp.Strings;

namespace OneApp.Core.Extensions;

public static class DirectivityStateExtensions
{
    /// <summary>
    /// The text shown for a directivity value; a state without its own resource shows its name.
    /// </summary>
    public static string ToText(this DirectivityState state) => state switch
    {
        DirectivityState.Front => FeatureResources.GenericFront,
        DirectivityState.Left => FeatureResources.GenericLeft,
        DirectivityState.Right => FeatureResources.GenericRight,
        DirectivityState.Omni => FeatureResources.EdgeSetupSoundDirectionTypeOmni,
        DirectivityState.Wide => FeatureResources.VoiceOverBeamdirectionWide,
        DirectivityState.Narrow => FeatureResources.VoiceOverBeamdirectionNarrow,
        DirectivityState.Rear => FeatureResources.GeneralRear,
        DirectivityState.Stereo => FeatureResources.GeneralStereo,
        DirectivityState.Off => FeatureResources.GeneralOff,
        _ => state.ToString()
    };
}
