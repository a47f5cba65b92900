using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPortableAudio.Interfaces;

/// <summary>
/// Older setup path that wraps a raw Plugin.BLE device into a portable audio product.
/// </summary>
public interface ILegacyPortableProduct
{
    Task SetupPortableAudioProductAsync(IDevice device);
}
