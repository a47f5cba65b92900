/*
 * Contract for stereo pairing of two portable products. Pairing with a channel setting, unpairing
 * and changing the channel each report success as a bool. TrueWirelessChanged and the status
 * properties reflect the pairing currently on the product.
 */
#nullable enable

using OneApp.Core.Models.TrueWireless;

namespace OneApp.SharedPortableAudio.Interfaces;

public interface IPortableStereoPairingManager
{
    event EventHandler<TrueWirelessRead>? TrueWirelessChanged;

    bool IsSupported { get; }

    bool IsPaired { get; }

    ChannelSettings ChannelSettingsOnDevice { get; }

    TWSStatus TwsStatus { get; }

    IBlePortableAudioProduct? PortableProduct { get; }

    Task<bool> PairToAsync(IPortableProduct selectedProduct, IPortableProduct slaveProduct, ChannelSettings channelSettings);

    Task<bool> UnpairAsync();

    Task<bool> ChangeChannelAsync(ChannelSettings channelSetting);

    Task<bool> EnsureProductIsConnectedAsync(IPortableProduct product);
}
