using System.Net;
using System.Net.Http;
using OneApp.Cloud;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Notification;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Statemachines;
using OneApp.Utilities.Statemachines.Network;
using OneApp.Utilities.Threading;

namespace OneApp.Application.Services;

/// <summary>
/// Represents a service for managing network connectivity.
/// </summary>
public class NetworkService : INetworkService
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(NetworkService));

    private readonly Lazy<INetworkPlatformAdapter> _platformAdapter;
    private readonly Lazy<ICloudConfiguration> _configuration;
    private readonly Lazy<INotificationManager> _notificationManager;
    private readonly Lazy<ITinyMessengerHub> _tinyMessengerHub;
    private readonly Lazy<IProductManager> _productManager;

    private readonly StateMachineWithTimeout<NetworkState, NetworkTrigger> _stateMachine = StateMachineFactory.CreateNetworkServiceStateMachine();

    private const int TimeOut = 1000;
    private readonly System.Threading.Lock _timerLock = new();
    private Timer? _timer;

    /// <summary>
    /// Initializes a new instance of the NetworkService
    /// </summary>
    /// <param name="platformAdapter"></param>
    /// <param name="configuration"></param>
    /// <param name="notificationManager"></param>
    /// <param name="tinyMessengerHub"></param>
    /// <param name="productManager"></param>
    public NetworkService(
        Lazy<INetworkPlatformAdapter> platformAdapter,
        Lazy<ICloudConfiguration> configuration,
        Lazy<INotificationManager> notificationManager,
        Lazy<ITinyMessengerHub> tinyMessengerHub,
        Lazy<IProductManager> productManager)
    {
        _platformAdapter = platformAdapter;
        _configuration = configuration;
        _notificationManager = notificationManager;
        _tinyMessengerHub = tinyMessengerHub;
        _productManager = productManager;
        // Seeded from the adapter so OnWifi has a value before the first connectivity check.
        // OnCellular starts true and IsCloudAvailable starts true until a check says otherwise.
        OnWifi = NetworkPlatformAdapter.IsOnWifi;

        //set up a callback for state changes
        _stateMachine.OnStateStable += OnStateStableChanged;
        // The handler is never detached, so the adapter keeps this service alive for as long as
        // the adapter itself lives.
        NetworkPlatformAdapter.ConnectivityChanged += OnPlatformConnectivityChanged;
    }

    /// <summary>
    /// Gets whether the network is available
    /// </summary>
    public bool IsNetworkAvailable { get => NetworkPlatformAdapter.IsConnected; }

    /// <summary>
    /// Gets wheter the internet is available
    /// </summary>
    public bool IsCloudAvailable { get; private set; } = true;

    /// <summary>
    /// Gets wheter the network is connected on wifi
    /// </summary>
    public bool OnWifi { get; private set; }

    /// <summary>
    /// get if we we're on cellular connection
    /// </summary>
    public bool OnCellular { get; private set; } = true;

    /// <summary>
    /// Gets the current state of the network
    /// </summary>
    public NetworkState State => _stateMachine.State;

    /// <summary>
    /// Gets whther the state machine is stable.
    /// </summary>
    public bool IsStateStable => _stateMachine.StableState;

    /// <summary>
    /// Network State changed event
    /// </summary>
    public event EventHandler? NetworkStateChanged;

    /// <summary>
    /// Gets whether the network is offline.
    /// </summary>
    /// <value><c>true</c> if is offline; otherwise, <c>false</c>.</value>
    public bool IsOffline => State == NetworkState.Offline;

    /// <summary>
    /// Provides details about the current network connection, including the connected Wi-Fi SSID (name) if available.
    /// </summary>
    public WifiNetworkInfo? NetworkInfo => NetworkPlatformAdapter.NetworkInfo;

    /// <summary>
    /// Dependencies are resolved on first use rather than in the constructor.
    /// </summary>
    private INetworkPlatformAdapter NetworkPlatformAdapter => _platformAdapter.Value;
    private ICloudConfiguration CloudConfiguration => _configuration.Value;
    private INotificationManager NotificationManager => _notificationManager.Value;
    private ITinyMessengerHub TinyMessengerHub => _tinyMessengerHub.Value;
    private IProductManager ProductManager => _productManager.Value;

    /// <summary>
    /// Refreshes connectivity
    /// </summary>
    /// <returns></returns>
    public Task RefreshConnectivityAsync() => OnConnectivityChangedAsync();

    /// <summary>
    /// Finds and connects to a WiFi network with the specified SSID and password.
    /// </summary>
    /// <param name="ssid">The SSID (name) of the WiFi network to connect to.</param>
    /// <param name="password">The password of the WiFi network.</param>
    /// <param name="maxRetries">The maximum number of connection attempts.</param>
    /// <returns>A boolean indicating whether the connection was successful.</returns>
    public async Task<bool> FindAndConnectToWifiAsync(string ssid, string password, int maxRetries = 3) =>
        await NetworkPlatformAdapter.FindAndConnectToWifiAsync(ssid, password, maxRetries);

    private void StartTimer()
    {
        using (_timerLock.EnterScope())
        {
            // Already polling; a second Offline transition must not create another timer.
            if (_timer is not null)
            {
                return;
            }

            // Polls every TimeOut milliseconds, first after one second. The callback does not wait
            // for the check to finish, so checks may overlap if one takes longer than the period.
            _timer = new Timer((state) =>
            {
                BackgroundTask.RunNonBlocking(
                    OnConnectivityChangedAsync(),
                    ex => _logger.Error(ex, "Error checking connectivity"));
            }, null, TimeOut, TimeOut);
        }
    }

    /// <summary>
    /// Safe to call when no timer exists; the lock keeps a concurrent StartTimer from seeing a
    /// disposed timer.
    /// </summary>
    private void StopTimer()
    {
        using (_timerLock.EnterScope())
        {
            if (_timer is not null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }
    }

    /// <summary>
    /// Called only once the state machine reports a stable state. Polling runs only while Offline;
    /// every other state stops it.
    /// </summary>
    private void OnStateStableChanged(object? sender, StateChangedEventArgs<NetworkState> args)
    {
        //manage timer
        switch (args.To)
        {
            case NetworkState.Offline:
                StartTimer();
                ShowNotificationIfCurrentProductIsNotOTG(new NotificationMessage(
                    FeatureResources.NotificationNetworkServiceNoNetwork,
                    NotificationType.Error));
                break;
            case NetworkState.ConnectedNoInet:
                StopTimer();
                ShowNotificationIfCurrentProductIsNotOTG(new NotificationMessage(
                    FeatureResources.NotificationNetworkServiceNoInternet,
                    NotificationType.Error));
                break;
            case NetworkState.ConnectedWithInet:
                StopTimer();
                ShowNotificationIfCurrentProductIsNotOTG(new NotificationMessage(
                    FeatureResources.NotificationNetworkServiceNoWifi,
                    NotificationType.Error));
                break;
            default:
                StopTimer();
                break;
        }

        // Stable callbacks may repeat the same state; subscribers hear only real changes, though
        // timer and notification handling above run every time.
        if (args.From != args.To)
        {
            NetworkStateChanged?.Invoke(this, EventArgs.Empty);
        }

        //tell everyone we have internet, so they can update their stuff
        if (args.From == NetworkState.ConnectedNoInet && args.To == NetworkState.ConnectedToCloudRemote || args.From == NetworkState.Offline && args.To == NetworkState.ConnectedWithInet)
        {
            TinyMessengerHub.Publish(new InternetReestablishedMessage());
        }
    }

    /// <summary>
    /// Runs both from the platform connectivity event and from the offline retry timer, so calls
    /// can overlap; each call re-reads the adapter and fires triggers through the guarded state
    /// machine rather than setting State directly.
    /// </summary>
    private async Task OnConnectivityChangedAsync()
    {
        // When the platform cannot evaluate connectivity, the previous OnWifi and OnCellular
        // values are kept, and the trigger choice below still uses them.
        if (NetworkPlatformAdapter.CanEvaluateConnectivity)
        {
            OnWifi = NetworkPlatformAdapter.IsOnWifi;
            OnCellular = NetworkPlatformAdapter.IsOnCelluar;
        }

        #region determine actual state

        // No physical link means there is no point in pinging the backend; go straight to the lost
        // trigger and report the cloud as unavailable.
        if (!NetworkPlatformAdapter.IsConnected)
        {
            //offline, as there is no connectivity whatsoever
            await _stateMachine.GuardedFireAsync(NetworkTrigger.PhysicalConnectivityLost);
            IsCloudAvailable = false;
            return;
        }

        //validated ping to backend of OneApp
        string remoteUrl = CloudConfiguration.BaseUrl + "/api/v1/mobileapp/ping";

        // Any failure here, including the five second timeout, DNS errors or a malformed base URL,
        // is logged and leaves IsCloudAvailable false instead of propagating, so the Wi-Fi or
        // cellular trigger below still fires.
        try
        {
            using (var client = new HttpClient())
            {
                // Bounded at five seconds so a hanging backend cannot stall a connectivity check
                // for the default HttpClient timeout.
                client.Timeout = TimeSpan.FromSeconds(5);
                var response = await client.GetAsync(remoteUrl);
                //we actually don't care about the content - and 401 should also be considered an "ok" response
                IsCloudAvailable = response.IsSuccessStatusCode || response.StatusCode == HttpStatusCode.Unauthorized;
            }

            if (IsCloudAvailable)
            {
                await _stateMachine.GuardedFireAsync(NetworkTrigger.CloudConfirmed);
            }
        }
        catch (Exception ex)
        {
            //NOTE: we most likely failed to reach CLOUD: either the WAN is broken or eg. Portal is actually down for maintenance
            //Portal may also be failing for us due to other reasons, so validate WAN to be safe
            _logger.Error($"CLOUD url ({remoteUrl}) could not be resolved: " + ex.Message);
            IsCloudAvailable = false;
        }

        // Cellular without Wi-Fi is reported as WanConnectivityLost; only a Wi-Fi connection
        // yields DeviceConnectedToWifi.
        if (OnCellular && !OnWifi)
        {
            await _stateMachine.GuardedFireAsync(NetworkTrigger.WanConnectivityLost);
        }
        else
        {
            await _stateMachine.GuardedFireAsync(OnWifi ? NetworkTrigger.DeviceConnectedToWifi : NetworkTrigger.WanConnectivityLost);
        }

        #endregion determine actual state
    }

    /// <summary>
    /// async void because it is an event handler; an exception thrown here cannot be observed by
    /// the caller.
    /// </summary>
    private async void OnPlatformConnectivityChanged(object? sender, EventArgs e) => await OnConnectivityChangedAsync();

    /// <summary>
    /// No notification is shown when no product is selected or the selected product is portable.
    /// </summary>
    private void ShowNotificationIfCurrentProductIsNotOTG(NotificationMessage message)
    {
        var product = ProductManager?.SelectedProduct;
        if (product is not null && !product.IsPortableProduct)
        {
            NotificationManager.ShowNotification(message);
        }
    }
}
