/*
 * Contract for reading and setting the current gesture mapping as HardwareUIData, with IsSupported
 * reporting whether it is available.
 */
using OneApp.Play.Api.Gestures;

namespace OneApp.Play.Interfaces;

public interface IPlayHardwareUIManager
{
    bool IsSupported { get; }
    Task<HardwareUIData> GetCurrentGestureAsync(CancellationToken token = default);
    Task<bool> SetGestureAsync(HardwareUIData data);
}
