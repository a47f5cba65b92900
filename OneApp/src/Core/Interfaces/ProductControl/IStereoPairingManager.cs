/*
 * Declares how stereo pairs of portable products are formed, changed and dissolved. Pairing takes
 * a leader product, a second product and channel settings, and later changes go through the leader
 * alone. Pairing state changes are published to subscribers through an event.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Enums.ProductControl;
using OneApp.Core.Models.Product.StereoPair;
using OneApp.Core.Models.TrueWireless;
using static OneApp.Core.Models.Messaging.Analytics.StereoPairingAnalyticsMessageBase;

namespace OneApp.Core.Interfaces.ProductControl;

public interface IStereoPairingManager
{
    event EventHandler<StereoPairingStateEnum> OnPairingStateChanged;

    StereoPair GetStoredSessionPair(string jabberId);

    Task<bool> EnsureProductIsConnectedAsync(SharedPortableAudio.Interfaces.IPortableProduct product);

    /// <summary>
    /// Unlike PairProductsAsync, this returns the resulting StereoPair instead of a success flag.
    /// </summary>
    Task<StereoPair> PairDeluxeProductsAsync(SharedPortableAudio.Interfaces.IPortableProduct leaderProduct, SharedPortableAudio.Interfaces.IPortableProduct slaveProduct, ChannelSettings channelSettings);

    Task<bool> PairProductsAsync(SharedPortableAudio.Interfaces.IPortableProduct leaderProduct, SharedPortableAudio.Interfaces.IPortableProduct slaveProduct, ChannelSettings channelSettings);

    /// <summary>
    /// It takes no products, so it acts on a pair the implementation already holds.
    /// </summary>
    Task UnpairProductsAsync();

    Task<bool> ChangeChannelSettingsAsync(SharedPortableAudio.Interfaces.IPortableProduct leaderProduct, ChannelSettings channelSetting);

    /// <summary>
    /// isLeaderLeft sets the leader's side in the same call as the new mode.
    /// </summary>
    Task<bool> ChangeStereoModeAsync(SharedPortableAudio.Interfaces.IPortableProduct leaderProduct, StereoMode stereoMode, bool isLeaderLeft);

    Task<bool> ChangeStereoSideAsync(SharedPortableAudio.Interfaces.IPortableProduct leaderProduct, bool isLeaderLeft);
}
