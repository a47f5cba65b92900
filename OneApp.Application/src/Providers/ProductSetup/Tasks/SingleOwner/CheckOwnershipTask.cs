/*
 * Decides whether the setup flow needs a proof-of-ownership step and skips the current component
 * when it does not. IBaldwinProduct products are checked through the helper below, which consults
 * the single-owner capability for the BLE software version and the account's ownership.
 * IPlayProduct products that support proof of ownership are checked by reading it from the
 * product. Any other product never needs the step, so its component is skipped.
 */
using System.Threading;
using System.Threading.Tasks;
using System;
using OneApp.Syrotec;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Logging;
using OneApp.Play.Interfaces;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPlatforms.Models.Ble;
using OneApp.Utilities.Maintenance;

namespace OneApp.Application.Providers.ProductSetup.Tasks.SingleOwner
{
    public class CheckOwnershipTask : SetupTask<bool>
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("CheckOwnershipTask");

        public CheckOwnershipTask(IAppLoader appLoader)
            : base(appLoader)
        {
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            var mustDoOwnerShip = false;
            if (parameters.Product is IBaldwinProduct)
            {
                // If we have the ownership key from when we scanned the code, we do not need POO for this product anymore
                mustDoOwnerShip = await ShouldDoPOOBaldwinOwnershipAsync(parameters);
            }
            else if (parameters.Product is IPlayProduct ppu && ppu.ProofOfOwnership.IsSupported)
            {
                // Ownership is required only when the product reports it does not yet have proof
                // of ownership.
                mustDoOwnerShip = !await ppu.ProofOfOwnership.ReadHasProofOfOwnershipAsync(cancellationToken);
            }

            if (!mustDoOwnerShip)
            {
                Unfinished.Maintenance.TODO("We only skip this component and not other ownership components");
                _logger.Info("Skipping ownership check all together");
                executionContext.SkipCurrentComponent = true;
            }
        }

        /// <summary>
        /// Returns true only when the step must run; every early exit and the end of the method
        /// mean no ownership step.
        /// </summary>
        private async Task<bool> ShouldDoPOOBaldwinOwnershipAsync(SetupParameters parameters)
        {
            var bleObject = parameters.BlePortableAudioProduct;
            // A missing BLE object or an unparseable software version string means the
            // single-owner requirement cannot be evaluated, so no check is done.
            if (!Version.TryParse(bleObject?.SoftwareVersion, out var portableAudioSwVersion))
            {
                return false;
            }

            var productType = parameters.Product?.ProductType;
            var syrotecSetup = productType?.Capabilities.SetupCapabilities;
            // RequiresSingleOwner is a delegate taking the parsed version; a null capability set
            // is treated as not requiring a single owner.
            if (!(syrotecSetup?.RequiresSingleOwner.Invoke(portableAudioSwVersion) ?? false))
            {
                return false;
            }

            if (parameters.Product is IBaldwinProduct baldwinProduct)
            {
                if (!await baldwinProduct.Ownership.CheckIfUserHasOwnershipForProductAsync())
                {
                    // Checking is enabled before returning so the ownership step can run;
                    // CleanUpOwnershipTask switches it off again afterwards.
                    baldwinProduct.Ownership.AreCheckingAllowed = true;
                    _logger.Info("Product requires proof of ownership1");
                    return true;
                }

                // When the user already owns the product, the cloud ownership key is copied onto
                // the product info (or the default value when it has none), and the method falls
                // through to return false.
                parameters.ProductInfo.Key = baldwinProduct.Ownership.CloudOwnershipKey.GetValueOrDefault();
            }
            else if (bleObject is SyrotecPortableAudioProduct syrotecPpuProduct)
            {
                // This is only Ralvinex6, and Ralvinex6 does not have any bluetooth device information as requested to fill in, this will be skipped in the preferences storage
                Unfinished.Maintenance.TODO("We do always have a product at this point, so do we need this?");
                if (syrotecPpuProduct.SetMissingOwnershipPreconditions())
                {
                    _logger.Info("Product requires proof of ownership2");
                    return true;
                }
            }

            return false;
        }
    }
}
