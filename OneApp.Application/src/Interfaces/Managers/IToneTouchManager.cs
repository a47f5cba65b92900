/*
 * Manages a product's ToneTouch sound configuration and presets. It reads and sets the current
 * configuration, and lists, creates, saves, selects, deletes and resets presets. It also moves
 * sound modes from the cloud onto the product. Many calls take an isGamingMode flag that is false
 * by default, and the two events announce changes to the current configuration and to the preset
 * list.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound.ToneTouch;

namespace OneApp.Application.Interfaces.Managers;

public interface IToneTouchManager
{
    event EventHandler<ToneTouchConfiguration>? CurrentConfigurationChanged;

    event EventHandler<List<ToneTouchPresets>> PresetsChanged;

    /// <summary>
    /// Kept next to CurrentConfiguration so callers can read the original presets without another
    /// async call.
    /// </summary>
    List<ToneTouchPresets> OriginalCurrentPresets { get; }

    ToneTouchConfiguration CurrentConfiguration { get; }

    /// <summary>
    /// Nullable, so callers must handle the product returning no configuration.
    /// </summary>
    Task<ToneTouchConfiguration?> GetCurrentIxsavexAsync(IProduct product);

    /// <summary>
    /// doSync defaults to true; pass false to skip it.
    /// </summary>
    Task<List<ToneTouchPresets>> GetPresetsAsync(IProduct product, bool isGamingMode = false, bool doSync = true);

    Task<bool> DeletePresetAsync(IProduct product, string id, bool isGamingMode = false);

    /// <summary>
    /// first checks the cloud, then checks the defaults.
    /// </summary>
    Task<ToneTouchPresets> GetOriginalAsync(IProduct product, string? originalPresetName = null, bool isGamingMode = false);

    /// <summary>
    /// Falls back to defaults when the cloud has none, so callers get a list either way.
    /// </summary>
    Task<List<ToneTouchPresets>> GetSoundModesFromCloudOrDefaultAsync(IProduct product, bool isGamingMode = false);

    Task SetCurrentIxsavexAsync(IProduct product, ToneTouchConfiguration toneTouchConfiguration);

    Task<bool> SetSelectedPresetAsync(IProduct product, ToneTouchPresets preset);

    Task<bool> CreatePresetAsync(IProduct product, ToneTouchPresets preset, bool isGamingMode = false);

    Task SavePresetAsync(IProduct product, ToneTouchPresets presets, bool isGamingMode = false);

    Task UpdateSelectedToneTouchPresetAsync(IProduct product, ToneTouchConfiguration config);

    /// <summary>
    /// Takes preset ids, not preset objects, and reports success as a bool.
    /// </summary>
    Task<bool> SetAllPresetsAsync(List<string> presetIds, IProduct product, bool isGamingMode = false);

    Task ResetPresetsAsync(IProduct product, string id, bool isGamingMode = false);

    Task<bool> ResetAllPresetsAsync(IProduct product, bool isGamingMode = false);

    /// <summary>
    /// Takes the sound modes already known, so the caller fetches them first and the result says
    /// whether migration succeeded.
    /// </summary>
    Task<bool> MigrateSoundModesFromCloudToProductAsync(IProduct product, List<ToneTouchPresets> existingSoundModes);
}
