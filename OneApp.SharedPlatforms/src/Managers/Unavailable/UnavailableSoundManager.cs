/*
 * Implements IProductSoundManager for a product whose sound controls are not available. Every
 * method sends the call to DebugTask.ShouldNotBeCalledAsync, passing either a fixed fallback value
 * built at the call site or only the result type. No method reads its arguments and the class
 * holds no fields besides its event, so calls may come in any order and leave nothing behind.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Sound.Edge;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Core.Models.Product.Sound.SoundFeatures;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableSoundManager : IProductSoundManager
{
    public event EventHandler? OnSoundSettingsChanged;

    /// <summary>
    /// All five adjustments are null, so callers must treat each one as absent.
    /// </summary>
    public Task<SoundAdjustments> GetSoundAdjustmentsAsync() => DebugTask.ShouldNotBeCalledAsync(new SoundAdjustments(null, null, null, null, null));

    /// <summary>
    /// These return a plain Task with no result, so unlike the double setters below there is no
    /// bool to report success. The bass and treble numbers are not read, so any int is accepted
    /// here, including one out of range.
    /// </summary>
    public Task SetBassAsync(int bass) => DebugTask.ShouldNotBeCalledAsync();
    public Task SetTrebleAsync(int treble) => DebugTask.ShouldNotBeCalledAsync();

    /// <summary>
    /// Passes only the type bool, so no loudness value is chosen in this class.
    /// </summary>
    public Task<bool> GetLoudnessAsync() => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task SetLoudnessAsync(bool loudness) => DebugTask.ShouldNotBeCalledAsync();
    public Task SetFadeInAsync(bool fadeIn) => DebugTask.ShouldNotBeCalledAsync();

    /// <summary>
    /// None of these eight setters reads its double, so no range is checked here. Each passes only
    /// bool as the result type.
    /// </summary>
    public Task<bool> SetSpeechEnhancementAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetAmbienceAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetBalanceAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetFaderAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetSpatialSurroundAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetSpatialHeightAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetSpatialWidthAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetSpatialEnvelopmentAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();

    /// <summary>
    /// Enum and flag settings take the same path: the argument is ignored whatever its value.
    /// </summary>
    public Task<bool> SetDynamicCompressionAsync(SoundFeatureCompression value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetBassManagementAsync(bool value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetSpatialProcessingAsync(SoundFeatureSpatialProcessing value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetDirectivityAsync(DirectivityState value) => DebugTask.ShouldNotBeCalledAsync<bool>();

    /// <summary>
    /// A failed update with an empty address, never a null one.
    /// </summary>
    public Task<(bool, string)> UpdateSelectedSoundModeAsync(ToneTouchConfiguration configuration) => DebugTask.ShouldNotBeCalledAsync((false, string.Empty));
    /// <summary>
    /// The id is not read, so a null or empty id is handled like any other.
    /// </summary>
    public Task<bool> ResetSoundModeAsync(string id) => DebugTask.ShouldNotBeCalledAsync<bool>();

    /// <summary>
    /// No active sound mode is reported as null.
    /// </summary>
    public Task<SoundMode?> GetActiveSoundModeAsync() => DebugTask.ShouldNotBeCalledAsync<SoundMode?>();

    /// <summary>
    /// The presets fall back to null, while GetDspFiltersAsync falls back to an empty list. Callers
    /// need to handle both shapes.
    /// </summary>
    public Task<List<ToneTouchPresets>?> GetToneTouchPresetsAsync(bool extended) =>
        DebugTask.ShouldNotBeCalledAsync<List<ToneTouchPresets>?>();

    /// <summary>
    /// A new empty list is built on each call, so a caller that changes it affects no other caller.
    /// </summary>
    public Task<List<DspFilter>?> GetDspFiltersAsync() =>
        DebugTask.ShouldNotBeCalledAsync(new List<DspFilter>());

    public Task<bool> SetAdvancedBeamFormingAsync(int value) => DebugTask.ShouldNotBeCalledAsync<bool>();

    /// <summary>
    /// Neither the filter type nor productInfo is read.
    /// </summary>
    public Task<bool> SetDspFilterAsync(SoundDspFilterType filterType, ProductInfo productInfo) => DebugTask.ShouldNotBeCalledAsync<bool>();
    /// <summary>
    /// Unlike GetSoundAdjustmentsAsync, no EnabledSpeakers value is built here; only the type is
    /// passed.
    /// </summary>
    public Task<EnabledSpeakers> GetSpeakersEnabledAsync() => DebugTask.ShouldNotBeCalledAsync<EnabledSpeakers>();
    public Task<bool> SetEnabledSpeakersAsync(EnabledSpeakers soundDirection) => DebugTask.ShouldNotBeCalledAsync<bool>();
}
