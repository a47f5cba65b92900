/*
 * Runs the in-app Bluetooth pairing step: it puts the BLE product into pairing mode, shows the
 * platform pairing picker and maps the picker result onto the shared execution context. The result
 * can skip the phase, abort setup or end the task by throwing SetupTaskException. A cancelled
 * picker opens a prompt that can restart the whole picker through a recursive call. After the
 * picker, pairing mode is cancelled if the phase was skipped, and the product connection is
 * re-established if BLE dropped during pairing.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Base;
using OneApp.Core.Interfaces.Managers.Bluetooh;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Pairing;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using static OneApp.SharedPortableAudio.Services.BlePortableAudioProduct;
using OneApp.Utilities.Extensions;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Bluetooth;

public class InAppPairingTask(
    IExternalAccessoryService externalAccessoryService,
    Core.Interfaces.Loading.IAppLoader appLoader,
    IAudioConnectionManager audioConnectionManager,
    Core.Interfaces.Services.IDialogService dialogService,
    INativePromptService nativePromptService,
    Lazy<Core.Interfaces.Services.ITinyMessengerHub> messengerHub
    ) : SetupTask<bool>(appLoader)
{
    private readonly IExternalAccessoryService _externalAccessoryService = externalAccessoryService;
    private readonly IAudioConnectionManager _audioConnectionManager = audioConnectionManager;
    private readonly INativePromptService _nativePromptService = nativePromptService;
    private readonly Core.Interfaces.Services.IDialogService _dialogService = dialogService;
    private readonly Lazy<Core.Interfaces.Services.ITinyMessengerHub> _messengerHub = messengerHub;
    private Core.Interfaces.Services.ITinyMessengerHub MessengerHub => _messengerHub.Value;

    private static ILogger _logger = LoggerFactory.CreateLogger(nameof(InAppPairingTask));

    protected override async Task OnExecuteAsync(
        SetupParameters parameters,
        SetupExecutionContext executionContext,
        CancellationToken cancellationToken = default)
    {
        await ShowParingPickerAsync(parameters, executionContext, cancellationToken);
    }

    private async Task ShowParingPickerAsync(
        SetupParameters parameters,
        SetupExecutionContext executionContext,
        CancellationToken cancellationToken)
    {
        // BlePortableAudioProduct must be set, because it is used without a null check.
        var dummyProduct = parameters.BlePortableAudioProduct;

        // Pairing mode is written before the picker opens, and every restart from the cancel
        // prompt writes it again.
        await dummyProduct.WritePairingModeAsync(AudioConnectActionCommand.PairingStart, cancellationToken);
        InAppPairingResult inAppPairingResult = InAppPairingResult.NotStarted;
        inAppPairingResult = await _externalAccessoryService.ShowBluetoothPairingAsync();
        switch (inAppPairingResult)
        {
            case InAppPairingResult.AlreadyEstablished:
                {
                    // An already established result is trusted only if the audio connection can be
                    // confirmed; otherwise it is treated like not found.
                    bool isPaired = await _audioConnectionManager.IsProductConnectedThroughAudio(parameters.BlePortableAudioProduct?.MacAddressString);
                    if (isPaired)
                    {
                        break;
                    }

                    ErrorMessage = new ErrorMessageBlock(FeatureResources.InAppPairingNotFoundErrorTitle, FeatureResources.InAppPairingNotFoundErrorBody);
                    throw new SetupTaskException("Got not found during in app pairing");
                }
            case InAppPairingResult.Established:
                {
                    MessengerHub.Publish(BluetoothPairingAnalyticsMessageBase.CreateInAppPairing(parameters.ProductInfo));
                    _logger.Debug(() => "Delay for 1 sec to OS to recognize bluetooth connected");
                    // The one second wait gives the OS time to register the new Bluetooth
                    // connection before later tasks run.
                    await Task.Delay(1000);
                }
                break;
            case InAppPairingResult.Cancelled:
                {
                    try
                    {
                        var dialogResult = await _nativePromptService.ShowMultiPromptAsync(
                            FeatureResources.InAppPairingExitDialogMessage,
                            [FeatureResources.InAppPairingExitDialogStartPairing, FeatureResources.InAppPairingExitDialogSkipPairing],
                            FeatureResources.GeneralExit, FeatureResources.GeneralAreYouSure);

                        // Exceptions from the prompt or from a restarted picker are printed and
                        // rethrown, so the task still fails.
                        await HandleCancelDialogResultAsync(parameters, executionContext, cancellationToken, dialogResult);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        throw;
                    }
                    break;
                }
            case InAppPairingResult.NotStarted:
                {
                    break;
                }
            case InAppPairingResult.NotFound:
                {
                    ErrorMessage = new ErrorMessageBlock(FeatureResources.InAppPairingNotFoundErrorTitle, FeatureResources.InAppPairingNotFoundErrorBody);

                    throw new SetupTaskException("Got failed during in app pairing");
                }
            default:
                {
                    break;
                }
        }

        // Pairing mode is cancelled only while BLE is still up and the phase was skipped, for
        // example after the user chose to skip pairing.
        if (dummyProduct.IsBleConnected && executionContext.SkipCurrentPhase)
        {
            await dummyProduct.WritePairingModeAsync(AudioConnectActionCommand.PairingCancel, cancellationToken);
        }

        // The reconnect is not attempted when the user aborted setup from the cancel prompt.
        if (!dummyProduct.IsBleConnected && !executionContext.AbortExecution)
        {
            _logger.Info("Product disconnected during pairing. Trying to reconnect..");
            // A default token means this reconnect cannot be cancelled through the task's own
            // cancellation token.
            var reconnectToken = default(CancellationToken);
            // An existing connection short-circuits the call; otherwise it waits up to 30 seconds
            // for the connect result to report true.
            var connected = parameters.Product.IsConnected || await parameters.Product.ConnectionManager
                .Connect(ref reconnectToken)
                .WaitWithTimeoutAsync(
                    isConnected => isConnected,
                   TimeSpan.FromSeconds(30));

            _logger.Info(connected ? "Reconnected succesfully" : "Failed reconnecting");
        }
    }

    /// <summary>
    /// Indices 0 and 1 follow the order of the option array passed to the prompt, 2 aborts setup,
    /// and any other value leaves the context unchanged.
    /// </summary>
    private async Task HandleCancelDialogResultAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken, int dialogResult)
    {
        switch (dialogResult)
        {
            case 0:
                // Restarting reruns the whole picker flow, including the pairing mode write and
                // the reconnect check, before this call returns.
                await ShowParingPickerAsync(parameters, executionContext, cancellationToken);
                break;

            case 1:
                executionContext.SkipCurrentPhase = true;

                break;
            case 2:
                executionContext.AbortExecution = true;

                break;
        }
    }

}
