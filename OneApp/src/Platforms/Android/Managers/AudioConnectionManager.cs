using Android.Bluetooth;
using Android.Content;
using OneApp.Core.Interfaces.Managers.Bluetooh;
using OneApp.Logging;

namespace OneApp.Platforms.Android.Managers;

/// <summary>
/// Tells whether a product is connected to the phone as a Bluetooth audio device (A2DP), by its
/// MAC address; the addresses are compared without their separators and case.
/// </summary>
public class AudioConnectionManager : IAudioConnectionManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AudioConnectionManager));

    /// <summary>
    /// False when there is no address, no Bluetooth or Bluetooth is off, or the audio profile
    /// cannot be reached.
    /// </summary>
    public Task<bool> IsProductConnectedThroughAudio(string macAddress)
    {
        var context = global::Android.App.Application.Context;
        var adapter = (context.GetSystemService(Context.BluetoothService) as BluetoothManager)?.Adapter;
        if (string.IsNullOrEmpty(macAddress) || adapter == null || !adapter.IsEnabled)
        {
            return Task.FromResult(false);
        }

        var listener = new AudioProfileListener(adapter, macAddress);
        if (!adapter.GetProfileProxy(context, listener, ProfileType.A2dp))
        {
            _logger.Warn("The Bluetooth audio profile is not available.");
            return Task.FromResult(false);
        }

        return listener.IsConnected.Task;
    }

    private static string Normalize(string macAddress) =>
        macAddress.Replace(":", string.Empty).Replace("-", string.Empty).ToUpperInvariant();

    private sealed class AudioProfileListener : Java.Lang.Object, IBluetoothProfileServiceListener
    {
        private readonly BluetoothAdapter _adapter;
        private readonly string _macAddress;

        public AudioProfileListener(BluetoothAdapter adapter, string macAddress)
        {
            _adapter = adapter;
            _macAddress = Normalize(macAddress);
        }

        public TaskCompletionSource<bool> IsConnected { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);

        public void OnServiceConnected(ProfileType profile, IBluetoothProfile proxy)
        {
            var connected = proxy.ConnectedDevices?.Any(device => device.Address != null && Normalize(device.Address) == _macAddress) == true;
            _adapter.CloseProfileProxy(profile, proxy);
            IsConnected.TrySetResult(connected);
        }

        public void OnServiceDisconnected(ProfileType profile) => IsConnected.TrySetResult(false);
    }
}
