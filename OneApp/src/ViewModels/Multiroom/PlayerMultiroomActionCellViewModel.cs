/*
 * Keeps a multiroom list cell for one speaker in step with whether that speaker is grouped under a
 * master product, and maps between the speaker's volume and the cell's percentage slider. Taps
 * start a join or expand toward the master, or a leave or unexpand from it. Product events, a five
 * second cancellable delay and a thirty second timer then settle the cell on Connected or
 * Disconnected. Slider moves go out through a throttler with the Mozart origin. Volume events from
 * other origins come back in through SetVolume, which caches the last product volume so repeated
 * values do not move the slider. UnloadCell must run to detach the handlers and the volume
 * subscription added in the constructor.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Services;
using OneApp.Dratedex.Models;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Analytics;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Multiroom;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Multiroom;
using OneApp.Core.Models.Product.Sound;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Mozart.Models;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;
using System.Timers;

namespace OneApp.ViewModels.Multiroom
{
    public class PlayerMultiroomActionCellViewModel : MultiroomActionCellViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PlayerMultiroomActionCellViewModel));

        private readonly INotificationManager _notificationManager;
        private readonly ITinyMessengerHub _messenger;

        /// <summary>
        /// Milliseconds that SetTimeout waits before settling a tap that is still Connecting.
        /// </summary>
        private const int ConnectTimeout = 5000;
        /// <summary>
        /// Milliseconds for _timeoutTimer, the backstop for the non-Dratedex expand path.
        /// </summary>
        private const int ExpandTimeout = 30000;

        private IProduct _product;
        private IProduct _masterProduct;
        /// <summary>
        /// Last product volume pushed to or read from the slider. SetVolume compares against it to
        /// skip unchanged values.
        /// </summary>
        private int _productVolume;
        /// <summary>
        /// Id of the pending Dratedex join. OnJoinResult only acts on results carrying this id.
        /// </summary>
        private Guid? _requestId;
        private ThrottlingExecutor<double> _volumeThrottler;
        private CancellationTokenSource _connectTokenSource;
        /// <summary>
        /// Follower count of the master before an expand started, or -1 when none has started. The
        /// analytics message needs a recorded value.
        /// </summary>
        private int _followersBeforeStartExpand = -1;
        private int _followersBeforeRemove = -1;
        private System.Timers.Timer _timeoutTimer = new System.Timers.Timer(ExpandTimeout);
        private IDisposable _volumeSubscription;

        public PlayerMultiroomActionCellViewModel(IProduct product, IProduct masterProduct, MultiroomState intialState)
            : base(product.ProductInfo, intialState)
        {
            _notificationManager = ServiceHelper.GetService<INotificationManager>();
            _messenger = ServiceHelper.GetService<ITinyMessengerHub>();

            // Slider changes are handed to the throttler, which calls UpdateVolumeOnProduct rather
            // than the slider writing to the product on every move.
            _volumeThrottler = new ThrottlingExecutor<double>(UpdateVolumeOnProduct, 250, false, false);

            TapCommand = new RelayCommand(OnTapped);

            _product = product;
            _masterProduct = masterProduct;

            // A Hidden cell attaches no product or master event handlers, and UnloadCell skips
            // detaching them under the same check.
            if (intialState == MultiroomState.Hidden)
            {
                State = MultiroomState.Hidden;
            }
            else
            {
                // Assigning State to itself routes the value the base constructor set through the
                // overriding setter, so a starting Disconnected state also zeroes the slider.
                State = State;
                if (State == MultiroomState.Connected)
                {
                    BackgroundTask.RunNonBlocking(UpdateVolumeFromProductAsync(), true);
                }

                _product.Multiroom.IsExpandPendingChanged += OnIsExpandPendingChanged;
                _product.Multiroom.ExpandOperationTimedOut += OnExpandOperationTimedOut;
                _product.Multiroom.OnJoinResult += OnJoinResult;
                _product.Multiroom.LeaderChanged += OnLeaderChanged;
                _masterProduct.Multiroom.FollowersChanged += OnFollowersChanged;
                _product.IsReachableChanged += OnReachableChanged;
            }

            _timeoutTimer.Elapsed += OnConnectTimeoutElapsed;

            // Volume changes sent by UpdateVolumeOnProduct carry the Mozart origin and are ignored
            // here. Echoes of the cell's own writes therefore do not pull the slider back, while
            // changes made elsewhere refresh it.
            _volumeSubscription = _product.Volume.VolumeObservable.Subscribe(volumeEventArgs =>
            {
                if (volumeEventArgs is null || volumeEventArgs.Origin == VolumeAdjustmentOrigin.Mozart)
                {
                    return;
                }

                SetVolume();
            });
        }

        public override MultiroomState State
        {
            get => base.State;
            set
            {
                base.State = value;

                // Dropping out of the group shows zero. SetVolume(0) only moves the slider when
                // the cached volume was non-zero, and the cache is then forced to 0.
                if (value == MultiroomState.Disconnected)
                {
                    SetVolume(0);
                    _productVolume = 0;
                }
            }
        }

        public IProduct Product { get => _product; }

        public override void OnVolumePercentageChanged()
        {
            // Slider moves are forwarded only while grouped or Hidden. In other states the slider
            // value is not sent to the product.
            if (State == MultiroomState.Connected || State == MultiroomState.Hidden)
            {
                _volumeThrottler.ChangeValue(VolumePercentage);
            }
        }

        /// <summary>
        /// Must be called before the cell is discarded, since the product and master keep
        /// references to these handlers.
        /// </summary>
        public void UnloadCell()
        {
            if (State != MultiroomState.Hidden)
            {
                _product.Multiroom.IsExpandPendingChanged -= OnIsExpandPendingChanged;
                _product.Multiroom.ExpandOperationTimedOut -= OnExpandOperationTimedOut;
                _product.Multiroom.OnJoinResult -= OnJoinResult;
                _product.Multiroom.LeaderChanged -= OnLeaderChanged;
                _product.IsReachableChanged -= OnReachableChanged;
                _masterProduct.Multiroom.FollowersChanged -= OnFollowersChanged;
            }

            _timeoutTimer.Elapsed -= OnConnectTimeoutElapsed;
            _volumeSubscription?.Dispose();
            _volumeSubscription = null;
        }

        private void OnReachableChanged(object sender, ProductEventArgs e)
        {
            // The only way out of Unavailable is through this handler: once the product reports a
            // connection, master membership decides between Connected and Disconnected.
            if (State == MultiroomState.Unavailable && e.Product.IsConnected)
            {
                State = IsFollower() ? MultiroomState.Connected : MultiroomState.Disconnected;
            }
        }

        public bool IsFollower()
        {
            // Membership is matched by JabberId. A null master or follower list yields false.
            return _masterProduct?.Multiroom.Followers?.Any(f => f.ProductInfo.JabberId == _product.ProductInfo.JabberId) == true;
        }

        private void OnLeaderChanged(object sender, EventArgs e)
        {
            // Both checks read the same snapshot, so at most one of them changes State in a single
            // call.
            bool isFollowerOrLeader = Product.Multiroom.IsFollower || Product.Multiroom.IsLeader;

            if (State == MultiroomState.Connected && !isFollowerOrLeader)
            {
                _logger.Debug(() => $"Set {_product?.FriendlyName} to disconnected from {nameof(OnLeaderChanged)}");
                State = MultiroomState.Disconnected;
            }

            if (State == MultiroomState.Disconnected && isFollowerOrLeader)
            {
                State = MultiroomState.Connected;
            }
        }

        private void OnJoinResult(object sender, MultiroomJoinResult e)
        {
            // Results for other join requests are ignored, including late ones from an earlier
            // tap.
            if (_requestId != e.RequestId)
            {
                return;
            }

            if (e.Error.HasValue)
            {
                _logger.Warn($"Error for joined result for {Product?.FriendlyName} is {e.Error}");
            }

            switch (e.Status)
            {
                case MultiroomJoinStatus.Success:
                    _logger.Debug(() => $"{_product?.FriendlyName} joined into multiroom");
                    // Cancelling the token ends SetTimeout's delay early. The resulting
                    // cancellation exception is swallowed there, so the five second fallback does
                    // not run.
                    _connectTokenSource?.Cancel();
                    BackgroundTask.RunNonBlocking(UpdateVolumeFromProductAsync(), true);
                    State = MultiroomState.Connected;
                    break;

                case MultiroomJoinStatus.Fail:
                    State = MultiroomState.Disconnected;
                    _logger.Warn($"Set {_product?.FriendlyName} to disconnected from {nameof(OnJoinResult)}");
                    break;

                default:
                    // Statuses other than Success and Fail leave _requestId set, so the later
                    // final result for the same request still matches.
                    return;
            }

            _requestId = null;
        }

        private void OnFollowersChanged(object sender, EventArgs e)
        {
            // Membership here is matched by serial number, while IsFollower matches by JabberId.
            bool isProductExpanded = _masterProduct.Multiroom.Followers.FirstOrDefault(x => x.ProductInfo.Serial == _product.ProductInfo.Serial) != null;

            if (State == MultiroomState.Connected && !isProductExpanded)
            {
                State = MultiroomState.Disconnected;
            }
            else if (State == MultiroomState.Disconnected && isProductExpanded)
            {
                // A product that appears in the follower list is only promoted to Connected when
                // the master reports BNR support.
                if (_masterProduct?.ProductType?.Capabilities.BnrCapabilities.SupportsBnr == true)
                {
                    State = MultiroomState.Connected;
                    BackgroundTask.RunNonBlocking(UpdateVolumeFromProductAsync(), true);
                }
            }
        }

        /// <summary>
        /// async void because it is bound to a RelayCommand. Connecting, Handling and Hidden taps
        /// fall through and do nothing.
        /// </summary>
        private async void OnTapped()
        {
            switch (State)
            {
                case MultiroomState.Unavailable:
                    var service = ServiceHelper.GetService<ISheetManager>();
                    await service.DisplayBasicSelectionSheetAsync(new BasicSelectionSheetModel()
                    {
                        NegativeButtonText = FeatureResources.GeneralCancel,
                        Title = FeatureResources.GeneralProductNotAvailable.SafeFormat(ProductInfo?.FriendlyName),
                        BodyText = FeatureResources.SpeakerNotAvailableOnNetwork
                    });
                    break;
                case MultiroomState.Connected:
                    TryDisconnect();
                    break;
                case MultiroomState.Disconnected:
                    TryConnect();
                    // Not awaited. TryConnect sets Connecting before its first await, so the delay
                    // in SetTimeout runs alongside the join or expand and checks that state when
                    // it ends.
                    SetTimeout();
                    break;
            }
        }

        /// <summary>
        /// Each call replaces _connectTokenSource, so a Success result cancels only the most recent
        /// wait. For example, if after 5000 ms the cell is still Connecting and the product reports
        /// IsFollower, the cell becomes Connected and its volume is refreshed.
        /// </summary>
        private async Task SetTimeout()
        {
            try
            {
                _connectTokenSource = new CancellationTokenSource();
                await Task.Delay(ConnectTimeout, _connectTokenSource.Token);
                if (State == MultiroomState.Connecting)
                {
                    // Settles on what the product itself reports, whichever path the connect took.
                    State = _product.Multiroom.IsFollower ? MultiroomState.Connected : MultiroomState.Disconnected;

                    if (State == MultiroomState.Connected)
                    {
                        BackgroundTask.RunNonBlocking(GetVolumeFromProductAsync(), true);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private async void TryConnect()
        {
            State = MultiroomState.Connecting;
            // Dratedex speakers join the master themselves and report back through OnJoinResult.
            // Other speakers are expanded from the master side, and the result arrives through
            // OnIsExpandPendingChanged or OnExpandOperationTimedOut.
            if (Product.ProductType.ProductSoftware == ProductSoftware.Dratedex)
            {
                MultiroomJoinRequestResult result = await Product.Multiroom.JoinSpecificProductAsync(_masterProduct.ProductInfo.JabberId);
                // A successful request only records the id. State stays Connecting until
                // OnJoinResult or SetTimeout resolves it.
                if (result.Result == true)
                {
                    _requestId = result.RequestId;
                }
                else
                {
                    _logger.Debug(() => $"Set {_product?.FriendlyName} to disconnected from {nameof(TryConnect)}, because of error");
                    State = MultiroomState.Disconnected;
                    _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.BnrExpandFailed, NotificationType.Error));
                }
            }
            else
            {
                // For non-Dratedex speakers, the 30 s timer acts as a backstop. If the expand never
                // resolves, OnConnectTimeoutElapsed falls back to Disconnected. That handler runs
                // on a thread-pool thread.
                _timeoutTimer.Start();
                // Baseline for the ExpandDone analytics message built in
                // RegisterAnalyticsEventForExpandAsync.
                _followersBeforeStartExpand = _masterProduct.Multiroom.Followers.Count();
                // A false result means the master rejected the expand, so the backstop timer is
                // stopped and the cell reverts at once.
                if (!await _masterProduct.Multiroom.ExpandAsync(ProductInfo?.JabberId))
                {
                    _timeoutTimer.Stop();
                    _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.BnrExpandFailed, NotificationType.Error));
                    _logger.Debug(() => $"Set {_product?.FriendlyName} to disconnected from {nameof(TryConnect)}, because of error from Mozart");
                    State = MultiroomState.Disconnected;
                }
            }
        }

        private void OnConnectTimeoutElapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer repeats by default, so it is stopped on the first tick.
            _timeoutTimer.Stop();
            if (State == MultiroomState.Connecting)
            {
                _logger.Debug(() => $"Set {_product?.FriendlyName} to disconnected from {nameof(OnConnectTimeoutElapsed)}");
                State = MultiroomState.Disconnected;
            }
        }

        /// <summary>
        /// Sets Handling up front so further taps are ignored while the leave or unexpand is in
        /// flight.
        /// </summary>
        private async void TryDisconnect()
        {
            if (!_masterProduct.IsConnected)
            {
                _logger.Info($"Selected product {_masterProduct.FriendlyName} is not connected");
            }

            State = MultiroomState.Handling;

            _logger.Debug(() => $"Remove expanded product initiated for {Product?.FriendlyName}");

            // A Mozart product leaves the group itself, and the call's boolean decides the final
            // state directly.
            if (_product is MozartProduct)
            {
                if (await (_product as MozartProduct).Multiroom.LeaveJoinedMultiroomAsync())
                {
                    State = MultiroomState.Disconnected;
                    _logger.Debug(() => $"Set {_product?.FriendlyName} to disconnected from {nameof(TryDisconnect)}, because of error");
                }
                else
                {
                    State = MultiroomState.Connected;
                }
            }
            else if (_masterProduct is DratedexProduct)
            {
                _followersBeforeRemove = _masterProduct.Multiroom.Followers.Count();
                var result = await _masterProduct.Multiroom.UnexpandMultiroomAsync(_product.ProductInfo.JabberId);
                if (!result)
                {
                    _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.BnrExpandRemoveFailed, NotificationType.Error));
                }
            }
            else if (_masterProduct is MozartProduct)
            {
                await ((MozartProduct)_masterProduct).Multiroom.UnexpandMultiroomAsync(_product.ProductInfo.JabberId);
                // After a Mozart master unexpands a Dratedex speaker, the speaker's own multiroom
                // experience is also cleared.
                if (Product is DratedexProduct)
                {
                    Product.Multiroom.ClearExperience();
                }
            }
        }

        private async void OnIsExpandPendingChanged(object sender, EventArgs e)
        {
            // The end of a pending expand resolves whichever operation is in flight: a removal
            // becomes Disconnected, and a connect first loads the default volume and then becomes
            // Connected.
            if (!Product.Multiroom.IsExpandPending && State == MultiroomState.Handling)
            {
                _timeoutTimer.Stop();
                _logger.Debug(() => $"Set {_product?.FriendlyName} to disconnected from {nameof(OnIsExpandPendingChanged)}");
                State = MultiroomState.Disconnected;
            }
            else if (!Product.Multiroom.IsExpandPending && State == MultiroomState.Connecting)
            {
                _timeoutTimer.Stop();
                await UpdateVolumeFromDefaultProductAsync();
                State = MultiroomState.Connected;
            }
        }

        private void OnExpandOperationTimedOut(object sender, EventArgs e)
        {
            // Same as the pending-changed handler, except that a timed-out connect falls back to
            // Disconnected.
            if (!Product.Multiroom.IsExpandPending && State == MultiroomState.Handling)
            {
                _timeoutTimer.Stop();
                _logger.Debug(() => $"Set {_product?.FriendlyName} to disconnected from {nameof(OnExpandOperationTimedOut)}");
                State = MultiroomState.Disconnected;
            }
            else if (!Product.Multiroom.IsExpandPending && State == MultiroomState.Connecting)
            {
                _timeoutTimer.Stop();
                State = MultiroomState.Disconnected;
            }

            // Runs on every timeout event; the checks inside decide whether anything is published.
            RegisterAnalyticsEventForExpandAsync();
        }

        private void RegisterAnalyticsEventForExpandAsync()
        {
            // Publishes only when the expand has finished, the product ended up a follower and a
            // baseline count was recorded before the expand.
            if (!Product.Multiroom.IsExpandPending && Product.Multiroom.IsFollower && _followersBeforeStartExpand > -1)
            {
                // -1 when the product has no leader, which together with a count of 0 suppresses
                // the message.
                var followersAfterExpanded = Product.Multiroom.Leader?.Multiroom.Followers.Count() ?? -1;
                if (followersAfterExpanded > 0)
                {
                    _messenger.Publish(new ExpandAnalyticsMessage(AnalyticTypes.ExpandDone, Product.Sources?.ActiveSource?.SourceName, _followersBeforeStartExpand, followersAfterExpanded));
                }
            }
        }

        /// <summary>
        /// Maps a slider percentage into the product's min-to-max range. With min 10, max 90 and
        /// 50%: (80 / 100) * 50 = 40, plus 10 gives 50. The cast truncates toward zero.
        /// </summary>
        private void UpdateVolumeOnProduct(double volumePercentage)
        {
            double difference = _product.Volume.CurrentMaxVolume - _product.Volume.CurrentMinVolume;
            var volume = (int)((difference / 100) * volumePercentage) + _product.Volume.CurrentMinVolume;
            _logger.Debug(() => $"Product: {_product.FriendlyName}, Updating product with new volume: {volume}, sliderPercentageVolume: {volumePercentage}");
            // Caches the value just sent so that a later SetVolume with the same number does not
            // move the slider.
            _productVolume = volume;
            Product.Volume.SetPlayerVolume(volume, VolumeAdjustmentOrigin.Mozart);
        }

        private async Task GetVolumeFromProductAsync()
        {
            // Mozart products report their live player volume. Others are given their configured
            // default level instead.
            if (_product.IsMozartProduct())
            {
                await UpdateVolumeFromProductAsync();
            }
            else
            {
                await UpdateVolumeFromDefaultProductAsync();
            }
        }

        private async Task UpdateVolumeFromDefaultProductAsync()
        {
            if (_product?.Volume != null)
            {
                VolumeSettings volumeSettings = await Product.Volume.GetVolumeSettingsAsync();
                SetVolume(volumeSettings.DefaultLevel);
            }
        }

        private async Task UpdateVolumeFromProductAsync()
        {
            if (_product?.Volume != null)
            {
                var volume = await _product.Volume.GetPlayerVolumeAsync();
                _logger.Debug(() => $"{_product?.FriendlyName} joined into multiroom");
                SetVolume(volume);
            }
        }

        private void SetVolume(int? newProductVolume = null)
        {
            // Without an argument, the product's current volume is used.
            if (newProductVolume == null)
            {
                newProductVolume = _product.Volume.CurrentVolume;
            }

            // Unchanged volumes are skipped. For example, with min 0, max 90 and a new volume of
            // 45: 45 / 90 * 100 = 50%. The range here is max minus min, but min is not subtracted
            // from the volume, unlike in UpdateVolumeOnProduct.
            if (newProductVolume != null && _productVolume != newProductVolume)
            {
                _productVolume = (int)newProductVolume;
                int difference = _product.Volume.CurrentMaxVolume - _product.Volume.CurrentMinVolume;
                var sliderPercentageVolume = (double)newProductVolume / difference * 100;
                _logger.Debug(() => $"Product: {_product.FriendlyName}, Volume from product is: {newProductVolume}, sliderPercentageVolume: {sliderPercentageVolume}");
                base.SetVolume(sliderPercentageVolume);
            }
        }
    }
}
