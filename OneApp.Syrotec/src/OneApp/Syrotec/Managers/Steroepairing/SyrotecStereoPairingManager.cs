/*
 * Drives stereo (true wireless) pairing for a portable speaker by writing pair, slave, unpair and
 * channel commands to the product, and re-raises the product's true wireless readings as this
 * manager's own event. PairToAsync connects the leader, sends SetToPair to this manager's product,
 * connects the follower and sends SetToSlave through the follower's own stereo pairing manager,
 * then checks the leader connection again before reporting. TryWriteToProductAsync turns a missing
 * product or a thrown write into false. OnLoad and CleanUp attach and detach the product handler,
 * and InitAsync pushes the current reading once when stereo pairing is supported.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.TrueWireless;
using OneApp.Logging;
using OneApp.Sources.Events;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers.Steroepairing;

public class SyrotecStereoPairingManager : PortableAudioProductManagerBase, IPortableStereoPairingManager
{
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly ProductInfo _productInfo;
    private readonly ProductType _productType;
    private readonly ILogger _logger = LoggerFactory.CreateLogger("SyrotecStereoPairingManager");

    public SyrotecStereoPairingManager(ITinyMessengerHub tinyMessengerHub, ProductInfo productInfo, ProductType productType)
    {
        _tinyMessengerHub = tinyMessengerHub;
        _productInfo = productInfo;
        _productType = productType;
    }

    public event EventHandler<TrueWirelessRead> TrueWirelessChanged;

    /// <summary>
    /// These fall back to false, Stereo and the default status when there is no product or no
    /// reading yet.
    /// </summary>
    public bool IsPaired => PortableProduct?.WirelessRead?.IsTwsPaired ?? false;
    public ChannelSettings ChannelSettingsOnDevice => PortableProduct?.WirelessRead?.ChannelSettings ?? ChannelSettings.Stereo;
    public TWSStatus TwsStatus => PortableProduct?.WirelessRead?.TwsStatus ?? default;
    IBlePortableAudioProduct IPortableStereoPairingManager.PortableProduct => PortableProduct;

    public bool IsSupported => _productType.Capabilities.PortableAudioCapabilities.SupportsStereoPairingAkaTrueWireless;

    /// <summary>
    /// The SetToPair write goes to this manager's PortableProduct; leaderProduct is only connected.
    /// The result is true only when both writes succeeded and the leader is connected at the end.
    /// Example: both writes succeed but the leader is not connected after the final wait, so false
    /// is returned and FailedStatus is published.
    /// </summary>
    public async Task<bool> PairToAsync(IPortableProduct leaderProduct, IPortableProduct slaveProduct, ChannelSettings channelSettings)
    {
        var didPairCallsSucceed = false;
        var channelBody = new TWSChannelSwitchCmdBody(channelSettings);

        // The result of this first connect is not checked; the pairing attempt continues either
        // way.
        await EnsureProductIsConnectedAsync(leaderProduct);

        if (await TryWriteToProductAsync(PortableProduct, TWSWriteCommand.SetToPair, channelBody))
        {
            // The slave write is only tried once the pair write succeeded and the follower is
            // connected; otherwise didPairCallsSucceed stays false.
            if (await EnsureProductIsConnectedAsync(slaveProduct))
            {
                var portableProduct = slaveProduct.StereoPairing.PortableProduct;

                didPairCallsSucceed = await TryWriteToProductAsync(portableProduct, TWSWriteCommand.SetToSlave, channelBody);
            }
        }

        // The leader's connection is ensured again after the follower was handled, and its state
        // is part of the result.
        var leaderEnsureProductIsConnectedAsync = await EnsureProductIsConnectedAsync(leaderProduct);
        var didFullyPair = didPairCallsSucceed && leaderEnsureProductIsConnectedAsync;

        var stereoPairingResult = didFullyPair ? StereoPairingAnalyticsMessage.DidPairedStatus : StereoPairingAnalyticsMessage.FailedStatus;

        // Analytics are sent only for Syrotec products.
        if (PortableProduct is SyrotecPortableAudioProduct)
        {
            _tinyMessengerHub.Publish(new StereoPairingAnalyticsMessage(PortableProduct?.BaldwinProductType.ToString() ?? "portable audio null", stereoPairingResult));
        }

        return didFullyPair;
    }

    public async Task<bool> UnpairAsync()
    {
        // Unpair carries no channel body.
        return await TryWriteToProductAsync(PortableProduct, TWSWriteCommand.Unpair);
    }

    public async Task<bool> ChangeChannelAsync(ChannelSettings channelSetting)
    {
        var channelBody = new TWSChannelSwitchCmdBody(channelSetting);
        return await TryWriteToProductAsync(PortableProduct, TWSWriteCommand.ChangeChannel, channelBody);
    }

    /// <summary>
    /// Connects only when not already connected, waiting up to 25 seconds; the result is the
    /// connection state read after the wait, not a value returned by Connect.
    /// </summary>
    public async Task<bool> EnsureProductIsConnectedAsync(IPortableProduct product)
    {
        if (!product.ConnectionManager.IsConnected)
        {
            await product.ConnectionManager.Connect()
                    .WaitWithTimeoutAsync(x => x, PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);
        }

        return product.ConnectionManager.IsConnected;
    }

    protected override void OnLoad()
    {
        if (PortableProduct is not null)
        {
            PortableProduct.TrueWirelessChanged += OnTrueWirelessChanged;
        }
    }

    protected override void CleanUp()
    {
        if (PortableProduct is not null)
        {
            PortableProduct.TrueWirelessChanged -= OnTrueWirelessChanged;
        }
    }

    protected override async Task InitAsync()
    {
        if (IsSupported && PortableProduct is SyrotecPortableAudioProduct audioProduct)
        {
            // Awaits the product's lazily loaded reading and feeds it through the change handler
            // so subscribers get a starting value.
            TrueWirelessRead data = (await audioProduct.TrueWirelessRead.ValueTask).Value;
            OnTrueWirelessChanged(this, data);
        }
    }

    private void OnTrueWirelessChanged(object sender, TrueWirelessRead data)
    {
        // Re-raised with this manager as sender.
        TrueWirelessChanged?.Invoke(this, data);
    }

    /// <summary>
    /// True once the write completes without throwing; false when the product is null or the write
    /// throws, which is logged with the command name.
    /// </summary>
    private async Task<bool> TryWriteToProductAsync(IBlePortableAudioProduct product, TWSWriteCommand writeCommand, TWSChannelSwitchCmdBody body = null)
    {
        var didCallSuccesfully = false;
        try
        {
            if (product is not null)
            {
                var trueWirelessWrite = new TrueWirelessWrite(writeCommand, body);
                await product.WriteTrueWirelessStatusAsync(trueWirelessWrite);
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
