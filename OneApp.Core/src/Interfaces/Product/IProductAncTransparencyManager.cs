using OneApp.Core.Models.Product.ANC;
using System;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Controls the ANC and Transparency on a product
/// </summary>
public interface IProductAncTransparencyManager : IDisposable
{
    /// <summary>
    /// Raised with the new ANC and transparency value.
    /// </summary>
    public event EventHandler<AncTransparencyValue> AncTransparencyChanged;

    /// <summary>
    /// Raised when the ANC mode changes.
    /// </summary>
    public event EventHandler<AncMode> AncModeChanged;

    /// <summary>
    /// Raised with the new wind noise reduction setting.
    /// </summary>
    public event EventHandler<Boolean> WindNoiseReductionChanged;

    /// <summary>
    /// Raised when the product enters or leaves a call.
    /// </summary>
    public event EventHandler<Boolean> IsInCallChanged;

    /// <summary>
    /// Raised with the new game and chat balance as an int, while the ChatMode getter returns a
    /// GameChatBalanceValue.
    /// </summary>
    public event EventHandler<int> GameChatLevelChanged;

    /// <summary>
    /// Fetches the current ANC status.
    /// </summary>
    /// <returns>true if ANC is active, otherwise false.</returns>
    Task<AncTransparencyValue> AncTransparency { get; }

    /// <summary>
    /// Fetches the current ANC mode.
    /// </summary>
    /// <returns>the current ANC mode.</returns>
    Task<AncMode> AncMode { get; }

    /// <summary>
    /// Fetches should wind noise be reduced.
    /// </summary>
    /// <returns>true if wind noise is reduced, otherwise false.</returns>
    Task<bool> ReduceWindNoise { get; }

    /// <summary>
    /// Fetches the value of how heavy of a game vs chat balance.
    /// </summary>
    /// <returns>the activated mode.</returns>
    Task<GameChatBalanceValue> ChatMode { get; }

    /// <summary>
    /// Fetches if the product is currently in a game vs chat session.
    /// </summary>
    /// <returns>true in a game vs chat session, otherwise false.</returns>
    Task<bool> IsInCall { get; }

    /// <summary>
    /// Sets whether to activate ANC or not.
    /// </summary>
    /// <returns>true on success, otherwise false.</returns>
    /// <exception cref="AncTransparencyException">Exception thrown when problems are encountered when trying to set ANC.</exception>
    Task<bool> SetAncTransparencyAsync(int value);

    /// <summary>
    /// Sets ANC mode to one of the supported modes.
    /// </summary>
    /// <returns>true on success, otherwise false.</returns>
    /// <exception cref="AncModeException">Exception thrown when problems are encountered when trying to set ANC mode.</exception>
    Task<bool> SetAncModeAsync(AncMode ancMode);

    /// <summary>
    /// Sets the game vs chat mode.
    /// </summary>
    /// <returns>true on success, otherwise false.</returns>
    Task<bool> SetGameChatBalanceAsync(int value);

    /// <summary>
    /// Sets the possibility to reduce wind noise.
    /// </summary>
    /// <returns>true on success, otherwise false.</returns>
    /// <exception cref="WindNoiseException">Exception thrown when problems are encountered when trying to set wind noise reduction.</exception>
    Task<bool> SetWindNoiseReductionAsync(bool useWindNoiseReduction);

    /// <summary>
    /// Sets whether the product supports presets.
    /// </summary>
    /// <returns>true on success, otherwise false.</returns>
    Task<bool> SetProductSupportPresetsAsync(bool supportsPresets = true);
}
