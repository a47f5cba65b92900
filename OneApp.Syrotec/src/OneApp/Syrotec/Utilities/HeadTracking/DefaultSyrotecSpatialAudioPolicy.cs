using OneApp.Syrotec.Interfaces;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Models.Product.SpatialAudio;

using System.Threading.Tasks;

namespace OneApp.Syrotec.Utilities.HeadTracking
{
    public partial class DefaultSyrotecSpatialAudioPolicy : SpatialAudioPolicyBase, ISpatialAudioPolicy
    {
        private ISyrotecProduct syrotecProduct;

        public DefaultSyrotecSpatialAudioPolicy(ISyrotecProduct product, IABToggleManager abToggleManager) : base(product, abToggleManager)
        {
            syrotecProduct = product;
        }

        //
        // Summary:
        //     Checks if spatial audio should be enabled for the incoming playback source.
        public async Task<SpatialAudioModel> ShouldEnableAsync()
        {
            // A null mode is not Off, so it falls through and reports spatial audio on with head
            // tracking read from the device.
            SpatialAudioValues.StereoVirtualizerMode? spatialMode = await GetSpatialModeAsync();
            if (spatialMode == SpatialAudioValues.StereoVirtualizerMode.Off)
            {
                // When the mode is Off, head tracking is never queried and is reported as off.
                return new SpatialAudioModel(spatialMode, false, false);
            }

            bool headTrackingState = await GetHeadTrackingStateAsync();
            return new SpatialAudioModel(spatialMode, true, headTrackingState);
        }

        //
        // Summary:
        //     Checks if the software version is supported for spatial audio features.
        public bool SoftwareVersionSupportsSpatialCalls()
        {
            return HasZeroDayUpdate;
        }

        //
        // Summary:
        //     Gets the supported number of ANC steps.
        public int GetNumberOfANCSteps()
        {
            return 17;
        }

        //
        // Summary:
        //     Changes the Dolby audio settings for wearables.
        public Task<bool> ChangeDolbyAudioForWearablesAsync(bool headTrackingState)
        {
            // On firmware with the launch update this never reaches the device and always reports
            // false.
            return HasZeroDayUpdate ? Task.FromResult(result: false) : Product.SyrotecSpatialAudio.ChangeDolbyAudioForWearablesAsync(headTrackingState);
        }

        //
        // Summary:
        //     Check if the incoming source is eligible for spatial audio.
        public bool IsSourceEnabledForSpatialAudio(Core.Models.Playback.AppAudioSource audioSource)
        {
            return true;
        }

        //
        // Summary:
        //     Checks if spatial audio calls are supported based on current version.
        public bool IsSpatialAudioForCallsSupported()
        {
            return base.Product.ProductType.Capabilities.SoundCapabilities.SupportsSpatialAudioCalls;
        }

        //
        // Summary:
        //     Changes spatial audio mode based on current product version.
        public Task<bool> ChangeSpatialAudioModeAsync(SpatialAudioValues.SpatialAudioMode mode)
        {
            // With the launch update the mode is sent as is; without it, it is mapped through
            // Convert onto the stereo virtualizer setting.
            return HasZeroDayUpdate ? syrotecProduct.SyrotecSpatialAudio.ChangeSpatialAudioModeAsync(mode) : syrotecProduct.SyrotecSpatialAudio.ChangeStereoVirtualizerAsync(Convert(mode));
        }

        //
        // Summary:
        //     Gets current spatial audio mode based on current version.
        protected override async Task<SpatialAudioValues.StereoVirtualizerMode?> GetSpatialModeAsync()
        {
            if (HasZeroDayUpdate)
            {
                SpatialAudioValues.SpatialAudioMode? spatialAudioMode = await base.Product.SyrotecSpatialAudio.GetSpatialAudioModeAsync();
                // A null mode from the device stays null instead of being converted.
                return (!spatialAudioMode.HasValue) ? ((SpatialAudioValues.StereoVirtualizerMode?)null) : new SpatialAudioValues.StereoVirtualizerMode?(Convert(spatialAudioMode.GetValueOrDefault()));
            }

            // Firmware without the launch update only exposes the stereo virtualizer, which
            // already returns the target type.
            return await base.Product.SyrotecSpatialAudio.GetStereoVirtualizerAsync();
        }
    }
}
