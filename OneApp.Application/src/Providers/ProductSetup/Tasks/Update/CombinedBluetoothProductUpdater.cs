using OneApp.Syrotec.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Software;
using OneApp.Logging;
using OneApp.Core.Models.Common;
using OneApp.SharedPortableAudio.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update
{
    /// <summary>
    /// Describes a product updater capable of updating both Earbuds and the Case of a Bluetooth product
    /// </summary>
    public class CombinedBluetoothProductUpdater
    {
        /// <summary>
        /// Validation messages arrive through this hub, so subscriptions are made once in the
        /// constructor and last as long as the instance.
        /// </summary>
        private readonly ITinyMessengerHub _tinyMessengerHub;
        private readonly Action<SoftwareUpdateProgress> _productProgressChangedCallback;
        private readonly Action<SoftwareUpdateProgress> _productCaseProgressChangedCallback;
        private IProduct? _product;
        /// <summary>
        /// Completed at most once, since TrySetResult ignores later calls, so a single instance
        /// covers one combined update and its reboot.
        /// </summary>
        private readonly TaskCompletionSource<bool> _rebootReadySignal = new();
        private bool _canEarbudProceedWithReboot;
        private bool _canCaseProceedWithReboot;

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CombinedBluetoothProductUpdater));

        public CombinedBluetoothProductUpdater(ITinyMessengerHub tinyMessengerHub,
                                               Action<SoftwareUpdateProgress> productProgressChangedCallback,
                                               Action<SoftwareUpdateProgress> productCaseProgressChangedCallback)
        {
            _tinyMessengerHub = tinyMessengerHub;
            _productProgressChangedCallback = productProgressChangedCallback;
            _productCaseProgressChangedCallback = productCaseProgressChangedCallback;
            SubscribeToMessages();
        }

        public bool IsAbortRequestedTestersOnly { get; private set; }

        /// <summary>
        /// DH14 products count as ready without both validation flags, so for them a single
        /// successful validation message releases the reboot signal.
        /// </summary>
        private bool CanProceedWithReboot =>
            _canEarbudProceedWithReboot && _canCaseProceedWithReboot ||
            _product?.ProductType?.Equals(PortableAudioProductTypeFactory.All.DH14) == true;

        /// <summary>
        /// Must be called before validation messages arrive, otherwise the DH14 check in
        /// CanProceedWithReboot sees no product and both flags are required.
        /// </summary>
        public void PrepareWithProduct(IProduct product)
        {
            _product = product;
        }

        public void ResetIsAbortRequestedTestersOnly()
        {
            IsAbortRequestedTestersOnly = false;
        }

        public async Task<SoftwareUpdateResult> HandleCombinedSyrotecUpdate(string softwareVersionTarget,
                                                                            CancellationToken cancellationToken,
                                                                            ISyrotecProduct syrotecProduct, 
                                                                            bool withAnalytics)
        {
            try
            {
                // Cancelling this source stops the still running update through the linked token
                // when the other side fails, without touching the caller's token.
                var errorCancellationTokenSource = new CancellationTokenSource();
                var linkedSource = CancellationTokenSource.CreateLinkedTokenSource(errorCancellationTokenSource.Token, cancellationToken);
                // This allows running case and earbuds updates in parallel
                var caseUpdateTask = syrotecProduct.SyrotecProductCaseManager.ProductCase
                                                   .SoftwareUpdateManager.RunUpdateProcessAsync(_productCaseProgressChangedCallback,
                                                                                                softwareVersionTarget,
                                                                                                withAnalytics,
                                                                                                linkedSource.Token);
                
                // If SoftwareUpdate is null this task is null, and awaiting it or reading
                // IsFaulted on it throws, so callers must pass a product with software update
                // support.
                var earbudUpdateTask =  syrotecProduct.SoftwareUpdate?.RunUpdateProcessAsync(_productProgressChangedCallback, 
                                                                                                           softwareVersionTarget, 
                                                                                                           withAnalytics, 
                                                                                                           linkedSource.Token);

                /* Earbuds or case may wait for each other to be ready to reboot after their update is completed.
                 * So we need to listen for messages of validation success from both the case and the earbud product.
                 * If validation is a success for both and we are ready to reboot, we send a message to all product update coordinators to proceed with reboot.
                 * If either of them fails, or don't send a message back within 2 hours after ready to reboot, we assume the update failed and don't reboot.*/
                StartListeningForRebootSignalOnANewThread(syrotecProduct, cancellationToken);
                
                // we need the result of the first update to be able to determine if we should continue with the second one
                var result = await Task.WhenAny(caseUpdateTask, earbudUpdateTask);
                // A faulted first task is rethrown as its AggregateException, after the other
                // update has been told to cancel.
                if (result.IsFaulted)
                {
                    _logger.Error($"A sw update failed, isEarbud:{result == earbudUpdateTask}");
                    await errorCancellationTokenSource.CancelAsync();
                    throw result.Exception;
                }

                // Accessing Result is safe here because WhenAny returned this task and it is not
                // faulted; a cancelled task would still throw at this point.
                if (ResultFailed(result))
                {
                    await errorCancellationTokenSource.CancelAsync();
                    return result.Result;
                }
                
                // Whichever side finished first, the other one is awaited, so both outcomes are
                // known before results are combined; a fault from the awaited task propagates
                // here.
                if (result == caseUpdateTask)
                {
                    _logger.Info("Waiting for earbud update to finish");
                    await earbudUpdateTask;
                } 
                else
                {
                    _logger.Info("Waiting for case update to finish");
                    await caseUpdateTask;
                }
                
                if (caseUpdateTask.IsFaulted)
                {
                    _logger.Warn("Case update failed");
                    throw caseUpdateTask.Exception;
                }
                if (earbudUpdateTask.IsFaulted)
                {
                    _logger.Warn("Earbud update failed");
                    throw earbudUpdateTask.Exception;
                }
                // A task that completed as cancelled is reported as Failed instead of throwing.
                if (!caseUpdateTask.IsCompletedSuccessfully)
                {
                    _logger.Info("Non success case update");
                    return SoftwareUpdateResult.Failed;
                }
                var caseResult = caseUpdateTask.Result; //This is not async since caseUpdateTask is completed at this point.
                
                if (!earbudUpdateTask.IsCompletedSuccessfully)
                {
                    _logger.Info("Non success earbud update");
                    return SoftwareUpdateResult.Failed;
                }
                var earbudResult = earbudUpdateTask.Result;
                
                // SuccessOnSecondaryFail passes the first-result check but gives Failed here,
                // because only Success on both sides counts as success overall.
                var combinedResult = (caseResult == SoftwareUpdateResult.Success && earbudResult == SoftwareUpdateResult.Success)
                    ? SoftwareUpdateResult.Success : SoftwareUpdateResult.Failed;
                
                _logger.Info($"Finished combined OTA, result={combinedResult}");
                return combinedResult;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error doing combined OTA");
                throw;
            }
        }
        
        /// <summary>
        /// Used to decide if the sw update has failed.
        /// Only SoftwareUpdateResult.Success and SoftwareUpdateResult.SuccessOnSecondaryFail
        /// are great, everything else is considered a failure.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private bool ResultFailed(Task<SoftwareUpdateResult> result)
        {
            // Any enum value not listed throws, so adding a new SoftwareUpdateResult needs a
            // matching case here.
            return result.Result switch
            {
                SoftwareUpdateResult.Success => false,
                SoftwareUpdateResult.SuccessOnSecondaryFail => false,
                SoftwareUpdateResult.Failed => true,
                SoftwareUpdateResult.Cancelled => true,
                SoftwareUpdateResult.InSafeModeFailed => true,
                SoftwareUpdateResult.TooMuchStrainFailed => true,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
        
        /// <summary>
        /// Runs in the background and is not awaited, so the update flow does not block on reboot
        /// readiness and a timeout only logs a warning.
        /// </summary>
        private void StartListeningForRebootSignalOnANewThread(ISyrotecProduct syrotecProduct, CancellationToken cancellationToken)
        {
            Task.Run((async () =>
            {
                // TimeSpan.FromMinutes (120) is 120 minutes (2 hours)
                var timeoutDuration = TimeSpan.FromMinutes(120); 
                using var timeoutCts = new CancellationTokenSource(timeoutDuration);
                using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(timeoutCts.Token, cancellationToken);
                
                try
                {
                    // Ends on whichever comes first: both validations succeeding, two hours
                    // passing, or caller cancellation; only the first case publishes the proceed
                    // message.
                    await _rebootReadySignal.Task.WaitAsync(linkedCts.Token);
                    SignalFirmwareCoordinatorsToProceed();
                }
                catch (OperationCanceledException ex)
                {
                    // Timeout or cancellation occurred.
                    _logger.Warn(ex, "Reboot readiness signal timed out, throwing timeout exception.");
                }
            }), cancellationToken);
        }

        /// <summary>
        /// Subscribes to messages from either the case or the earbuds, and waits for update validation to complete.
        /// This is needed to know when they are ready to reboot, and also check if there is a fail during validation.
        /// </summary>
        private void SubscribeToMessages()
        {
            // Validation messages are not matched to a particular update; any success message of
            // this type sets the flag for this instance.
            _tinyMessengerHub.Subscribe<SyrotecProductValidationCompletedMessage>(message =>
            {
                _logger.Info($"Received earbud validation completed message. IsSuccessful: {message.IsSuccessful}");
                // A failed validation leaves the flag false, so the reboot signal never completes
                // and the listener eventually times out.
                if (message.IsSuccessful)
                {
                    _canEarbudProceedWithReboot = true;
                    CheckRebootReadiness(); // After ready to reboot
                }
            });
            
            // Only sets a flag for callers to read; the update itself is not cancelled here.
            _tinyMessengerHub.Subscribe<AbortSoftwareUpdateMessage_TestersOnly>(OnAbortRequestedTestersOnly);
            
            _tinyMessengerHub.Subscribe<SyrotecCaseProductValidationCompletedMessage>(message =>
            {
                _logger.Info($"Received case validation completed message. IsSuccessful: {message.IsSuccessful}");
                if (message.IsSuccessful)
                {
                    _canCaseProceedWithReboot = true;
                    CheckRebootReadiness(); // After ready to reboot
                }
            });
        }

        private void OnAbortRequestedTestersOnly(AbortSoftwareUpdateMessage_TestersOnly message)
        {
            IsAbortRequestedTestersOnly = true;
        }

        private void SignalFirmwareCoordinatorsToProceed()
        {
            _logger.Info($"_canCaseProceedWithReboot: {_canCaseProceedWithReboot} && _canEarbudProceedWithReboot: {_canEarbudProceedWithReboot}");
            // Carries CanProceedWithReboot read again at publish time rather than the value stored
            // in the signal.
            _tinyMessengerHub.Publish(new ProceedWithRebootMessage(this, CanProceedWithReboot));
        }

        private void CheckRebootReadiness()
        {
            // Only a true result is ever stored, so the waiting listener never sees false.
            if (CanProceedWithReboot)
            {
                _rebootReadySignal.TrySetResult(CanProceedWithReboot);
            }
        }
    }
}
