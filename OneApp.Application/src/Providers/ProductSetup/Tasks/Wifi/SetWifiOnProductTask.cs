/*
 * Sends the chosen Wi-Fi credentials to the product being set up, or to both products of a pair,
 * and records failures on the setup parameters instead of throwing. Products found through a
 * hotspot get credentials over their own hotspot, and then the phone is moved back to the chosen
 * network. Other products get credentials while a BLE status stream is watched for wrong-password,
 * error, progress and IP address events. Exceptions from either path are caught per flow and
 * turned into the task's ErrorMessage and the Hotspot error state.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Extensions;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Interfaces.Setup;
using OneApp.Core.Models;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Wifi;
using OneApp.Core.Models.ProductSetup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.Strings;
using static OneApp.Utilities.Factories.SetupErrorMessageFactory;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Wifi;

public class SetWifiOnProductTask : SetupTask<bool>
{
    /// <summary>
    /// These dependencies are resolved lazily through the properties below on first use, so a path
    /// that never reads one never creates it.
    /// </summary>
    private readonly Lazy<INetworkPlatformAdapter> _networkPlatformAdapter;
    private readonly Lazy<IABToggleManager> _abToggleManager;
    private readonly Lazy<CoreDeviceInformation> _deviceInformation;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("SetWifiOnProductTask");
    
    public SetWifiOnProductTask(Lazy<INetworkPlatformAdapter> platformAdapter, 
        Lazy<IABToggleManager> toggles, 
        Lazy<CoreDeviceInformation> deviceInformation, 
        IAppLoader appLoader) : base(appLoader)
    {
        _networkPlatformAdapter = platformAdapter;
        _abToggleManager = toggles;
        _deviceInformation = deviceInformation;
    }

    private INetworkPlatformAdapter NetworkPlatformAdapter => _networkPlatformAdapter.Value;
    private IABToggleManager AbToggleManager => _abToggleManager.Value;
    private CoreDeviceInformation DeviceInformation => _deviceInformation.Value;
    
    /// <summary>
    /// This method is not async. A missing WifiParameter therefore throws ArgumentNullException
    /// straight to the caller before any Task exists, and the catch blocks in the flows below never
    /// see it. A missing password is sent as an empty string.
    /// </summary>
    protected override Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var wifiParameter = executionContext.GetParameter<WifiParameter>();
        var network = wifiParameter?.WirelessNetwork ?? throw new ArgumentNullException(nameof(WifiParameter));
        var password = wifiParameter?.Password ?? string.Empty;
        
        // A non-null product pair selects the pair flow, even when SetupProduct is also set.
        if (parameters.SetupProductPair != null)
        {
            return SetWifiOnMultipleProductsAsync(parameters, network, password);
        }
       
        return SetWifiOnSingleProductAsync(parameters, network, password);
    }

    /// <summary>
    /// Configures the first product and then the second, choosing hotspot or BLE for each one
    /// separately. An exception from the first product lands in the catch blocks here, so the
    /// second product is never attempted.
    /// </summary>
    private async Task SetWifiOnMultipleProductsAsync(SetupParameters parameters, IWirelessNetwork network, string password)
    {
        try
        {
            // Cleared before the attempt so that a wrong-password flag from an earlier attempt
            // does not carry over. HandleWrongPassword sets it again if needed.
            parameters.Hotspot.WrongPassword = false;
            if (parameters is { DiscoveryMethod: DiscoveryMethod.Ap } &&
                parameters.SetupProductPair?.FirstProduct is SetupProduct setupProduct)
            {
                await SetWifiViaHotspot(setupProduct, parameters, network, password);
            }
            else
            {
                // This branch is also taken under Ap discovery when FirstProduct is not a concrete
                // SetupProduct. In that case SetWifiViaBluetooth logs and returns if the product
                // is null.
                await SetWifiViaBluetooth(parameters.SetupProductPair?.FirstProduct, parameters.BleConnectedAudioProduct,
                    (ip) => { RetrieveIpAddress(parameters, ip); },
                    parameters, network, password);
            }
            
            if (parameters is { DiscoveryMethod: DiscoveryMethod.Ap } &&
                parameters.SetupProductPair?.SecondProduct is SetupProduct setupProduct2)
            {
                await SetWifiViaHotspot(setupProduct2, parameters, network, password);
            }
            else
            {
                // The second product uses its own BLE product and writes its IP address to the
                // second-product field.
                await SetWifiViaBluetooth(parameters.SetupProductPair?.SecondProduct, parameters.SecondBleConncedAudioProduct,
                    (ip) => { RetrieveIpAddressForSecondProduct(parameters, ip); },
                    parameters, network, password);
            }
            
            
        }
        catch (WifiConnectionFailedException e)
        {
            // A WifiConnectionFailedException carries its own user message. Any other exception is
            // logged and falls back to the default message chosen in SetErrorMessage.
            SetErrorMessage(parameters, e);
        }
        catch (Exception e)
        {
            _logger.Warn(e, $"Exception: {e.Message}");
            SetErrorMessage(parameters);
        }
    }
    
    private async Task SetWifiOnSingleProductAsync(SetupParameters parameters, IWirelessNetwork network, string password)
    {
        try
        {
            parameters.Hotspot.WrongPassword = false;
            // A product found over Bonjour takes its credentials from its setup product as a BLE one
            // does. Other discovery methods, or Ap without a concrete SetupProduct, do nothing and
            // report no error.
            if (parameters is { DiscoveryMethod: DiscoveryMethod.Ble or DiscoveryMethod.Bonjour })
            {
                
                    await SetWifiViaBluetooth(parameters.SetupProduct, parameters.BleConnectedAudioProduct,
                        (ip) => { RetrieveIpAddress(parameters, ip); },
                        parameters, network, password);
                    return;
                
            }

            if (parameters is { DiscoveryMethod: DiscoveryMethod.Ap } &&
                parameters.SetupProduct is SetupProduct setupProduct)
            {
                await SetWifiViaHotspot(setupProduct, parameters, network, password);
                return;
            }
        }
        catch (WifiConnectionFailedException e)
        {
            SetErrorMessage(parameters, e);
        }
        catch (Exception e)
        {
            _logger.Warn(e, $"Exception: {e.Message}");
            SetErrorMessage(parameters);
        }
    }
    
    /// <summary>
    /// A failed result that carries an exception is rethrown to the caller's catch blocks. On
    /// WrongPassword the error state is recorded and the method returns without throwing, so in the
    /// pair flow the second product is still attempted. Otherwise the phone must find and rejoin
    /// the chosen network. If that fails, a change-not-detected WifiConnectionFailedException is
    /// thrown, and IsOnAP is cleared only on success.
    /// </summary>
    private async Task SetWifiViaHotspot(SetupProduct setupProduct, SetupParameters parameters, IWirelessNetwork? network, string password)
    {
        // The password is logged only as asterisks of the same length, so "abc" is logged as
        // "***".
        _logger.Info($"Trying to set wifi using hotspot: {network?.Ssid} ({new string('*', password.Length)})");
        UpdateProgress(FeatureResources.ConnectToWifiStatusSaveCredentials);
        var result = await setupProduct.Wifi.TryConnnectProductAsync(network, password, UpdateProgress);
        if(result is {IsSuccess: false, Exception: not null})
            throw result.Exception!;
        if(result.Value == WifiConnectStatus.WrongPassword)
        {
            // A fresh cancellation source is passed here, so the cancel inside HandleWrongPassword
            // reaches no other operation.
            WifiStatusConversions.HandleWrongPassword(this, parameters, new CancellationTokenSource());
            return;
        }
        UpdateProgress(FeatureResources.ConnectToWifiStatusConnectToOriginalWifi);
        var anyWifiFound = await NetworkPlatformAdapter.FindAndConnectToWifiAsync(network?.Ssid, password, 30);
        if (!anyWifiFound)
        {
            const string errorMessage = "Did not detect Wi-Fi change after configuration.";
            _logger.Error(errorMessage);
            throw new WifiConnectionFailedException(errorMessage, WifiErrorMessagesFactory.ConstructWiFiChangeNotDetectedMessage());
        }

        parameters.IsOnAP = false;
    }
    
    /// <summary>
    /// The outcome arrives through the status subscription, not the return value. A failed result
    /// or an exception from the product call is only logged. Errors reach the setup parameters only
    /// when the stream emits WrongPassword, NetworkNotFound or JsonError.
    /// </summary>
    private async Task SetWifiViaBluetooth(ISetupProduct? setupProduct,
        IBleConnectedAudioProduct? bleConnectedAudioProduct, 
        Action<string>? ipAddressCallback, 
        SetupParameters parameters, 
        IWirelessNetwork network, 
        string password)
    {
        // A null product ends the method here without setting any task error.
        if (setupProduct == null)
        {
            _logger.Error("Setup product is null");
            return;
        }
        _logger.Info($"Trying to set wifi on {bleConnectedAudioProduct?.FriendlyName}");        
        var cancelSource = new CancellationTokenSource();

      
        // Without a BLE product, a single (Searching, "") status is used. It is logged, matches
        // none of the error or progress filters, and its empty IP is ignored by the IP callbacks.
        var wifiStatusObservable = bleConnectedAudioProduct?.GetWifiStatusObservable() ??
                                   Observable.Return<(WifiConnectionStatus?, string)>((WifiConnectionStatus.Searching, string.Empty));

        // The subscriptions stay alive until the method returns, including the delay below. They
        // are also disposed if CheckABToggle throws.
        using var _ = wifiStatusObservable.HandleWifiStatus(this, parameters, UpdateProgress,
            cancelSource, ipAddressCallback);
        // This call sits outside the try, so its WifiConnectionFailedException reaches the calling
        // flow's catch and becomes the task error.
        CheckABToggle();

        try
        {
            var result = await setupProduct.Wifi.TryConnnectProductAsync(
                                network, 
                                password,
                                UpdateProgress);
                        
            if (!result.IsSuccess && result.Exception != null)
            {
                _logger.Info($"{nameof(SetWifiOnProductTask)}: Failed to set product {setupProduct} on WIFI: {result.Exception.Message}");
            }
        }
        catch (Exception e)
        {
            _logger.Warn(e, $"{nameof(SetWifiOnProductTask)}:Exception during WiFi configuration");
        }

        
        
        // wait to allow the status event to fire!
        await Task.Delay(3000);
    }
    
    /// <summary>
    /// Throws only when the platform is Mozart and the FailSetWifiInMozart toggle is on, which
    /// forces the Wi-Fi step to fail.
    /// </summary>
    private void CheckABToggle()
    {
        if (DeviceInformation.PlatformType == PlatformType.Mozart && AbToggleManager.FailSetWifiInMozart.IsOn == true)
        {
            throw new WifiConnectionFailedException(new ErrorMessageBlock("Failed due to toggle set in ABToggles"));
        }
    }

    /// <summary>
    /// Empty IPs are ignored so that an emission without an address does not overwrite one already
    /// stored. The second-product method below follows the same rule.
    /// </summary>
    private void RetrieveIpAddress(SetupParameters parameters, string ip)
    {
        if (string.IsNullOrEmpty(ip)) return;
        parameters.PossibleIpAddress = ip;
    }

    private void RetrieveIpAddressForSecondProduct(SetupParameters parameters, string ip)
    {
        if(string.IsNullOrEmpty(ip)) return;
        parameters.PossibleIpAddressForSecondProduct = ip;
    }
    
    /// <summary>
    /// Passed as the progress callback to the product call and the status handler. Each message
    /// replaces the previous ProgressMessage.
    /// </summary>
    private void UpdateProgress(string message)
    {
        ProgressMessage = new MessageBlock(message);
    }
    
    /// <summary>
    /// Without an exception, the message defaults to the wifi-list-not-retrieved message. The
    /// failed state is Hotspot for Ap discovery and Ble for any other method, and the message is
    /// also appended to the Hotspot errors.
    /// </summary>
    private void SetErrorMessage(SetupParameters parameters, WifiConnectionFailedException? e = null)
    {
        ErrorMessage = e?.ErrorMessage ?? WifiErrorMessagesFactory.ConstructWifiListNotRetrievedMessage();
        parameters.Hotspot.FailedWifiSetup = WifiStatusConversions.ToWifiErrorState(parameters.DiscoveryMethod);
        parameters.Hotspot.AddError(ErrorMessage);
    }
}
