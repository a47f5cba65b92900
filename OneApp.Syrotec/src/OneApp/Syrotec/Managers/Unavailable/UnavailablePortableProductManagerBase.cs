using System;
using System.Threading.Tasks;
using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.Syrotec.Managers.Unavailable;

public abstract class UnavailablePortableProductManagerBase : IPortableProductManager
{
    public UnavailablePortableProductManagerBase()
    {
        // Runs before anyone can subscribe, so no handler is ever invoked.
        InitializationCompleted?.Invoke(this, null);
    }

    public event EventHandler? InitializationCompleted;

    public bool IsLoaded { get; }

    /// <summary>
    /// Ignores the product and completes at once.
    /// </summary>
    public Task LegacyLoadWithProductAsync(IBlePortableAudioProduct product)
    {
        return Task.CompletedTask;
    }
}
