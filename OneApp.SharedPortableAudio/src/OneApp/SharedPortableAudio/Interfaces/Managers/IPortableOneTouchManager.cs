/*
 * Reads the product's connect mode lazily and writes a new one, reporting success.
 */
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Sound.ToneTouch;

namespace OneApp.SharedPortableAudio.Interfaces.Managers;

public interface IPortableOneTouchManager
{
    LazyResultBlock<ConnectMode> CurrentConnectModeResult { get; }

    Task<bool> SetConnectModeAsync(ConnectMode connectMode);
}
