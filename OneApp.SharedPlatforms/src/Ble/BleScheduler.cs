using OneApp.Core.Models.DeviceInfo;

namespace OneApp.SharedPlatforms.Ble;

/// <summary>
/// Runs Bluetooth LE operations one at a time: the GATT layer handles a single outstanding read or
/// write, so every caller's operation waits for the one before it to finish.
/// </summary>
public class BleScheduler
{
    private readonly SemaphoreSlim _gate = new SemaphoreSlim(1, 1);

    private BleScheduler() { }

    public static BleScheduler Instance { get; } = new BleScheduler();

    public PlatformType PlatformType { get; set; }

    /// <summary>
    /// Waits for the operations queued before this one, then runs it. When isConnectedFunc says the
    /// device is gone by the time the operation's turn comes, it is not run and this throws.
    /// </summary>
    public async Task<T> EnqueueAsync<T>(Func<Task<T>> operation, string debuggingIdentifier = "", Func<bool>? isConnectedFunc = null)
    {
        await _gate.WaitAsync().ConfigureAwait(false);
        try
        {
            if (isConnectedFunc != null && !isConnectedFunc())
            {
                throw new InvalidOperationException($"Bluetooth device is not connected; operation {debuggingIdentifier} skipped");
            }

            return await operation().ConfigureAwait(false);
        }
        finally
        {
            _gate.Release();
        }
    }
}
