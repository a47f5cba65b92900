/*
 * Manages a single Android Wi-Fi multicast lock that all callers share. The lock is created on the
 * first acquire and is reference counted, so the platform drops it only after every
 * AcquireMulticastLock has been matched by a ReleaseMulticastLock. Acquire and release failures
 * are logged with the caller's name and are not thrown. Dispose disposes the platform lock and
 * clears the field, so a later acquire builds a new lock.
 */
using Android.Content;
using Android.Net.Wifi;
using OneApp.Application.Networking.Bonjour;
using OneApp.Logging;
using OneApp.Utilities.Threading;

namespace OneApp.Platforms.Android.Services.Bonjour;

public class MulticastLockManager : Application.Networking.Bonjour.MulticastLockManager, IDisposable
{
    private readonly ILogger _logger = LoggerFactory.CreateLogger("MulticastLockManager");
    private global::Android.Net.Wifi.WifiManager.MulticastLock? _multicastLock;

    public override void AcquireMulticastLock(string caller)
    {
        // This is double-checked creation: the outer check skips the monitor once the lock exists,
        // and the inner check stops two threads that both passed the outer check from each
        // creating a lock.
        if (_multicastLock == null)
        {
            lock (this)
            {
                if (_multicastLock == null)
                {
                    _logger.Info("Creating multicast lock");
                    // If the Wi-Fi service is unavailable, the field stays null, the Acquire below
                    // does nothing, and the next call tries to create the lock again.
                    var wifiManager = Microsoft.Maui.MauiApplication.Current.GetSystemService(Context.WifiService) as WifiManager;
                    if (wifiManager is not null)
                    {
                        _multicastLock = wifiManager.CreateMulticastLock("Zeroconf");
                        _multicastLock?.SetReferenceCounted(true);
                    }
                }
            }
        }

        try
        {
            _multicastLock?.Acquire();
        }
        catch (Exception e)
        {
            _logger.Warn("Failed to acquire MulticastLock for " + caller + ". ErrorMessage= " + e.Message);
        }
    }

    public override void ReleaseMulticastLock(string caller)
    {
        // A release before any lock was created only logs a warning.
        if (_multicastLock == null)
        {
            _logger.Warn("Could not release multicast lock because it has not been created.");
            return;
        }

        _logger.Trace(() => $"Releasing multicast lock, lockheld={_multicastLock.IsHeld}, caller={caller}");

        try
        {
            // With reference counting, releasing more times than acquired throws on the platform;
            // that exception is caught and logged here.
            _multicastLock.Release();
        }
        catch (Exception e)
        {
            _logger.Warn("Failed to release MulticastLock for " + caller + ". ErrorMessage= " + e.Message);
        }

        _logger.Trace(() => $"Multicast lock release called: Lock is held={_multicastLock.IsHeld}");
    }

    public void Dispose()
    {
        _logger.Info("Disposing multicastlockmanager");
        Safe.Call(() => _multicastLock?.Dispose());
        // Clearing the field lets a later AcquireMulticastLock create a fresh lock.
        _multicastLock = null;
    }

}
