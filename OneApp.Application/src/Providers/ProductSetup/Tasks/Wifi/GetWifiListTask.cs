/*
 * Fetches the Wi-Fi networks that a product being set up can see and stores them, strongest first,
 * on the setup parameters. OnExecuteAsync picks either a pair path or a single-product path. Each
 * path makes up to three attempts, and inside an attempt it reconnects over BLE with up to four
 * tries before reading the list. Hotspot entries are dropped, and for a pair only networks whose
 * SSID both products report are kept. Success clears the hotspot failure state and lets the
 * current component run; when every attempt fails, SetErrorMessage records the failure and the
 * component is skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.ProductSetup;
using OneApp.Logging;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.Strings;
using OneApp.SharedPortableAudio;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Wifi;

public class GetWifiListTask(Lazy<IConnectedAudioBleConnectionHelper> connectionHelper, Lazy<Core.Models.DeviceInfo.CoreDeviceInformation> deviceInformation, Lazy<IABToggleManager> abToggleManager, Lazy<IBuildTypeManager> buildTypeManager, IAppLoader appLoader) : SetupTask<List<WirelessNetwork>>(appLoader)
{
    /// <summary>
    /// Pause between BLE connect tries. The delay observes the caller's token, so a cancellation
    /// during the wait throws into the retry's catch.
    /// </summary>
    private const int ConnectRetryDelayInMs = 250;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(GetWifiListTask));
    /// <summary>
    /// Dependencies are held as Lazy and resolved only on first use through the properties below,
    /// so building the task does not create them.
    /// </summary>
    private readonly Lazy<IConnectedAudioBleConnectionHelper> _connectionHelper = connectionHelper;
    private readonly Lazy<Core.Models.DeviceInfo.CoreDeviceInformation> _deviceInformation = deviceInformation;
    private readonly Lazy<IABToggleManager> _abToggleManager = abToggleManager;
    private readonly Lazy<IBuildTypeManager> _buildTypeManager = buildTypeManager;
    private IConnectedAudioBleConnectionHelper ConnectionHelper => _connectionHelper.Value;
    private Core.Models.DeviceInfo.CoreDeviceInformation DeviceInformation => _deviceInformation.Value;
    private IABToggleManager AbToggleManager => _abToggleManager.Value;

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        if (parameters.SetupProductPair != null)
        {
            await RetrieveListFromProductPairAsync(parameters, executionContext, cancellationToken);
        }
        else
        {
            await RetrieveListFromSingleProductAsync(parameters, executionContext, cancellationToken);
        }
    }

    private async Task RetrieveListFromProductPairAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken)
    {
        // Outer attempts 1, 2 and 3. Any exception in the body is logged by the catch below and
        // the loop moves on, so control reaches SetErrorMessage only after three failed attempts.
        for (var attempt = 1; attempt < 4; attempt++)
        {
            // Cancellation is checked here rather than inside the try, where the catch would log
            // it and go on. A cancel raised mid-attempt is caught below and then thrown here when
            // another attempt begins.
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                ProgressMessage = new MessageBlock(Unfinished.DualSetup.Text("Connecting to product pair"));

                IEnumerable<Core.Interfaces.Product.Wifi.IWirelessNetwork>? firstProductNetworks = null;

                var bleConnectedAudioProduct = parameters.BleConnectedAudioProduct;
                var secondConnectedAudioProduct = parameters.SecondBleConncedAudioProduct;

                if (bleConnectedAudioProduct == null || secondConnectedAudioProduct == null)
                {
                    bleConnectedAudioProduct.ThrowSetupExceptionIfParameterIsNull(nameof(parameters.BleConnectedAudioProduct), "Needed parameter was null for GetWifiListTask");
                    secondConnectedAudioProduct.ThrowSetupExceptionIfParameterIsNull(nameof(parameters.SecondBleConncedAudioProduct), "Need parameter was null for GetWifiListTask");
                }

                // Get networks from first product
                int connectAttempts = 4; // number of retries
                // Counts down from 4. After a failure, tries 4, 3 and 2 wait ConnectRetryDelayInMs
                // and retry, while a failure with i at 1 is rethrown to the outer catch; a success
                // breaks out.
                for (var i = connectAttempts; i > 0; i--)
                {
                    try
                    {
                        using (var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                        {
                            // Each try gets its own linked source, so the 25-second limit applies
                            // per try and a caller cancel still stops it.
                            cts.CancelAfter(PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);
                            // FirstAsync(x => x) waits for the first true value from the
                            // connection observable.
                            await ConnectionHelper.Connect(bleConnectedAudioProduct.Device).FirstAsync(x => x).ToTask(cts.Token);

                            // Clear and initialize the setup product again, making sure all profiles are created
                            await bleConnectedAudioProduct.InitializeAsync(cts.Token);
                        }

                        break;
                    }
                    catch (Exception ex)
                    {
                        if (i <= 1)
                        {
                            // ExceptionDispatchInfo rethrows the original exception with its stack
                            // trace intact, which ends this attempt.
                            ExceptionDispatchInfo.Capture(ex).Throw();
                        }
                        await Task.Delay(ConnectRetryDelayInMs, cancellationToken);
                    }
                }

                _logger.Info($"Getting wifi list from {parameters.BleConnectedAudioProduct?.FriendlyName}");
                // The list is read through the pair's product objects, after the BLE connection
                // above was made with the matching parameter product.
                firstProductNetworks = await parameters.SetupProductPair.FirstProduct.Wifi.GetWifiListAsync();
                // Where is deferred, so the hotspot filter runs each time the sequence is
                // enumerated, here in the intersection and in the warning counts below.
                firstProductNetworks = firstProductNetworks.Where(HotspotFilter.IsNotHotspot);

                // Get networks from second product
                for (var i = connectAttempts; i > 0; i--)
                {
                    try
                    {
                        using (var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                        {
                            cts.CancelAfter(PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);
                            await ConnectionHelper.Connect(secondConnectedAudioProduct.Device).FirstAsync(x => x).ToTask(cts.Token);

                            // Clear and initialize the setup product again, making sure all profiles are created
                            await secondConnectedAudioProduct.InitializeAsync(cts.Token);
                        }

                        break;
                    }
                    catch (Exception ex)
                    {
                        if (i <= 1)
                        {
                            ExceptionDispatchInfo.Capture(ex).Throw();
                        }
                        await Task.Delay(ConnectRetryDelayInMs, cancellationToken);
                    }
                }

                _logger.Info($"Getting wifi list from {parameters.SecondBleConncedAudioProduct?.FriendlyName}");
                var secondProductNetworks = await parameters.SetupProductPair.SecondProduct.Wifi.GetWifiListAsync();
                secondProductNetworks = secondProductNetworks.Where(HotspotFilter.IsNotHotspot);

                // Keeps the first product's entries whose SSID also appears in the second list, in
                // the first list's order; for example, first {A, B, C} and second {C, A} gives [A,
                // C]. The second sequence is re-enumerated for each first entry.
                var commonNetworks = firstProductNetworks.Where(x => secondProductNetworks.Any(a => a.Ssid == x.Ssid)).ToList();

                if (commonNetworks != null && commonNetworks.Any())
                {
                    // Entries with an empty SSID are dropped, then the rest are sorted by RSSI
                    // descending with a missing RSSI counted as -120; for example, -50, null, -80
                    // gives -50, -80, null.
                    parameters.WifiNetworks = commonNetworks.Select(w => new WirelessNetwork(w))
                        .Where(w => !string.IsNullOrEmpty(w.WirelessNetworkItem?.Ssid))
                        .OrderByDescending(wifi => wifi.WirelessNetworkItem!.Rssi ?? -120)
                        .ToList();

                    // Success resets any failure state that SetErrorMessage may have set and lets
                    // the current component run.
                    parameters.Hotspot.FailedWifiSetup = WifiErrorState.None;
                    executionContext.SkipCurrentComponent = false;
                    return;
                }

                var firstProductType = ProductTypeFactory.GetProductTypeByBleProduct(parameters.BleConnectedAudioProduct);
                var secondProductType = ProductTypeFactory.GetProductTypeByBleProduct(parameters.SecondBleConncedAudioProduct);

                _logger.Warn($"Retrieved {firstProductNetworks?.Count()} networks from product {firstProductType} and {secondProductNetworks?.Count()} networks from product {secondProductType}");
                // This message is overwritten by SetErrorMessage if all three attempts end here.
                ErrorMessage = SetupErrorMessageFactory.WifiErrorMessagesFactory.ConstructPairedWifiSetupFailedMessage();

                // Thrown only to reach the catch below, which logs it and starts the next attempt.
                throw new SetupTaskException("Failed to check if the product was on another account");
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "An exception occurred");
            }

            _logger.Info($"Unable to get wifi list at attempt: {attempt}");
        }
        SetErrorMessage(parameters);
        executionContext.SkipCurrentComponent = true;
    }

    /// <summary>
    /// Uses the same attempt scheme as the pair path, but reads from parameters.SetupProduct. The
    /// BLE reconnect happens only when discovery was not by hotspot or Bonjour.
    /// </summary>
    private async Task RetrieveListFromSingleProductAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken)
    {
        for (var attempt = 1; attempt < 4; attempt++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                ProgressMessage = new MessageBlock(FeatureResources.ConnectToWifiStatusConnectToProduct);

                IEnumerable<Core.Interfaces.Product.Wifi.IWirelessNetwork>? wifiNetworks = null;

                // With hotspot or Bonjour discovery there is no BLE connect step, and the list is
                // read straight from SetupProduct.
                if (parameters.DiscoveryMethod is not (DiscoveryMethod.Hotspot or DiscoveryMethod.Bonjour))
                {
                    var bleConnectedAudioProduct = parameters.BleConnectedAudioProduct;
                    if (bleConnectedAudioProduct == null)
                    {
                        bleConnectedAudioProduct.ThrowSetupExceptionIfParameterIsNull(nameof(parameters.BleConnectedAudioProduct), "Needed parameter was null for GetWifiListTask");
                    }

                    int connectAttempts = 4; // number of retries
                    for (var i = connectAttempts; i > 0; i--)
                    {
                        try
                        {
                            using (var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                            {
                                cts.CancelAfter(PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);
                                // When the product is null, no connect happens and break ends the
                                // retry loop straight away.
                                if (bleConnectedAudioProduct != null)
                                {
                                    await ConnectionHelper.Connect(bleConnectedAudioProduct.Device).FirstAsync(x => x).ToTask(cts.Token);

                                    // Clear and initialize the setup product again, making sure all profiles are created
                                    await bleConnectedAudioProduct.InitializeAsync(cts.Token);
                                }

                                // Leaving through break still disposes the linked source, because
                                // the break sits inside the using block.
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            if (i <= 1)
                            {
                                ExceptionDispatchInfo.Capture(ex).Throw();
                            }

                            await Task.Delay(ConnectRetryDelayInMs, cancellationToken);
                        }
                    }
                }

                _logger.Info($"Getting wifi list from {parameters.BleConnectedAudioProduct?.FriendlyName}");
                // Read from SetupProduct, not from the BLE product used for the connect and the
                // log above.
                wifiNetworks = await parameters.SetupProduct.Wifi.GetWifiListAsync();
                wifiNetworks = wifiNetworks.Where(HotspotFilter.IsNotHotspot);

                if (wifiNetworks != null && wifiNetworks.Any())
                {
                    // With the FailGetWifiListInMozart toggle on, an iOS device with IsOnAP false
                    // takes the failure path even though networks were found, and returns without
                    // further attempts.
                    if (!parameters.IsOnAP && DeviceInformation.PlatformType == Core.Models.DeviceInfo.PlatformType.IOS && AbToggleManager.FailGetWifiListInMozart.IsOn)
                    {
                        SetErrorMessage(parameters);
                        executionContext.SkipCurrentComponent = true;
                        return;
                    }

                    parameters.WifiNetworks = wifiNetworks.Select(w => new WirelessNetwork(w))
                        .Where(w => !string.IsNullOrEmpty(w.WirelessNetworkItem?.Ssid))
                        .OrderByDescending(wifi => wifi.WirelessNetworkItem!.Rssi ?? -120)
                        .ToList();

                    parameters.Hotspot.FailedWifiSetup = WifiErrorState.None;
                    executionContext.SkipCurrentComponent = false;
                    return;
                }

                // An empty list is not treated as an exception here; the attempt simply ends after
                // this warning and the loop tries again.
                var productType = ProductTypeFactory.GetProductTypeByBleProduct(parameters.BleConnectedAudioProduct);
                _logger.Warn($"No wifi networks found for product type {productType}");
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "An exception occurred");
            }

            _logger.Info($"Unable to get wifi list at attempt: {attempt}");
        }
        SetErrorMessage(parameters);
        executionContext.SkipCurrentComponent = true;
    }

    /// <summary>
    /// Records the failure in three places: the task's ErrorMessage, the hotspot failure state and
    /// the hotspot's error collection.
    /// </summary>
    private void SetErrorMessage(SetupParameters parameters)
    {
        ErrorMessage = SetupErrorMessageFactory.WifiErrorMessagesFactory.ConstructWifiListNotRetrievedMessage();
        // IsOnAP selects APSetupFailed; otherwise the state is SetupFailed.
        parameters.Hotspot.FailedWifiSetup = parameters.IsOnAP ? WifiErrorState.APSetupFailed : WifiErrorState.SetupFailed;
        parameters.Hotspot.AddError(ErrorMessage);
    }
}
