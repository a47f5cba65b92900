using OneApp.Core.Models.Product.ZaldelioPreset;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Controls the Zaldelio preset on the product
/// </summary>
public interface IProductZaldelioPresetManager
{
    /// <summary>
    /// Emits the id of each newly active preset, matching the ids from GetActiveAudioPresetIdAsync.
    /// </summary>
    IObservable<string> PresetObservable { get; }

    /// <summary>
    /// gets the Possible presets the product has
    /// </summary>
    Task<List<ZaldeLioAudioPreset>> GetAudioPresetsAsync();

    /// <summary>
    /// Set the wanted Audio preset
    /// </summary>
    Task<bool> SetAudioPresetAsync(string id);

    /// <summary>
    /// gets the currently active preset from the product
    /// </summary>
    Task<string> GetActiveAudioPresetIdAsync();
}
