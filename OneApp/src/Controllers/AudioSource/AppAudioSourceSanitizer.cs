/*
 * Chooses the audio source to present as primary, refining the one the product reports for certain
 * product types. On DH2, DH5 and TelveRoDH3, a Bluetooth source becomes BTApt while playback is
 * playing or paused. On a DE16 that is an ISyrotecProduct and reports USB-C, the source becomes
 * USBHiRes when the sample rate is DXDRate and the zero-day update check passes. That rate comes
 * from the caller when supplied, and is otherwise queried from the product. Every other case
 * returns the reported source unchanged.
 */
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Factories;
using OneApp.Core.Models.Playback;
using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.Controllers.AudioSource;

public class AppAudioSourceSanitizer
{
    /// <summary>
    /// Returns the given audio source if it is not no-source, otherwise returns a more specific audio source if it is known.
    /// </summary>
    public async Task<AppAudioSource> SanitizePrimaryAudioSourceIfNeededAsync(IPortableProduct portableProduct, AppAudioSources audioSources, Core.Models.Product.SpatialAudio.SpatialAudioValues.SampleRate? sampleRateInd = null)
    {
        if (portableProduct.ProductType.Equals(ProductTypeFactory.AllProducts.DH2) ||
            portableProduct.ProductType.Equals(ProductTypeFactory.AllProducts.DH5) ||
            portableProduct.ProductType.Equals(ProductTypeFactory.AllProducts.TelveRoDH3))
        {
            // A missing now-playing value leaves playbackState null, which counts as neither
            // playing nor paused, so Bluetooth stays Bluetooth.
            var playbackState = portableProduct.Playback.PlaybackNowPlaying.Result.Value?.PlaybackState;
            bool isPlaying = playbackState == Core.Models.Playback.PlaybackState.Playing;
            bool isPaused = playbackState == Core.Models.Playback.PlaybackState.Paused;
            return (isPlaying || isPaused) && audioSources.AudioSource == AppAudioSource.Bluetooth
                ? AppAudioSource.BTApt
                : audioSources.AudioSource;
        }
        if (portableProduct is ISyrotecProduct syrotecProduct && portableProduct.ProductType.Equals(ProductTypeFactory.AllProducts.DE16))
        {
            // A null product type or capability result gives false; missing product info passes a
            // default-constructed version to the check.
            var hasZeroDayUpdatedBM3 = portableProduct.ProductType?.Capabilities.PortableAudioCapabilities.HasZeroDayUpdate(portableProduct.ProductInfo?.ProductSoftwareVersion() ?? new()) ?? false;

            // When the reported source is USB-C, a supplied sample rate decides the answer by itself.
            if (sampleRateInd != null && audioSources.AudioSource == AppAudioSource.USBC)
            {
                // Without the zero-day update even a DXD rate stays USBC, and returning here means
                // the product is never queried when a rate was supplied.
                return sampleRateInd == Core.Models.Product.SpatialAudio.SpatialAudioValues.SampleRate.DXDRate && hasZeroDayUpdatedBM3
                    ? AppAudioSource.USBHiRes
                    : AppAudioSource.USBC;
            }
            // The && ordering means GetSampleRateAsync is awaited only for a USB-C source whose
            // zero-day check passed.
            if (audioSources.AudioSource == AppAudioSource.USBC && hasZeroDayUpdatedBM3 &&
                await syrotecProduct.SyrotecSpatialAudio.GetSampleRateAsync() == Core.Models.Product.SpatialAudio.SpatialAudioValues.SampleRate.DXDRate)
            {
                return AppAudioSource.USBHiRes;
            }
        }

        return audioSources.AudioSource;
    }
}
