using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Exceptions.Network;
using OneApp.Core.Exceptions.Network.Base;
using OneApp.Core.Exceptions.Preset;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Controls the ANC presets on a product.
/// </summary>
public interface IProductAncPresetManager : IDisposable
{
    /// <summary>
    /// Notifies when the default preset is changed.
    /// </summary>
    event EventHandler<int> CurrentDefaultPresetChanged;

    /// <summary>
    /// Notifies when the preset used when in call is changed.
    /// </summary>
    event EventHandler<int> CurrentInCallPresetChanged;

    /// <summary>
    /// Sets the supported presets to use and their order.
    /// </summary>
    /// <param name="presets">The list of supported presets. All values must be predefined values like
    /// listeningPositionPreset*, customSettingsPreset* and thirdPartyPreset*.</param>
    /// <exception cref="ProductCommunicationTimeoutException">The product did not respond within the expected timeout.</exception>
    /// <exception cref="ProductCommunicationInvalidStateException">The current product state is preventing the communication.</exception>
    /// <exception cref="ProductCommunicationConnectionException">The connection to the product was suddenly lost.</exception>
    /// <exception cref="ProductCommunicationAccessDeniedException">The product returned Unauthorized (401), the communication must include user authentication info.</exception>
    /// <exception cref="ProductCommunicationUnknownException">The communication with product failed in an unexpected manner.</exception>
    Task SetPresetsAsync(List<int> presets);

    /// <summary>
    /// Fetches the supported presets to use and their order.
    /// </summary>
    /// <returns>A list containing the supported presets and their order. All values should be a predefined value like
    /// listeningPositionPreset*, customSettingsPreset* orthirdPartyPreset*.</returns>
    /// <exception cref="ProductCommunicationTimeoutException">The product did not respond within the expected timeout.</exception>
    /// <exception cref="ProductCommunicationInvalidStateException">The current product state is preventing the communication.</exception>
    /// <exception cref="ProductCommunicationConnectionException">The connection to the product was suddenly lost.</exception>
    /// <exception cref="ProductCommunicationAccessDeniedException">The product returned Unauthorized (401), the communication must include user authentication info.</exception>
    /// <exception cref="ProductCommunicationUnknownException">The communication with product failed in an unexpected manner.</exception>
    Task<List<int>> GetPresetsAsync();

    /// <summary>
    /// Reads the current used ANC presets, both the one used by default and
    /// the one used when in calls.
    /// </summary>
    /// <returns>a tuple with the preset values.</returns>
    /// <exception cref="ProductCommunicationTimeoutException">The product did not respond within the expected timeout.</exception>
    /// <exception cref="ProductCommunicationInvalidStateException">The current product state is preventing the communication.</exception>
    /// <exception cref="ProductCommunicationConnectionException">The connection to the product was suddenly lost.</exception>
    /// <exception cref="ProductCommunicationAccessDeniedException">The product returned Unauthorized (401), the communication must include user authentication info.</exception>
    /// <exception cref="ProductCommunicationUnknownException">The communication with product failed in an unexpected manner.</exception>
    Task<(int CurrentDefaultPreset, int CurrentInCallPreset)> ReadCurrentPresetsAsync();
        
    /// <summary>
    /// Sets the current preset in use by the product.
    /// </summary>
    /// <param name="presetIndex">The preset to ste as current</param>
    /// <returns>true on success, otherwise false.</returns>
    /// <exception cref="PresetException">Exception thrown when problems are encountered when trying to set the preset index.</exception>
    /// <exception cref="ArgumentOutOfRangeException">The preset index received was out of range for the currently set presets in product.</exception>
    /// <exception cref="ProductCommunicationTimeoutException">The product did not respond within the expected timeout.</exception>
    /// <exception cref="ProductCommunicationInvalidStateException">The current product state is preventing the communication.</exception>
    /// <exception cref="ProductCommunicationConnectionException">The connection to the product was suddenly lost.</exception>
    /// <exception cref="ProductCommunicationAccessDeniedException">The product returned Unauthorized (401), the communication must include user authentication info.</exception>
    /// <exception cref="ProductCommunicationUnknownException">The communication with product failed in an unexpected manner.</exception>
    Task<bool> SetCurrentPresetAsync(int presetIndex);
}
