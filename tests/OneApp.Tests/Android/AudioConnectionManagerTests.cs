using Android.Bluetooth;
using OneApp.Platforms.Android.Managers;
using Xunit;

namespace OneApp.Tests.Android;

/// <summary>Runs alone: a test that starts the app replaces Android's application context, and with it the adapter.</summary>
[CollectionDefinition(nameof(AudioConnectionManagerTests), DisableParallelization = true)]
[Collection(nameof(AudioConnectionManagerTests))]
public class AudioConnectionManagerTests
{
    [Fact]
    public async Task TheBluetoothPairingCheckFindsTheProductAmongTheAudioDevicesByItsAddress()
    {
        var context = global::Android.App.Application.Context;
        var adapter = ((BluetoothManager)context.GetSystemService(global::Android.Content.Context.BluetoothService)).Adapter;
        var audioDevices = adapter.GetConnectedDevices(ProfileType.A2dp);
        audioDevices.Clear();
        var manager = new AudioConnectionManager();

        Assert.False(await manager.IsProductConnectedThroughAudio("AA:BB:CC:DD:EE:FF"));

        adapter.GetConnectedDevices(ProfileType.Headset).Add(new BluetoothDevice("AA:BB:CC:DD:EE:FF"));
        audioDevices.Add(new BluetoothDevice("11:22:33:44:55:66"));
        Assert.False(await manager.IsProductConnectedThroughAudio("AA:BB:CC:DD:EE:FF"));

        audioDevices.Add(new BluetoothDevice("AA:BB:CC:DD:EE:FF"));
        Assert.True(await manager.IsProductConnectedThroughAudio("aabbccddeeff"));
        Assert.False(await manager.IsProductConnectedThroughAudio(null));
    }
}
