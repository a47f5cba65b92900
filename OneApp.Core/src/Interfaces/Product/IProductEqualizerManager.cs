using OneApp.Core.Models.Product.Equalizer;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product
{
    /// <summary>
    /// Controls the Equalizer on the target product.
    /// </summary>
    public interface IProductEqualizerManager
    {
        /// <summary>
        /// Event fired when an equalizer is changed and the current source has an equalizer setting.
        /// </summary>
        event EventHandler<EqualizerChangedEvent> EqualizerChanged;

        /// <summary>
        /// Fetches the equalizer presets for every source that is capable of having individual equalizer settings.
        /// </summary>
        /// <returns>
        /// Lists of equalizer values for the target product. or null if an error occured.
        /// Example: { {100, -50, 30, 80} , {60, -10, 15, 0} }
        /// </returns>        
        Task<List<int>> GetEqualizerValuesAsync();

        /// <summary>
        /// Sets the specific equalizer preset or all equalizer presets on the product.
        /// </summary>
        /// <param name="values">The values to equalize, in the same order and count as the product expects to receive</param>
        /// <param name="index">The index of the preset to replace, setting it to -1 to replace all equalization presets.</param>
        /// <param name="shouldActivate">Allows for choosing if setting these values should also set the equalizer.</param> 
        /// <returns>true on success, otherwise false.</returns>
        Task<bool> SetEqualizerValuesAsync(List<int> values, int index = -1, bool shouldActivate = true);

        /// <summary>
        /// Fetches the equalizer presets for every source that is capable of having individual equalizer settings.
        /// </summary>
        /// <returns>
        /// Lists of equalizer values for the target product. or null if an error occured.
        /// Example: { {100, -50, 30, 80} , {60, -10, 15, 0} }
        /// </returns>
        Task<List<int>[]> GetEqualizerPresetsAsync();
    }
}
