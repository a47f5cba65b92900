/*
 * Contract for spatial-audio decisions: an async enablement result as a SpatialAudioModel, version
 * and call-support checks, a per-source check and the ANC step count. It also has async switches
 * for Dolby head tracking and for the mode.
 */
using System.Threading.Tasks;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.SpatialAudio;

namespace OneApp.Syrotec.Utilities.HeadTracking
{
    public interface ISpatialAudioPolicy
    {
        Task<SpatialAudioModel> ShouldEnableAsync();
        bool SoftwareVersionSupportsSpatialCalls();
        int GetNumberOfANCSteps();
        Task<bool> ChangeDolbyAudioForWearablesAsync(bool headTrackingState);
        bool IsSourceEnabledForSpatialAudio(AppAudioSource audioSource);
        bool IsSpatialAudioForCallsSupported();
        Task<bool> ChangeSpatialAudioModeAsync(SpatialAudioValues.SpatialAudioMode mode);
    }
}
