using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;
using OneApp.Dratedex.Interfaces;
using OneApp.Dratedex.Models.Sound;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Update.Base;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Software;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Managers.Session;
using OneApp.Application.SoftwareUpdate.Monitors;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update
{
    public class UpdateProductSoftwareTask : SoftwareUpdateSetupTaskBase
    {
        private readonly IDialogService _dialogService;
        private readonly IJalnoRoShapeManager _jalnoRoShapeManager;
        private readonly ISessionManager _sessionManager;

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(UpdateProductSoftwareTask));

        public UpdateProductSoftwareTask(IDialogService dialogService, IJalnoRoShapeManager jalnoRoShapeManager,
            ISessionManager sessionManager, IAppLoader appLoader, ISoftwareUpdateMonitor softwareUpdateMonitor)
            : base(appLoader, softwareUpdateMonitor)
        {
            _dialogService = dialogService;
            _jalnoRoShapeManager = jalnoRoShapeManager;
            _sessionManager = sessionManager;
        }

        #region Methods
        /// <summary>
        /// With two products, both updates run in parallel and the method returns without updating
        /// a single product.
        /// </summary>
        protected override async Task OnExecuteAsync(SetupParameters parameters,
            SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            parameters.Product.ThrowSetupExceptionIfParameterIsNull(nameof(parameters.Product),
                "Needed parameter was null for UpdateProductSoftwareTask");
            if (parameters.Product != null && parameters.SecondProduct != null)
            {
                try
                {
                    // RunSoftwareUpdateAsync catches its own exceptions, so WhenAll normally
                    // completes even when one product's update fails.
                    await Task.WhenAll(new System.Collections.Generic.List<Task>
                        () { RunSoftwareUpdateAsync(parameters.Product), RunSoftwareUpdateAsync(parameters.SecondProduct) });
                }
                catch (Exception ex)
                {
                    _logger.Debug(() => $"Software update failed for dual set up {ex}");
                    Unfinished.DualSetup.TODO("How to handle sw update failed?");
                }

                return;
            }

            await RunSoftwareUpdateAsync(parameters.Product);
        }

        private async Task RunSoftwareUpdateAsync(IProduct product)
        {
            var productSoftwareUpdateManager = product.SoftwareUpdate;
            UpdateMonitorWithStateOnly(CommonSoftwareUpdateStatesEnum.Checking);
            _logger.Info($"Starting running software update check for {product}");

            try
            {
                // Passes no version target, turns the low battery check on and uses
                // CancellationToken.None, so this update cannot be cancelled from the task's
                // token.
                var updateResult = await productSoftwareUpdateManager.RunUpdateProcessAsync(
                    UpdateMonitorWithSoftwareUpdateProgress, null, true, CancellationToken.None);
                await HandleSoftwareUpdateResultAsync(product, updateResult);
            }
            catch (TaskCanceledException)
            {
                _logger.Info("Cancelled SWupdate flow in UI");
            }
            catch (OperationCanceledException)
            {
                _logger.Info("Cancelled SWupdate flow in UI");
            }
            catch (Exception ex) when (ex is not SetupTaskException)
            {
                _logger.Error(ex, "Faulted during SWUpdate");
            }
            finally
            {
                productSoftwareUpdateManager = null;
            }
        }

        private async Task HandleSoftwareUpdateResultAsync(IProduct product, SoftwareUpdateResult result)
        {
            _logger.Info($"Software update check completed for {product}: {result}.");

            try
            {
                switch (result)
                {
                    case SoftwareUpdateResult.Aborted:
                        // Expected scenario. Tester aborted the sw update before it completed.
                        SkipUpdate();
                        break;

                    case SoftwareUpdateResult.SuccessfullyUpdated:
                        _sessionManager.UpdateSession.RemoveProductFromUpdatableList(product.ProductInfo);
                        await PerformPostSoftwareUpdateStepsAsync(product, false);
                        break;

                    // Each of these results shows the same failure dialog and does not fail the
                    // task.
                    case SoftwareUpdateResult.NoUpdateAvailable:
                    case SoftwareUpdateResult.NotApplicable:
                    case SoftwareUpdateResult.Failed:
                        await PerformPostSoftwareUpdateStepsAsync(product, true);
                        break;

                    default:
                        _logger.Error($"No handling of SWUpdate result: {result}");
                        break;
                }
            }
            catch (Exception ex) when (ex is not SetupTaskException)
            {
                _logger.Error(ex, "Failed while processing update result");
            }
        }
        private void SkipUpdate()
        {

        }

        private async Task PerformPostSoftwareUpdateStepsAsync(IProduct product, bool showFailureDialog)
        {
            if (showFailureDialog)
            {
                _logger.Info("Raising dialog for failed software update");
                await _dialogService.ShowMessageAsync(FeatureResources.ProductSoftwareUpdateFailedMessage);
            }
            else
            {
                await CheckForJalnoRoShapeUpdateFailedAsync(product);
            }
        }

        /// <summary>
        /// After a successful update, a sound wall in Error state sets a retry message and throws,
        /// which fails the setup with that message. A null status is skipped.
        /// </summary>
        private async Task<bool> CheckForJalnoRoShapeUpdateFailedAsync(IProduct product)
        {
            var soundWallInformation = await _jalnoRoShapeManager.ObtainSoundWallStatusAsync(product);
            if (soundWallInformation != null)
            {
                _logger.Info($"JalnoRo shape state read as part of SW upgrade: {soundWallInformation.Status}, {soundWallInformation.ErrorMessage}");

                if (soundWallInformation is { Status: SoundWallStatus.Error })
                {
                    _logger.Warn($"JalnoRo shape SW upgrade succeeded, but the shape is in an error state: {soundWallInformation.Status}: {soundWallInformation.ErrorMessage}");

                    // The sound wall's own error text is inserted into the localized message
                    // format.
                    var errorMessage = string.Format(FeatureResources.ProductSetupErrorJalnoRoShapeError, soundWallInformation.ErrorMessage);
                    ErrorMessage = new ErrorMessageBlock(errorMessage, FeatureResources.ProductSetupErrorJalnoRoShapeErrorRetry);
                    throw new SetupTaskException("JalnoRo Shape setup failed");
                }
            }

            return false;
        }
        #endregion
    }
}
