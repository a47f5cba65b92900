/*
 * Runs a Bluetooth product's firmware update as a setup task, retrying up to three times and
 * turning each failure into a user-facing error message and a SetupTaskException. OnExecuteAsync
 * hands a portable product to RunUpdateWithRetryAsync, which pauses playback and background
 * connecting, reconnects if needed and calls RunUpdateAsync once per attempt. RunUpdateAsync picks
 * either the combined Syrotec updater or the product's own update process, then maps each result
 * or OTA exception through ThrowUpdateException, which sets ErrorMessage before throwing. Earbud
 * and case progress arrive through two callbacks that feed one shared progress coordinator, so the
 * monitor sees a single combined value. Background connecting stays paused for the whole retry run
 * and is restored in a finally block, though a progress report can lift the pause early.
 */
using OneApp.Syrotec.Managers.DFU;
using OneApp.Syrotec.Managers.DFU.FirmwareCoordinator;
using OneApp.Syrotec.Managers.Session;
using OneApp.Syrotec.Utilities;
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Update.Base;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.DFU;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.Product.Software.Developer;
using OneApp.Logging;
using OneApp.Play.Managers.DFU.Exceptions;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Ble.DFU.Write;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Utilities.Exceptions;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Factories;
using System;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.SoftwareUpdate.Monitors;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update
{
    public class UpdateBluetoothProductSoftwareTask : SoftwareUpdateSetupTaskBase
    {
        private readonly ITinyMessengerHub _tinyMessengerHub;
        private readonly IConnectOnLaunchManager _connectOnLaunchManager;
        private readonly IAppEssentialsService _appEssentialsService;
        private readonly ISessionManager _sessionManager;
        private readonly IProductList _productList;
        private readonly IProductDiscoveryManager _productDiscoveryManager;
        /// <summary>
        /// Built in the constructor with both progress callbacks, so earbud and case progress from
        /// a combined update reach the same coordinator; it is prepared with the product at the
        /// start of each retry run.
        /// </summary>
        private readonly CombinedBluetoothProductUpdater _combinedBluetoothProductUpdater;
        /// <summary>
        /// Upper bound on attempts in RunUpdateWithRetryAsync; ThrowUpdateException also compares
        /// against it, so the Failed analytics message is published only once the attempt count
        /// reaches it.
        /// </summary>
        private const int MaxAttempts = 3;

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(UpdateBluetoothProductSoftwareTask));
        /// <summary>
        /// Set at the start of each retry run to the product being updated.
        /// </summary>
        private IProduct? CurrentProduct { get; set; }

        /// <summary>
        /// Shared by both progress callbacks, it merges earbud and case progress into the value
        /// shown to the user; when GetUiProgress returns null the monitor is not updated.
        /// </summary>
        private readonly SoftwareUpdateProgressCoordinator _progressCoordinator = new();


        public UpdateBluetoothProductSoftwareTask(
            IAppEssentialsService appEssentialsService,
            ISessionManager sessionManager,
            IProductList productList,
            ITinyMessengerHub tinyMessengerHub,
            IConnectOnLaunchManager connectOnLaunchManager,
            IAppLoader appLoader,
            ISoftwareUpdateMonitor softwareUpdateMonitor,
            IProductDiscoveryManager productDiscoveryManager
        )
            : base(appLoader, softwareUpdateMonitor)
        {
            _tinyMessengerHub = tinyMessengerHub;
            _connectOnLaunchManager = connectOnLaunchManager;
            _appEssentialsService = appEssentialsService;
            _sessionManager = sessionManager;
            _productList = productList;
            _productDiscoveryManager = productDiscoveryManager;
            _combinedBluetoothProductUpdater = new CombinedBluetoothProductUpdater(tinyMessengerHub,
                PublishProductSoftwareUpdateProgress, PublishCaseSoftwareUpdateProgress);
        }

        #region Methods

        protected override async Task OnExecuteAsync(SetupParameters parameters,
            SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            // A product that is not portable, or that has no SoftwareUpdate, only logs a warning,
            // and the task then completes without error.
            if (parameters.Product is IPortableProduct portableProduct && portableProduct.SoftwareUpdate != null)
            {
                // An empty target is passed as null, so an empty string and a missing target are
                // treated alike.
                if (string.IsNullOrEmpty(parameters.SoftwareVersionTarget))
                {
                    await RunUpdateWithRetryAsync(portableProduct, null, cancellationToken);
                }
                else
                {
                    await RunUpdateWithRetryAsync(portableProduct, parameters.SoftwareVersionTarget, cancellationToken);
                }
            }
            else
            {
                _logger.Warn("Failed during setup - Product is not IPortableProduct");
            }
        }

        /// <summary>
        /// Runs attempts until one returns normally, the updater's abort flag is set, or
        /// MaxAttempts is reached. Every failure ends in an exception thrown to the caller: a
        /// SetupTaskException with ErrorMessage set, or the OperationCanceledException from the
        /// token check.
        /// </summary>
        protected async Task RunUpdateWithRetryAsync(IPortableProduct product, string? softwareVersionTarget = null,
            CancellationToken cancellationToken = default)
        {
            CurrentProduct = product;
            _combinedBluetoothProductUpdater.PrepareWithProduct(product);
            var productInfo = product.ProductInfo;
            // Playback is paused before the update starts and is not resumed by this method.
            if (product.IsPlaying)
            {
                product.Playback.Pause();
            }

            // Stops background connect-on-launch for the run; the finally block below sets it back
            // to false whatever the outcome.
            _connectOnLaunchManager.PauseConnectInTheBackground = true;
            int attempt;
            Exception? lastException = null;
            try
            {
                Unfinished.DE16.TODO("BOAPP-7709: If case is not connected, we do retry, but it will surely fail - Make it more robust.");
                // The counter is increased at the top of the body, not in the header, so it is
                // 1-based inside the body and also counts attempts that end in a failed
                // connection. If the abort flag is already set, the loop is skipped and attempt
                // stays 0.
                for (attempt = 0; attempt < MaxAttempts && !_combinedBluetoothProductUpdater.IsAbortRequestedTestersOnly;)
                {
                    try
                    {
                        attempt++;
                        if (!product.IsConnected)
                        {
                            _logger.Info($"Connecting to product as part of sw update: attempt={attempt}");
                            // Waits for the connect call, bounded by the connection timeout
                            // constant; a false result means the product did not connect.
                            var isConnected = await product.ConnectionManager.Connect().WaitWithTimeoutAsync(x => x,
                                PortableAudioConnectionTimeouts.ConnectionTimeOut10Seconds);

                            if (!isConnected)
                            {
                                // lastException is assigned only here before the loop ends, so it
                                // is a lost-connection exception.
                                lastException ??= new OTALostBluetoothConnectionException();
                                // ShowSetupErrorScreen always throws, so control passes to the
                                // inner catch below, which logs this failure and lets the loop
                                // move on to the next attempt.
                                ShowSetupErrorScreen(lastException, ProductTypeFactory.GetByProductInfo(productInfo).DisplayName);
                                continue;
                            }
                        }

                        _logger.Info($"Run update: attempt={attempt}");
                        // A normal return, including an Aborted result, ends the whole retry run
                        // as a success.
                        await RunUpdateAsync(product, productInfo, softwareVersionTarget, attempt, cancellationToken);
                        return;
                    }
                    catch (Exception e)
                    {
                        // Cancellation stops the retries by throwing into the outer catch instead
                        // of starting another attempt; any other failure is logged, recorded as a
                        // developer error and retried.
                        cancellationToken.ThrowIfCancellationRequested();
                        _logger.Error(e,
                            $"Failed update for bluetooth product {product.ProductType?.FamilyName}, ex: {e.Message}");
                        
                        AddError(new DeveloperOtaErrorInfo("Error during OTA", e));
                    }
                }

                // Clears the abort flag once the loop has ended, so it does not carry over into a
                // later run of the shared updater.
                _combinedBluetoothProductUpdater.ResetIsAbortRequestedTestersOnly();

                // Uses the generic update-failed text while the product is still connected;
                // otherwise the lost-connection text replaces it.
                var specificErrorBulletMessage = SetupErrorMessageFactory.OTAErrorMessagesFactory.ConstructOTAUpdateFailedMessage(product.ProductType?.DisplayName);
                if (!product.IsConnected)
                {
                    specificErrorBulletMessage = SetupErrorMessageFactory.OTAErrorMessagesFactory.ConstructOTALostConnectionMessage(product.ProductType?.DisplayName);
                }

                // Always throws. For example, after three failed attempts attempt is 3, which
                // reaches MaxAttempts, so the Failed analytics message is published; if the abort
                // flag stopped the loop after one attempt, attempt is 1 and nothing is published.
                ThrowUpdateException(productInfo, specificErrorBulletMessage, new Exception("Lost connection to the product"),
                    attempt);
                lastException = null;
            }
            catch (Exception e)
            {
                // Every exception leaving the retry run, including the one thrown just above and
                // cancellation, is recorded as a final developer error and rethrown unchanged.
                _logger.Debug(() => "Exception happened during OTA");
                AddError(new DeveloperOtaErrorInfo("Final error during OTA", e));
                throw;
            }
            finally
            {
                _connectOnLaunchManager.PauseConnectInTheBackground = false;
            }
        }

        /// <summary>
        /// Reports a failure with the generic update-failed message for the given display name;
        /// like ThrowUpdateException, it never returns.
        /// </summary>
        private void ThrowGeneralFailedErrorMessage(string displayName, ProductInfo productInfo, Exception ex, int attempt)
        {
            ErrorMessageBlock specificErrorBulletMessage =
                SetupErrorMessageFactory.OTAErrorMessagesFactory.ConstructOTAUpdateFailedMessage(displayName);

            ThrowUpdateException(productInfo, specificErrorBulletMessage, ex, attempt);
        }

        /// <summary>
        /// Sets ErrorMessage for the setup UI, then throws a SetupTaskException that wraps ex. The
        /// Failed analytics message is sent only when attempt has reached MaxAttempts, so failures
        /// on earlier attempts are retried without it.
        /// </summary>
        private void ThrowUpdateException(ProductInfo productInfo, ErrorMessageBlock specificErrorBulletMessage,
            Exception ex, int attempt)
        {
            if (attempt >= MaxAttempts)
            {
                _tinyMessengerHub.Publish(SoftwareUpdateAnalyticsMessageBase.Failed(productInfo));
            }

            _logger.Warn($"Attempt: {attempt} - Updating the product failed, ex: {ex.Message}");
            ErrorMessage = specificErrorBulletMessage;
            throw new SetupTaskException("Failed to update bluetooth product, ex:", ex);
        }

        /// <summary>
        /// Runs one update attempt. A successful or aborted result returns normally; every other
        /// result and every exception becomes a SetupTaskException with a matching ErrorMessage.
        /// </summary>
        private async Task RunUpdateAsync(IProduct? product, ProductInfo productInfo,
            string? softwareVersionTarget, int attempt, CancellationToken cancellationToken = default)
        {
            // Resolved before the try block, so each catch below can build its message from it.
            var displayName = ProductTypeFactory.GetByProductInfo(productInfo).DisplayName;

            // A product that is not portable returns with no update and no error, which the retry
            // loop treats as a success.
            if (product is not IPortableProduct portableProduct)
                return;
            
            try
            {
                /* OTA uses BLE, so we need to stop discovery & connect on launch
                    * to not keep restarting DFU via ConnectOnLaunch, and also to not mess up UI
                    */
                
                await _productDiscoveryManager.StopBluetoothDiscoveryAsync();
                
                // The screen stays on until the using block ends, covering both the update call
                // and the handling of its result.
                using (_appEssentialsService.KeepScreenTurnedOn())
                {
                    SoftwareUpdateResult result = SoftwareUpdateResult.Aborted;
                    // The low-battery check runs only on the first attempt: attempt 1 gives true,
                    // while attempts 2 and 3 give false, so retries skip it.
                    var enableBatteryLowCheck = attempt == 1;
                    // Marks OTA on the supported keep-alive managers before the update call; the
                    // call after the update clears the mark again.
                    ChangeKeepAliveStatusIfPossible(product, true);

                    // May be null; the null-conditional check below then fails and selects the
                    // product's own update process.
                    var blePortableProduct = portableProduct.GetPortableProduct();

                    // Combined updating is used only for Syrotec products whose BLE product
                    // reports combined OTA support; all others use the product's own update
                    // process.
                    if (product is ISyrotecProduct syrotecProduct &&
                        blePortableProduct?.SupportsCombinedOTA() == true)
                    {
                        // The updater was given both progress callbacks in the constructor, so
                        // earbud and case progress from this path reach the shared coordinator.
                        result = await _combinedBluetoothProductUpdater.HandleCombinedSyrotecUpdate(softwareVersionTarget,
                            cancellationToken, syrotecProduct, enableBatteryLowCheck);
                    }
                    else
                    {
                        // Progress on this path arrives only through the earbud callback,
                        // PublishProductSoftwareUpdateProgress.
                        result = await product.SoftwareUpdate.RunUpdateProcessAsync(
                            PublishProductSoftwareUpdateProgress, softwareVersionTarget, enableBatteryLowCheck,
                            cancellationToken);
                    }

                    ChangeKeepAliveStatusIfPossible(product, false);

                    // Each failing case ends in a method that always throws a SetupTaskException,
                    // which then passes through the catch for that type below.
                    switch (result)
                    {
                        case SoftwareUpdateResult.Aborted:
                        {
                            // ignored - test only, not designed for end users.
                            break;
                        }

                        case SoftwareUpdateResult.SuccessfullyUpdated:
                            _logger.Info("Successfully updated bluetooth product");
                            // On success, the stored product info is refreshed and the product is
                            // removed from the session's list of products that can be updated.
                            await _productList.UpdateProductInfoAsync(productInfo);
                            _sessionManager.UpdateSession.RemoveProductFromUpdatableList(productInfo);
                            break;

                        // NoUpdateAvailable is shown to the user with the no-internet message.
                        case SoftwareUpdateResult.NoUpdateAvailable:
                            ErrorMessageBlock displayNotInternet =
                                SetupErrorMessageFactory.OTAErrorMessagesFactory.ConstructOTANoInternet(displayName);
                            ThrowUpdateException(productInfo, displayNotInternet,
                                new Exception($"No connection to OTA servers. Result: {result}"), attempt);
                            break;

                        case SoftwareUpdateResult.NotApplicable:
                            ThrowGeneralFailedErrorMessage(displayName, productInfo,
                                new Exception($"Wrong firmware type or MD5 error. Result: {result}"), attempt);
                            break;

                        case SoftwareUpdateResult.Failed:
                            ThrowGeneralFailedErrorMessage(displayName, productInfo,
                                new Exception($"Software update failed. Result: {result}"), attempt);
                            break;
                    }
                }
            }
            catch (OtaFailedGettingOffsetResponseException offsetReceiveResponseException)
            {
                // Offset-response failures get the generic update-failed message; like every
                // specific catch here, it must stay above the general Exception catch to be
                // reached.
                ThrowGeneralFailedErrorMessage(displayName, productInfo, offsetReceiveResponseException, attempt);
            }
            catch (OTAPausedDuringUpdateException otaPausedException)
            {
                var specificErrorBulletMessage =
                    SetupErrorMessageFactory.OTAErrorMessagesFactory.ConstructOTAUpdatePausedMessage(displayName);
                // Each specific catch sets its own message and keeps the original exception as the
                // inner exception of the SetupTaskException.
                ThrowUpdateException(productInfo, specificErrorBulletMessage, otaPausedException, attempt);
            }
            catch (OTALostBluetoothConnectionException lostBluetoothConnectionException)
            {
                var specificErrorBulletMessage =
                    SetupErrorMessageFactory.OTAErrorMessagesFactory.ConstructOTALostConnectionMessage(displayName);

                ThrowUpdateException(productInfo, specificErrorBulletMessage, lostBluetoothConnectionException,
                    attempt);
            }
            catch (OTATimeoutOnRecievingUpdateNotificationException timeoutOnRecievingNotificationException)
            {
                var specificErrorBulletMessage =
                    SetupErrorMessageFactory.OTAErrorMessagesFactory.ConstructOTATimeoutOnNotificationsMessage(
                        displayName);

                ThrowUpdateException(productInfo, specificErrorBulletMessage, timeoutOnRecievingNotificationException,
                    attempt);
            }
            catch (OTAResumingUpdateIsNotSupportedException oTAResumingUpdateIsNotSupportedException)
            {
                var specificErrorBulletMessage =
                    SetupErrorMessageFactory.OTAErrorMessagesFactory.ConstructOTAResumingUpdateNotSupportedMessage(
                        displayName);

                ThrowUpdateException(productInfo, specificErrorBulletMessage, oTAResumingUpdateIsNotSupportedException,
                    attempt);
            }
            catch (OTANoInternetConnectivityException oTANoInternetConnectivityException)
            {
                // This message takes no display name.
                var specificErrorBulletMessage =
                    SetupErrorMessageFactory.OTAErrorMessagesFactory
                        .ConstructOTANoInternetConnectivityNotificationMessage();

                ThrowUpdateException(productInfo, specificErrorBulletMessage, oTANoInternetConnectivityException,
                    attempt);
            }
            catch (OTAProductIsInAFailedStateException oTAProductIsInAFailedStateException)
            {
                _logger.Error(oTAProductIsInAFailedStateException, "Failed during setup");
                ThrowGeneralFailedErrorMessage(displayName, productInfo, oTAProductIsInAFailedStateException, attempt);
            }
            catch (OTAStartOffsetExceedsLengthException oTAStartOffsetExceedsLengthException)
            {
                _logger.Error(oTAStartOffsetExceedsLengthException, "Failed due to too big offset");
                ThrowGeneralFailedErrorMessage(displayName, productInfo, oTAStartOffsetExceedsLengthException, attempt);
            }
            catch (SetupTaskException)
            {
                // Rethrows, unchanged, the exceptions that ThrowUpdateException raises inside the
                // switch; without this catch, the general catch below would wrap them again and
                // overwrite ErrorMessage with the generic text.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception gets the generic update-failed message.
                ThrowGeneralFailedErrorMessage(displayName, productInfo, ex, attempt);
            }
            finally
            {
                // Restarts BLE discovery after every attempt, successful or not, reversing the
                // stop at the start of the try block.
                await _productDiscoveryManager.StartBleDiscoveryIfNeededAsync();
            }
        }

        /// <summary>
        /// Earbud progress callback. Because it is async void, the try/catch keeps any exception,
        /// including one from restarting discovery, inside the callback, where it is only logged.
        /// </summary>
        private async void PublishProductSoftwareUpdateProgress(SoftwareUpdateProgress? progress)
        {
            try
            {
                // Records earbud progress in the shared coordinator before reading the combined
                // value, so the UI value reflects both the earbuds and the case.
                _progressCoordinator.OnEarbudProgress(progress);
                var uiProgress = _progressCoordinator.GetUiProgress();
                if (uiProgress != null) UpdateMonitorWithSoftwareUpdateProgress(uiProgress);

                // Developer monitoring receives the raw progress, not the combined value.
                UpdateMonitorWithSoftwareUpdateProgressForDevelopers(progress);

                // When the update reports that BLE scanning may resume, background connecting is
                // unpaused here, ahead of the retry run's finally block.
                if (progress.ShouldEnableBLEScanIfDisabled)
                {
                    _logger.Info($"Product: Update state: {progress.CurrentSoftwareUpdateState}, re-enabling BLE scan");
                    _connectOnLaunchManager.PauseConnectInTheBackground = false;

                    await _productDiscoveryManager.StartBleDiscoveryIfNeededAsync();
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to publish SW update progress");
            }
        }

        /// <summary>
        /// Case counterpart of the earbud callback; it differs only in feeding the coordinator's
        /// case side and in its log text.
        /// </summary>
        private async void PublishCaseSoftwareUpdateProgress(SoftwareUpdateProgress? progress)
        {
            try
            {
                _progressCoordinator.OnCaseProgress(progress);
                var uiProgress = _progressCoordinator.GetUiProgress();
                if (uiProgress != null) UpdateMonitorWithSoftwareUpdateProgress(uiProgress);

                UpdateMonitorWithSoftwareUpdateProgressForDevelopers(progress);

                if (progress.ShouldEnableBLEScanIfDisabled)
                {
                    _logger.Info($"Case: Update state: {progress.CurrentSoftwareUpdateState}, re-enabling BLE scan");
                    _connectOnLaunchManager.PauseConnectInTheBackground = false;

                    await _productDiscoveryManager.StartBleDiscoveryIfNeededAsync();
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to publish case SW update progress");
            }
        }

        /// <summary>
        /// Sets the OTA flag on the product's keep-alive manager and on its case's manager, each
        /// only where that manager reports support; products that are not Syrotec products are left
        /// alone.
        /// </summary>
        private void ChangeKeepAliveStatusIfPossible(IProduct product, bool isDoingOta)
        {
            if (product is ISyrotecProduct productWithOtaSupport)
            {
                // If IsSupported is false, the flag is left unchanged.
                if (productWithOtaSupport is { SyrotecKeepAliveManager.IsSupported: true })
                {
                    productWithOtaSupport.SyrotecKeepAliveManager.IsDoingOTA = isDoingOta;
                }

                // The property pattern fails if the case manager, its product case or that case's
                // keep-alive manager is null, so the assignment runs only when the whole chain
                // exists and reports support.
                if (productWithOtaSupport is { SyrotecProductCaseManager.ProductCase.KeepAliveManager.IsSupported: true })
                {
                    productWithOtaSupport.SyrotecProductCaseManager.ProductCase.KeepAliveManager.IsDoingOTA = isDoingOta;
                }
            }
        }

        /// <summary>
        /// Sets ErrorMessage only for the lost-connection and no-internet exception types, leaving
        /// any earlier message in place for other types, and then always throws a
        /// SetupTaskException wrapping the exception.
        /// </summary>
        private void ShowSetupErrorScreen(Exception lastException, string displayName)
        {
            if (lastException is OTALostBluetoothConnectionException)
            {
                ErrorMessage =
                    SetupErrorMessageFactory.OTAErrorMessagesFactory.ConstructOTALostConnectionMessage(displayName);
            }

            if (lastException is OTANoInternetConnectivityException)
            {
                ErrorMessage =
                    SetupErrorMessageFactory.OTAErrorMessagesFactory
                        .ConstructOTANoInternetConnectivityNotificationMessage();
            }

            throw new SetupTaskException("Failed to update bluetooth product, ex:", lastException);
        }
        #endregion
    }
}
