/*
 * Decodes two-byte true-wireless status payloads and encodes TWS commands. Each base property
 * change is raised again as OnTwsStatusChanged with this instance as sender. Support requires a
 * non-null capability set with stereo pairing enabled.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.TrueWireless;
using OneApp.SharedPlatforms.Helpers;
using OneApp.SharedPortableAudio.Services;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play.Api.TrueWireless;

public class TrueWirelessProperty : ByteArrayProperty<TrueWirelessRead, TrueWirelessWrite>
{
    public event EventHandler<TrueWirelessRead>? OnTwsStatusChanged;

    public TrueWirelessProperty(Func<Task<ICharacteristic>> characteristic, PortableAudioCapabilities productConfiguration)
        : base(characteristic, productConfiguration)
        => OnPropertyChanged += TrueWirelessProperty_OnPropertyChanged;

    protected override bool InnerIsSupported(PortableAudioCapabilities? productConfiguration) => productConfiguration?.SupportsStereoPairingAkaTrueWireless == true;

    protected override TrueWirelessRead InnerRead(byte[] data)
    {
        // Null and any length other than two throw ArgumentException instead of producing a
        // status.
        if (data is not { Length: 2 })
        {
            throw new ArgumentException("TrueWireless data is malformed");
        }

        return new TrueWirelessRead(data[0], data[1]);
    }

    protected override byte[] InnerWrite(TrueWirelessWrite result)
    {
        var commandBytes = new[] { (byte)result.TWSWriteCommand };

        // Pairing-mode and reconnect commands are the command byte alone. Side-setting commands
        // append the command body content after that byte, and any other command throws.
        return result.TWSWriteCommand switch
        {
            TWSWriteCommand.EnterPairingMode or TWSWriteCommand.LeavePairingMode or TWSWriteCommand.Reconnect => commandBytes,
            TWSWriteCommand.SetOwnDeviceSide or TWSWriteCommand.SetPairingDeviceSide => ByteHelper.Combine(commandBytes, result.CommandBody.Content),
            _ => throw new ArgumentOutOfRangeException(),
        };
    }

    private void TrueWirelessProperty_OnPropertyChanged(object? sender, TrueWirelessRead e) => OnTwsStatusChanged?.Invoke(this, e);
}
