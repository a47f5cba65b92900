/*
 * Reads and changes a product's sound settings. This includes bass, treble and loudness, spatial
 * and beam-forming values, balance and fader, compression, directivity, sound modes, tone presets,
 * DSP filters and enabled speakers. Most setters return a bool for success; the bass, treble,
 * loudness and fade-in setters return a plain Task. OnSoundSettingsChanged carries no data, so
 * subscribers re-read what they need with the getters.
 */
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.Product.Sound.Edge;
using OneApp.Core.Models.Product.Sound.SoundFeatures;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Core.Models.Product.SoundMode;
using DirectivityState = OneApp.Core.Models.Product.Configurations.DirectivityState;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductSoundManager
    {
        event EventHandler OnSoundSettingsChanged;

        Task<SoundAdjustments> GetSoundAdjustmentsAsync();

        Task SetBassAsync(int bass);

        Task SetTrebleAsync(int treble);

        Task<bool> GetLoudnessAsync();

        Task SetLoudnessAsync(bool loudness);

        Task SetFadeInAsync(bool fadeIn);

        Task<bool> SetSpeechEnhancementAsync(double value);

        Task<bool> SetAmbienceAsync(double value);

        Task<bool> SetAdvancedBeamFormingAsync(int value);

        Task<bool> SetBalanceAsync(double value);

        Task<bool> SetFaderAsync(double value);

        Task<bool> SetSpatialSurroundAsync(double value);

        Task<bool> SetSpatialHeightAsync(double value);

        Task<bool> SetSpatialWidthAsync(double value);

        Task<bool> SetSpatialEnvelopmentAsync(double value);

        Task<bool> SetDynamicCompressionAsync(SoundFeatureCompression value);

        Task<bool> SetBassManagementAsync(bool value);

        Task<bool> SetSpatialProcessingAsync(SoundFeatureSpatialProcessing value);

        Task<bool> SetDirectivityAsync(DirectivityState value);

        /// <summary>
        /// Returns an unnamed bool-and-string pair for the given tone configuration.
        /// </summary>
        Task<(bool, string)> UpdateSelectedSoundModeAsync(ToneTouchConfiguration configuration);

        Task<bool> ResetSoundModeAsync(string id);

        /// <summary>
        /// The name is fully qualified because, inside this namespace, a bare SoundMode would
        /// resolve to the sibling namespace OneApp.Core.Interfaces.Product.SoundMode rather than
        /// the model type.
        /// </summary>
        Task<OneApp.Core.Models.Product.SoundMode.SoundMode> GetActiveSoundModeAsync();

        Task<List<ToneTouchPresets>> GetToneTouchPresetsAsync(bool extended);

        Task<List<DspFilter>> GetDspFiltersAsync();

        /// <summary>
        /// Takes the product's info alongside the filter type, so one manager can apply a filter
        /// for a given product.
        /// </summary>
        Task<bool> SetDspFilterAsync(
          SoundDspFilterType filterType, ProductInfo productInfo);

        Task<EnabledSpeakers> GetSpeakersEnabledAsync();

        Task<bool> SetEnabledSpeakersAsync(EnabledSpeakers soundDirection);
    }
}
