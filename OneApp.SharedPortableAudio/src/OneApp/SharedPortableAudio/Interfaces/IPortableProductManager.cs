namespace OneApp.SharedPortableAudio.Interfaces;

/// <summary>
/// Tracks whether a product has finished loading through the legacy path.
/// </summary>
public interface IPortableProductManager
{
    /// <summary>
    /// Raised once loading finishes, after which IsLoaded reports true.
    /// </summary>
    event EventHandler InitializationCompleted;

    bool IsLoaded { get; }

    Task LegacyLoadWithProductAsync(IBlePortableAudioProduct product);
}
