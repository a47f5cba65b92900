/*
 * Holds the state shared by spatial audio policies: the product, the toggle manager, and two flags
 * that say whether the product's software has the zero-day or pre-zero-day update. Subclasses
 * implement the mode query and use these flags to choose which spatial audio calls to make.
 * Convert maps spatial audio modes onto stereo virtualizer modes.
 */
using OneApp.Syrotec.Interfaces;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Models.Product.SpatialAudio;
using OneApp.Core.Models.Playback;

using System.Threading.Tasks;

namespace OneApp.Syrotec.Utilities.HeadTracking
{
    public abstract class SpatialAudioPolicyBase
    {
        protected bool HasZeroDayUpdate { get; }

        protected bool HasPreZeroDayUpdate { get; }

        protected ISyrotecProduct Product { get; }

        protected IABToggleManager ABToggleManager { get; }

        protected SpatialAudioPolicyBase(ISyrotecProduct product, IABToggleManager abToggleManager)
        {
            Product = product;
            // When the skip toggle is on, both flags are set true without reading the product's
            // software version.
            if (abToggleManager.SkipZeroDayUpdateCheck.IsOn)
            {
                HasZeroDayUpdate = true;
                HasPreZeroDayUpdate = true;
            }
            else
            {
                // A null product, capability step or product info leaves the flag false through
                // the null-coalescing default.
                HasZeroDayUpdate = product?.ProductType?.Capabilities?.PortableAudioCapabilities?.HasZeroDayUpdate(product.ProductInfo?.ProductSoftwareVersion()) ?? false;
                HasPreZeroDayUpdate = product?.ProductType?.Capabilities?.PortableAudioCapabilities?.HasPreZeroDayUpdate(product.ProductInfo?.ProductSoftwareVersion()) ?? false;
            }
            ABToggleManager = abToggleManager;
        }

        protected Task<bool> GetHeadTrackingStateAsync()
        {
            return Product.SyrotecSpatialAudio.GetHeadTrackingAsync();
        }

        protected abstract Task<SpatialAudioValues.StereoVirtualizerMode?> GetSpatialModeAsync();

        protected SpatialAudioValues.StereoVirtualizerMode Convert(SpatialAudioValues.SpatialAudioMode mode)
        {
            // Any mode other than the three listed maps to ClassicRoom.
            return mode switch
            {
                SpatialAudioValues.SpatialAudioMode.Off => SpatialAudioValues.StereoVirtualizerMode.Off,
                SpatialAudioValues.SpatialAudioMode.AirPressure => SpatialAudioValues.StereoVirtualizerMode.AirPressure,
                SpatialAudioValues.SpatialAudioMode.ClosedBooth => SpatialAudioValues.StereoVirtualizerMode.ClosedBooth,
                _ => SpatialAudioValues.StereoVirtualizerMode.ClassicRoom,
            };
        }
    }
}
