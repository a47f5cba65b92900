/*
 * Asks for location permission during product setup, except on Mac, where the task returns without
 * asking. A refusal is logged. When ThrowSetupExeceptionIfNotGranted is set, the refusal also
 * becomes a setup failure carrying a can't-scan error message; otherwise setup continues without
 * the permission.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Exceptions;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.Utilities.Factories;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks
{
    public class RequestLocationPermissionTask : SetupTask<bool>
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(RequestLocationPermissionTask));
        private readonly CoreDeviceInformation _deviceInformation;
        private readonly IPermissionManager _permissionManager;

        public RequestLocationPermissionTask(CoreDeviceInformation deviceInformation, IPermissionManager permissionManager, IAppLoader appLoader) : base(appLoader)
        {
            _deviceInformation = deviceInformation;
            _permissionManager = permissionManager;
        }

        /// <summary>
        /// When false, a refusal only logs a warning and the task completes normally.
        /// </summary>
        public bool ThrowSetupExeceptionIfNotGranted { get; set; }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext,
            CancellationToken cancellationToken = new System.Threading.CancellationToken())
        {
            // Mac skips the request entirely, so this task never fails there.
            if (_deviceInformation.PlatformType == PlatformType.Mac)
            {
                return;
            }

            var approved = await _permissionManager.TryRequestPermissionIfNeededAsync(PermissionTypesEnum.Location);

            if (!approved.PermissionStatus.IsGranted)
            {
                _logger.Warn("Location permissions was not granted");
                if (ThrowSetupExeceptionIfNotGranted)
                {
                    // ErrorMessage is set before throwing because the executor copies the task's
                    // ErrorMessage onto the SetupTaskException it catches.
                    ErrorMessage = SetupErrorMessageFactory.WifiErrorMessagesFactory.ConstructLegacyProductCantScanMessage(parameters.ProductSetup
                        .DisplayName);
                    
                    throw new SetupTaskException($"Failed to find product of type {parameters.ProductSetup}");
                }
            }
        }
    }
}
