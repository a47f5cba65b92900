/*
 * Determines whether a software update is available for the product being set up and records the
 * outcome in parameters.UpdateStateCheck. The check runs only while that state is still None, so
 * repeated executions do not query again. Paired setups query both products and store the first
 * product's result. Single setups first honor a stored preference that disables updates and then
 * require a product. They then show a progress message and either query the product or mark it
 * NotSupported.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Factories;
using OneApp.Application.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation
{
    public class GetUpdateAvailableInfoTask : SetupTask<bool>
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(GetUpdateAvailableInfoTask));
        
        private readonly IStorageService _storageService;
        /// <summary>
        /// This is the preference key read in CheckForUpdateAvailableAsync. A stored true sets the
        /// state to Disabled without querying the product.
        /// </summary>
        private readonly string _key;
        
        public GetUpdateAvailableInfoTask(IStorageService storageService, IAppLoader appLoader) : base(appLoader)
        {
            _storageService = storageService;
            _key = "DisableSoftwareUpdate";
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            // Any value other than None means an earlier run already recorded a result, so this
            // run only logs.
            if (parameters.UpdateStateCheck == SetupUpdateCheckState.None)
            {
                if (parameters.SetupProductPair != null)
                {
                    await CheckForUpdateAvailableForPairAsync(parameters, executionContext);
                }
                else
                {
                    await CheckForUpdateAvailableAsync(parameters);
                }
            }
            else
            {
                _logger.Info("Already checked the state");
            }
        }

        private async Task CheckForUpdateAvailableForPairAsync(SetupParameters parameters, SetupExecutionContext executionContext)
        {
            // A missing product or missing capabilities make this expression false, which leads to
            // the NotSupported branch.
            if (parameters.Product?.ProductType.Capabilities?.SetupCapabilities.SupportsSoftwareUpdateFromApp ?? false)
            {
                _logger.Info($"Checking for updates...");
                SetupUpdateCheckState updateStateCheckResult1 = await parameters.Product.SoftwareUpdate.CheckForUpdateAvailableAsync();

                SetupUpdateCheckState updateStateCheckResult2 = await parameters.SecondProduct.SoftwareUpdate.CheckForUpdateAvailableAsync();
                _logger.Info($"Update available: {updateStateCheckResult1}");

                // A failure on either product skips the current phase and returns before
                // UpdateStateCheck is assigned. The state stays None, so a later execution of this
                // task checks again.
                if(updateStateCheckResult1 == SetupUpdateCheckState.Failed || updateStateCheckResult2 == SetupUpdateCheckState.Failed)
                {
                    Unfinished.DualSetup.TODO("should continue if failed?");
                    executionContext.SkipCurrentPhase = true;
                    return;
                }

                // When the two states differ, only a warning is logged, and the first product's
                // state is still stored below.
                if(updateStateCheckResult1!= updateStateCheckResult2)
                {
                    Unfinished.DualSetup.TODO("handle if only one have a sw update");
                    _logger.Warn($"Update states differ between products: {updateStateCheckResult1} and {updateStateCheckResult2}");
                }
                
                parameters.UpdateStateCheck = updateStateCheckResult1;
            }
            else
            {
                _logger.Info($"Updates not supported for this product ({parameters.Product.ProductType.DisplayName}). Skipping.");
                parameters.UpdateStateCheck = SetupUpdateCheckState.NotSupported;
            }
        }

        private async Task CheckForUpdateAvailableAsync(SetupParameters parameters)
        {
            // The preference is checked before the product null check, so a disabled preference
            // sets Disabled even when no product is present.
            if (_storageService.LoadPreference(_key, false))
            {
                _logger.Warn("Manually disabled updates during setup");
                parameters.UpdateStateCheck = SetupUpdateCheckState.Disabled;
                return;
            }

            // ErrorMessage is set before throwing. The exception text ends with the product type's
            // display name, which is empty when the product info maps to no type.
            if (parameters.Product == null)
            {
                ErrorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructCaProductNotFound();

                string? append = ProductTypeFactory.GetByProductInfo(parameters.ProductInfo)?.DisplayName;
                throw new SetupTaskException($"Needed parameter was null for {nameof(GetUpdateAvailableInfoTask)} product setup for {append}");
            }

            // The progress message is set only on the single-product path, after the preference
            // and null checks pass.
            ProgressMessage = new MessageBlock(FeatureResources.ProductSetupCheckingForUpdates);

            if (parameters.Product.ProductType.Capabilities.SetupCapabilities.SupportsSoftwareUpdateFromApp)
            {
                _logger.Info($"Checking for updates...");
                SetupUpdateCheckState updateStateCheckResult = await parameters.Product.SoftwareUpdate.CheckForUpdateAvailableAsync();
                _logger.Info($"Update available: {updateStateCheckResult}");
                // The state is stored as returned, including Failed. Unlike the pair path, a
                // failure here does not skip the phase.
                parameters.UpdateStateCheck = updateStateCheckResult;
            }
            else
            {
                _logger.Info($"Updates not supported for this product ({parameters.Product.ProductType.DisplayName}). Skipping.");
                parameters.UpdateStateCheck = SetupUpdateCheckState.NotSupported;
            }
        }
    }
}
