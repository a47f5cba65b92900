using OneApp.Application.Factories;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product;
using OneApp.Platforms.Android.Ble;
using OneApp.Platforms.Android.DFU;
using OneApp.Play;
using OneApp.Services;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models;
using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Peripherals;
using PlayProduct;
using OneApp.Tests.SharedPlatforms;
using Xunit;

namespace OneApp.Tests.Play;

/// <summary>
/// Portable speaker jobs against the Play device stand-in, registered with the phone's radio as the host
/// does (ONEAPP_HOST_BLE_DEVICES): the app's BLE product found from the advertisement, connected and
/// initiated, then asked through its own properties.
/// </summary>
[Collection(PhoneRadio.Name)]
public class PlayJobTests
{
    private static async Task<(PlaySpeaker Speaker, PlayPortableAudioProduct Product)> ConnectAsync(string serial)
    {
        PlayDevice.Register(["serial=" + serial, "name=Test_A1"]);
        var speaker = PlayDevice.Devices.Single(d => d.Serial == serial);
        var (_, found) = await PhoneRadio.FindAndConnectAsync(speaker.Peripheral.Id, OneApp.Core.Models.CloudIds.TelveRoA1, 1644);
        var product = (PlayPortableAudioProduct)found;
        await product.InitiateAsync();
        return (speaker, product);
    }

    [Fact]
    public async Task Job17_TheSpeakerFoundOverBleIsReadAsItsTypeAndName()
    {
        var (speaker, product) = await ConnectAsync("41700001");
        try
        {
            Assert.Equal("TELVERO_A1", product.ProductType.TypeName);
            Assert.Equal("41700001", product.Serial);
            Assert.Equal("Test A1", (await product.DeviceNameProperty.Value.ValueTask).Value);
        }
        finally
        {
            PeripheralRegistry.Unregister(speaker.Peripheral);
        }
    }

    [Fact]
    public async Task Job18_VolumeAndPlaybackSetOnTheSpeakerAreKeptAndReadBack()
    {
        var (speaker, product) = await ConnectAsync("41800001");
        try
        {
            Assert.True(await product.WriteVolumeAsync(23));
            await product.WriteAudioControlStatusAsync(PlaybackCommand.Play);
            Assert.Equal("17", speaker.Describe(nameof(PlaySpeaker.Volume)));
            Assert.Equal(23, (await product.Volume.ValueTask).Value);
            Assert.Equal(PlaybackStatus.Playing, (await product.AudioControl.ValueTask).Value.PlaybackStatus);
            Assert.Equal(80, (await product.BatteryProperty.Value.ValueTask).Value.DefaultRightBatteryLevel);
        }
        finally
        {
            PeripheralRegistry.Unregister(speaker.Peripheral);
        }
    }
}
