/*
 * Manages true-wireless stereo pairing for a portable speaker. It reports pairing state from the
 * product's latest wireless read, writes pairing, unpairing and channel-switch commands, and
 * re-raises the product's TrueWirelessChanged events to its own subscribers. OnLoad attaches the
 * product subscription and CleanUp removes it, while InitAsync pushes one initial read through the
 * same handler. Every command goes through TryWriteToProductAsync, which turns a null product or a
 * thrown write into false instead of an exception.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Models.TrueWireless;
using OneApp.Core.Models.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Logging;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Managers;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Services;
using OneApp.SharedPortableAudio.Models.Api;
using OneApp.Utilities.Extensions;

namespace OneApp.Play.Managers;

public class PortableAudioStereoPairingManager : PortableAudioProductManagerBase, IPortableStereoPairingManager
{
    private readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PortableAudioStereoPairingManager));
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly ProductInfo _productInfo;
    private readonly ProductType _productType;

    public PortableAudioStereoPairingManager(ITinyMessengerHub tinyMessengerHub, ProductInfo productInfo, ProductType productType)
    {
        _tinyMessengerHub = tinyMessengerHub;
        _productInfo = productInfo;
        _productType = productType;
    }

    public event EventHandler<TrueWirelessRead> TrueWirelessChanged;

    /// <summary>
    /// With no product or no wireless read yet, these report not paired, AUTO channel and
    /// STEREO_INIT status.
    /// </summary>
    public bool IsPaired => PortableProduct?.WirelessRead?.IsTwsPaired ?? false;
    public ChannelSettings ChannelSettingsOnDevice => PortableProduct?.WirelessRead?.ChannelSettings ?? ChannelSettings.AUTO;
    public TWSStatus TwsStatus => PortableProduct?.WirelessRead?.TwsStatus ?? TWSStatus.STEREO_INIT;

    IBlePortableAudioProduct IPortableStereoPairingManager.PortableProduct => base.PortableProduct;

    public bool IsSupported { get => _productType.Capabilities.PortableAudioCapabilities.SupportsStereoPairingAkaTrueWireless; }

    /// <summary>
    /// Steps: connect the leader, write START_PAIRING through this manager's product, connect the
    /// other speaker, write PAIR_PREPARE through its stereo-pairing product, then reconnect the
    /// leader.
    /// </summary>
    public async Task<bool> PairToAsync(IPortableProduct leaderProduct, IPortableProduct slaveProduct, ChannelSettings channelSettings)
    {
        bool didPairCallsSucceed = false;
        var channelBody = new TWSChannelSwitchCmdBody(channelSettings);
        // The result of this first connect is not checked; whether pairing continues depends only
        // on the START_PAIRING write.
        await EnsureProductIsConnectedAsync(leaderProduct);
        bool didStartPairing = await TryWriteToProductAsync(PortableProduct, TWSWriteCommand.START_PAIRING, channelBody);
        if (didStartPairing)
        {
            var didConnectSlave = await EnsureProductIsConnectedAsync(slaveProduct);
            if (didConnectSlave)
            {
                var slaveBlePortableAudioProduct = slaveProduct.StereoPairing.PortableProduct;
                didPairCallsSucceed = await TryWriteToProductAsync(slaveBlePortableAudioProduct, TWSWriteCommand.PAIR_PREPARE, channelBody);
            }
        }
        // This runs whether or not the earlier steps succeeded, so the leader is reconnected even
        // after a failed pairing.
        var didConnectToLeader = await EnsureProductIsConnectedAsync(leaderProduct);
        // Both parts must hold. For example, if START_PAIRING fails, didPairCallsSucceed stays
        // false and the result is false even when this reconnect works.
        return didPairCallsSucceed && didConnectToLeader;
    }

    public async Task<bool> UnpairAsync()
    {
        var didRequestWriteOk = await TryWriteToProductAsync(
            PortableProduct,
            TWSWriteCommand.UNPAIR);
        return didRequestWriteOk;
    }

    public async Task<bool> ChangeChannelAsync(ChannelSettings channelSetting)
    {
        var body = new TWSChannelSwitchCmdBody(channelSetting);
        var didRequestWriteOk = await TryWriteToProductAsync(
            PortableProduct,
            TWSWriteCommand.CHANNEL_SWITCH_CMD,
            body);
        return didRequestWriteOk;
    }

    public async Task<bool> EnsureProductIsConnectedAsync(IPortableProduct product)
    {
        if (!product.ConnectionManager.IsConnected)
        {
            // The connect task's own result is ignored. The connection state is read again below,
            // so a connect that did not complete within the timeout returns false if the product
            // is still disconnected.
            await product.ConnectionManager.Connect().WaitWithTimeoutAsync(x => x, PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);
        }
        return product.ConnectionManager.IsConnected;
    }

     protected override void OnLoad()
    {
        if (PortableProduct != null)
        {
            PortableProduct.TrueWirelessChanged += OnTrueWirelessChanged;
        }
    }

    protected override void CleanUp()
    {
        if (PortableProduct != null)
        {
            PortableProduct.TrueWirelessChanged -= OnTrueWirelessChanged;
        }
    }

    /// <summary>
    /// Runs only for products that support stereo pairing and are Play products exposing a
    /// TrueWirelessProperty.
    /// </summary>
    protected override async Task InitAsync()
    {
        if (IsSupported)
        {
            if (PortableProduct is PlayPortableAudioProduct play)
            {
                if (play?.TrueWirelessProperty != null)
                {
                    var readResult = await play!.TrueWirelessProperty!.Value.ValueTask;
                    var trueWirelessRead = readResult.Value;
                    // Raising the event here gives subscribers the current state straight away,
                    // without waiting for the product to report a change.
                    OnTrueWirelessChanged(this, trueWirelessRead);
                }
            }
        }
    }

    private void OnTrueWirelessChanged(object sender, TrueWirelessRead e)
    {
        // The sender is replaced with this manager, so subscribers never see the product as the
        // sender.
        TrueWirelessChanged?.Invoke(this, e);
    }

    private async Task<bool> TryWriteToProductAsync(
        IBlePortableAudioProduct product,
        TWSWriteCommand writeCommand,
        TWSChannelSwitchCmdBody body = null)
    {
        // This becomes true only after the write finishes without throwing. A null product returns
        // false without logging.
        var didCallSuccesfully = false;
        try
        {
            if (product != null)
            {
                var messageBody = new TrueWirelessWrite(writeCommand, body);
                await product.WriteTrueWirelessStatusAsync(messageBody);
                didCallSuccesfully = true;
            }
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, $"Could not write to product = {product?.FriendlyName}, as {writeCommand}, ex: {ex.Message}");
        }
        return didCallSuccesfully;
    }
}
