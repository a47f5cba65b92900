/*
 * Shared helpers that react to a Wi-Fi status stream and turn failures into setup errors.
 * HandleWifiStatus fans one stream of (status, IP) pairs out to separate subscriptions for
 * logging, wrong password, connection errors, progress text and IP address, and returns them as
 * one disposable. The error helpers write the task's ErrorMessage and the Hotspot error state.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.ProductSetup;
using OneApp.Logging;
using OneApp.Strings;
using static OneApp.Utilities.Factories.SetupErrorMessageFactory;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Wifi;

public static class WifiStatusConversions
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("WifiStatusConversions");

    public static IDisposable HandleWifiStatus(this IObservable<(WifiConnectionStatus?, string)> wifiStatus,
        ISetupTask setupTask,
        SetupParameters parameters,
        Action<string> updateProgressFunc,
        CancellationTokenSource cancelSource,
        Action<string>? ipAddressFunc = null)
    {
        // A null stream yields an empty disposable, so callers can always dispose the result.
        if (wifiStatus == null)
        {
            return Disposable.Empty;
        }

        // Each Subscribe is a separate subscription, so a cold source such as Observable.Return
        // delivers every status to every handler.
        var statusLogging = wifiStatus.Subscribe(s => _logger.Info($"Wifi-status: {s}"));

        var wrongPassword = wifiStatus
            .Where(s => s.Item1 == WifiConnectionStatus.WrongPassword)
            .Subscribe(_ => HandleWrongPassword(setupTask, parameters, cancelSource));

        var connectionError = wifiStatus
            .Where(s => s.Item1 is WifiConnectionStatus.NetworkNotFound or WifiConnectionStatus.JsonError)
            .Subscribe(_ => HandleWifiConectionError(setupTask, parameters));

        // Only Connecting and Connected become progress text. Other statuses leave the progress
        // message unchanged.
        var progress = wifiStatus
            .Where(s => s.Item1 is WifiConnectionStatus.Connecting or WifiConnectionStatus.Connected)
            .Select(s => s.Item1?.ToLocalizedString())
            .Subscribe(updateProgressFunc);

        IDisposable ipAddressDisposable = Disposable.Empty;
        if (ipAddressFunc != null)
        {
            // Every emission's IP is forwarded, including empty ones, so the callback has to
            // ignore blanks itself.
            ipAddressDisposable = wifiStatus
                .Select(s => s.Item2)
                .Subscribe(ipAddressFunc);
        }

        return new CompositeDisposable(statusLogging, wrongPassword, connectionError, progress,
            ipAddressDisposable);
    }

    public static string ToLocalizedString(this WifiConnectionStatus status)
    {
        // None and Disconnected share one text. Any value not listed falls back to an unlocalized
        // string.
        return status switch
        {
            WifiConnectionStatus.Connected => FeatureResources.ProductSetupWiFiStatusConnected,
            WifiConnectionStatus.Connecting => FeatureResources.ProductSetupWiFiStatusConnecting,
            WifiConnectionStatus.Disconnected => FeatureResources.ProductSetupWiFiStatusDisconnected,
            WifiConnectionStatus.None => FeatureResources.ProductSetupWiFiStatusDisconnected,
            WifiConnectionStatus.JsonError => FeatureResources.ProductSetupWiFiStatusJsonError,
            WifiConnectionStatus.NetworkNotFound => FeatureResources.ProductSetupWiFiStatusNetworkNotFound,
            WifiConnectionStatus.WrongPassword => FeatureResources.ProductSetupErrorWiFiWrongPassword,
            WifiConnectionStatus.Searching => FeatureResources.ProductSetupSearching,
            _ => "Unknown status"
        };
    }

    /// <summary>
    /// Besides setting the error, this sets the WrongPassword flag and cancels the given source.
    /// SetWifiOnProductTask clears that flag before each attempt.
    /// </summary>
    public static void HandleWrongPassword(this ISetupTask setupTask, SetupParameters parameters, CancellationTokenSource cancelSource)
    {
        setupTask.ErrorMessage = WifiErrorMessagesFactory.ConstructWrongPasswordMessage();
        parameters.Hotspot.FailedWifiSetup = ToWifiErrorState(parameters.DiscoveryMethod);
        parameters.Hotspot.WrongPassword = true;
        parameters.Hotspot.AddError(setupTask.ErrorMessage);
        cancelSource.Cancel();
    }

    /// <summary>
    /// Unlike HandleWrongPassword, this leaves the WrongPassword flag and any cancellation
    /// untouched.
    /// </summary>
    public static void HandleWifiConectionError(ISetupTask setupTask, SetupParameters parameters)
    {
        setupTask.ErrorMessage = GeneralErrorMessageFactory.ConstructConnectionFailedMessage();
        parameters.Hotspot.FailedWifiSetup = ToWifiErrorState(parameters.DiscoveryMethod);
        parameters.Hotspot.AddError(setupTask.ErrorMessage);
    }

    /// <summary>
    /// Only Ap maps to Hotspot. Ble, Bonjour and every other method map to Ble.
    /// </summary>
    public static WifiErrorState ToWifiErrorState(this DiscoveryMethod discoveryMethod)
    {
        return discoveryMethod == DiscoveryMethod.Ap ? WifiErrorState.Hotspot : WifiErrorState.Ble;
    }
}
