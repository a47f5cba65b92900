/*
 * Manages one stereo pair of portable products at a time: it pairs a leader with a slave, confirms
 * the pairing, changes the pair's channel and unpairs. Pairing first unpairs any existing pair and
 * starts pairing through the leader's StereoPairing. It then awaits a completion source that
 * either the leader's TrueWirelessChanged handler or a 30-second timer resolves. The current pair
 * is held in _stereoPair, which pairing, unpairing, session lookup and the product-list handler
 * all read or replace. A pairing attempt reports pairing through OnPairingStateChanged, then
 * paired or notpaired.
 */
using OneApp.Syrotec;
using OneApp.Core.Enums.ProductControl;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.StereoPair;
using OneApp.Core.Models.TrueWireless;
using OneApp.Logging;
using OneApp.Play;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Models;
using OneApp.Utilities.Threading;
using static OneApp.Core.Models.Messaging.Analytics.StereoPairingAnalyticsMessageBase;

namespace OneApp.Managers.Product.ProductControl;

public class StereoPairingManager : IStereoPairingManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(StereoPairingManager));

    /// <summary>
    /// Upper bound in seconds that WaitForPairingAsync waits before resolving the pairing as
    /// failed.
    /// </summary>
    private const int MaxWaitForPairingInSec = 30;

    private readonly IProductList _productList;

    private readonly ITinyMessengerHub _messengerHub;

    /// <summary>
    /// The one pair this manager tracks, or null; while set, its leader's TrueWirelessChanged is
    /// subscribed to OnLeaderProductTWChanged.
    /// </summary>
    private StereoPair _stereoPair;

    /// <summary>
    /// Replaced for each pairing attempt and not cleared afterwards, so a late TrueWireless report
    /// hits an already finished source and is ignored.
    /// </summary>
    private TaskCompletionSource<bool> _waitingForPairingCompletionSource;

    public StereoPairingManager(IProductList productList, ITinyMessengerHub messengerHub)
    {
        _productList = productList;
        _messengerHub = messengerHub;
        _productList.OnAllProductsChanged += OnAllProductsChanged;
    }

    public event EventHandler<StereoPairingStateEnum> OnPairingStateChanged;

    public async Task<bool> EnsureProductIsConnectedAsync(IPortableProduct product)
    {
        if (product != null)
        {
            await product.StereoPairing.EnsureProductIsConnectedAsync(product);
            _logger.Info($"Product {product.FriendlyName} connected: {product.IsConnected}");
            // The result is the connection state read after the product's own connect call
            // returns; a null product gives false.
            return product.IsConnected;
        }
        return false;
    }

    public async Task<StereoPair> PairDeluxeProductsAsync(IPortableProduct leaderProduct, IPortableProduct slaveProduct, ChannelSettings channelSetting)
    {
        // Clearing any previous pair first also unsubscribes its leader, so the old leader no
        // longer calls OnLeaderProductTWChanged.
        await UnpairProductsAsync();

        _stereoPair = new StereoPair(leaderProduct, slaveProduct, channelSetting);
        _stereoPair.LeaderProduct.StereoPairing.TrueWirelessChanged += OnLeaderProductTWChanged;

        if (_stereoPair != null)
        {
            OnPairingStateChanged?.Invoke(this, StereoPairingStateEnum.pairing);
            _logger.Info($"Starting pairing {_stereoPair.LeaderProduct.FriendlyName} and {_stereoPair.SlaveProduct.FriendlyName}");
            // PairToAsync only starts pairing. Completion is confirmed separately by
            // WaitForPairingAsync. The wait's source is made first, so a report that arrives while
            // PairToAsync runs completes this pairing's wait.
            _waitingForPairingCompletionSource = new TaskCompletionSource<bool>();
            bool didPair = await _stereoPair.LeaderProduct.StereoPairing.PairToAsync(leaderProduct, slaveProduct, channelSetting);
            // Analytics reflects only the PairToAsync result and is sent before the completion
            // wait; leaders of other types publish nothing.
            string status = didPair ? StereoPairingAnalyticsMessage.DidPairedStatus : StereoPairingAnalyticsMessage.FailedStatus;

            if (_stereoPair.LeaderProduct is SyrotecPortableAudioProduct syrotecProduct)
            {
                _messengerHub.Publish(new StereoPairingAnalyticsMessage($"{syrotecProduct?.BaldwinProductType}", status));
            }
            else if (_stereoPair.LeaderProduct is PlayPortableAudioProduct playProduct)
            {
                _messengerHub.Publish(new StereoPairingAnalyticsMessage($"{playProduct?.PlayProductType}", status));
            }

            if (didPair)
            {
                _logger.Info("Waiting for products to complete pairing");
                bool completedPairing = await WaitForPairingAsync();
                // Success needs all three: the wait resolved true, the leader is still connected,
                // and leaderProduct reports IsPaired. A timeout or any false check falls through
                // to the failure path.
                if (completedPairing && _stereoPair.LeaderProduct.IsConnected)
                {
                    if (leaderProduct.StereoPairing.IsPaired)
                    {
                        _logger.Info("Products did pair");
                        OnPairingStateChanged?.Invoke(this, StereoPairingStateEnum.paired);
                        return _stereoPair;
                    }
                }
            }

            _logger.Info("Failed pairing - tries to unpair/stop any ongoing pairing");
            // UnpairProductsAsync clears _stereoPair, so the return below yields null on failure.
            await UnpairProductsAsync();
            OnPairingStateChanged?.Invoke(this, StereoPairingStateEnum.notpaired);
            return _stereoPair;
        }
        return null;
    }

    public async Task<bool> PairProductsAsync(IPortableProduct leaderProduct, IPortableProduct slaveProduct, ChannelSettings channelSettings)
        => await PairDeluxeProductsAsync(leaderProduct, slaveProduct, channelSettings) != null;

    public async Task UnpairProductsAsync()
    {
        if (_stereoPair != null)
        {
            // Unpairing is raised only when a pair exists, but notpaired is raised on every call.
            // The leader is unpaired before the slave; failures are logged, not thrown.
            OnPairingStateChanged?.Invoke(this, StereoPairingStateEnum.unpairing);

            await UnpairProductAsync(_stereoPair.LeaderProduct, "Leader");
            await UnpairProductAsync(_stereoPair.SlaveProduct, "Slave");
        }

        CleanUpStereoPair();

        OnPairingStateChanged?.Invoke(this, StereoPairingStateEnum.notpaired);
    }

    public async Task<bool> ChangeChannelSettingsAsync(IPortableProduct leaderProduct, ChannelSettings channelSetting)
    {
        var didChange = await leaderProduct.StereoPairing.ChangeChannelAsync(channelSetting);
        string message = $"Changing channel to {channelSetting}, didChange = {didChange}";
        _logger.Info(message);
        return didChange;
    }

    public async Task<bool> ChangeStereoModeAsync(IPortableProduct leaderProduct, StereoMode stereoMode, bool isStereoLeft)
    {
        // Example: stereo with isStereoLeft false gives Right; any mode other than stereo gives
        // Shared regardless of isStereoLeft.
        ChannelSettings channelSetting = ChannelSettings.Unknow;
        if (stereoMode == StereoMode.stereo)
        {
            channelSetting = isStereoLeft ? ChannelSettings.Left : ChannelSettings.Right;
        }
        else
        {
            channelSetting = ChannelSettings.Shared;
        }

        var didChange = await leaderProduct.StereoPairing.ChangeChannelAsync(channelSetting);
        string message = $"StereoMode to {channelSetting} changed? {didChange}";
        if (didChange)
        {
            _logger.Info(message);
        }
        else
        {
            _logger.Warn(message);
        }
        return didChange;
    }

    public async Task<bool> ChangeStereoSideAsync(IPortableProduct leaderProduct, bool shouldChangeToLeft)
    {
        var channelToChangeTo = shouldChangeToLeft ? ChannelSettings.Left : ChannelSettings.Right;
        var didChange = await leaderProduct.StereoPairing.ChangeChannelAsync(channelToChangeTo);
        string message = $"StereoSide to {channelToChangeTo} changed? {didChange}";
        if (didChange)
        {
            _logger.Info(message);
        }
        else
        {
            _logger.Warn(message);
        }
        return didChange;
    }

    public StereoPair GetStoredSessionPair(string jabberId)
    {
        // With no tracked pair, one is rebuilt from the product whose JabberId matches, with a
        // ShadowStereoPairedProduct built from that leader as slave.
        if (_stereoPair == null)
        {
            IPortableProduct leader = (IPortableProduct)_productList.Products.FirstOrDefault(x => x.ProductInfo.JabberId == jabberId);
            if (leader == null)
            {
                return null;
            }
            ShadowStereoPairedProduct slaveProduct = new ShadowStereoPairedProduct(leader);
            // The rebuilt pair is cached only when the leader is both paired and reports
            // TWS_PAIRED; otherwise null is returned and nothing is stored.
            if (leader.StereoPairing.IsPaired && leader.StereoPairing.TwsStatus == TWSStatus.TWS_PAIRED)
            {
                _stereoPair = new StereoPair(leader, slaveProduct, leader.StereoPairing.ChannelSettingsOnDevice);
                return _stereoPair;
            }
            return null;
        }

        // A tracked pair is returned whatever jabberId was passed.
        return _stereoPair;
    }

    private Task<bool> WaitForPairingAsync()
    {
        _logger.Info("Started to wait for pairing");

        // Each pairing gets a fresh source before PairToAsync. Both the timer and the TrueWireless
        // handler use TrySetResult, so whichever fires first decides the result and the other call
        // is ignored.

        // The timer runs without being awaited. Its failures are only logged. It is given this
        // pairing's source, so it never ends a later pairing's wait.
        BackgroundTask.RunNonBlocking(InitiatePairingTimerAsync(_waitingForPairingCompletionSource), exception =>
        {
            _logger.Warn(exception, "Pairing timer failed");
        });


        // Returns the source created in PairDeluxeProductsAsync, so this must run after that
        // source is set.
        return _waitingForPairingCompletionSource.Task;
    }

    private async Task InitiatePairingTimerAsync(TaskCompletionSource<bool> completionSource)
    {
        await Task.Delay(TimeSpan.FromSeconds(MaxWaitForPairingInSec));
        _logger.Warn("Waiting for pairing timed out");
        completionSource.TrySetResult(false);
    }

    private async Task UnpairProductAsync(IPortableProduct portableProduct, string productRole)
    {
        // A missing product or StereoPairing is logged rather than thrown, so UnpairProductsAsync
        // continues with the other product.
        if (portableProduct?.StereoPairing != null)
        {
            if (!await portableProduct.StereoPairing.UnpairAsync())
            {
                _logger.Info("Failed to call unpair for " + productRole);
            }
        }
        else
        {
            _logger.Info("Failed to unpair - No PortableStereoPairingManager existes for " + productRole);
        }
    }

    private void CleanUpStereoPair()
    {
        if (_stereoPair != null)
        {
            // Unsubscribing stops the old leader's reports from reaching later waits.
            _stereoPair.LeaderProduct.StereoPairing.TrueWirelessChanged -= OnLeaderProductTWChanged;
        }
        _stereoPair = null;
    }

    private void OnLeaderProductTWChanged(object? sender, TrueWirelessRead e)
    {
        _logger.Info($"TrueWireless changed; isPaired={e.IsTwsPaired}, isConnected={e.IsConnected}");
        // The decision reads the leader's current connected and paired state; the event's own
        // flags are only logged.
        if (_stereoPair != null && e != null && _stereoPair.LeaderProduct.IsConnected && _stereoPair.LeaderProduct.StereoPairing.IsPaired)
        {
            if (_waitingForPairingCompletionSource != null)
            {
                _logger.Info("Did pair succeesfully");
                _waitingForPairingCompletionSource.TrySetResult(true);
            }
        }
    }

    private void OnAllProductsChanged(object sender, ReadOnlyCollectionChangedEventArgs<IProduct> e)
    {
        if (_stereoPair != null)
        {
            // Only the tracked leader's Id is checked; if it is absent from the current list the
            // pair is dropped without calling unpair or raising a state event.
            if (!e.Current.ToList().Exists(x => x.ProductInfo.Id == _stereoPair.LeaderProduct.ProductInfo.Id && x.ProductInfo.Id == _stereoPair.LeaderProduct.ProductInfo.Id))
            {
                CleanUpStereoPair();
            }
        }
    }
}
