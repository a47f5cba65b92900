/*
 * Routes permission checks and requests for five permission kinds (Bluetooth, location, local
 * media, push notifications, local network) to a lazily created manager per kind.
 * GetPermissionStateAsync joins three things into one PermissionState: the manager's current
 * status, its "asked this session" flag and the platform specs. TryRequestPermissionIfNeededAsync
 * reads that state, decides whether a prompt is allowed, asks the specific manager to request,
 * then reads the state again. The class also forwards Android permission results and event
 * subscriptions straight to the specific managers, and builds its own prompter and permission-info
 * storage from injected services.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Managers;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Interfaces.Permissions.SpecificPermissions;
using OneApp.SharedPlatforms.Managers.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;

namespace OneApp.Application.Managers.Permissions
{
    public class PermissionManager : IPermissionManager
    {
        /// <summary>
        /// Each specific manager is created on first use of its matching private property.
        /// Subscribing to an event below, or forwarding an Android result, creates the managers
        /// involved.
        /// </summary>
        private readonly Lazy<ILocationPermissionManager> _locationPermissionManager;
        private readonly Lazy<IBluetoothPermissionManager> _bluetoothPermissionManager;
        private readonly Lazy<ILocalMediaPermissionManager> _localMediaPermissionManager;
        private readonly Lazy<IPushNotificationPermissionManager> _pushNotificationPermissionManager;
        private readonly Lazy<ILocalNetworkPermissionManager> _localNetworkPermissionManager;

        private readonly IAppServices _appServices;
        private readonly CoreDeviceInformation _deviceInformation;
        /// <summary>
        /// Built in the constructor rather than injected. Only
        /// ExplicitDisplayInfoForDeniedPermissionAsync uses it.
        /// </summary>
        private readonly PermissionsDeniedPrompter _permissionsDeniedPrompter;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PermissionManager));

        public PermissionManager(Lazy<ILocationPermissionManager> locationPermissionManager,
                                 Lazy<IBluetoothPermissionManager> bluetoothPermissionManager,
                                 Lazy<ILocalMediaPermissionManager> localMediaPermissionManager,
                                 Lazy<IPushNotificationPermissionManager> pushNotificationPermissionManager,
                                 Lazy<ILocalNetworkPermissionManager> localNetworkPermissionManager,
                                 Lazy<IExternalAppService> externalService,
                                 Lazy<IStorageService> storageService,
                                 IAppServices appServices,
                                 CoreDeviceInformation deviceInformation)
        {
            _locationPermissionManager = locationPermissionManager;
            _bluetoothPermissionManager = bluetoothPermissionManager;
            _localMediaPermissionManager = localMediaPermissionManager;
            _pushNotificationPermissionManager = pushNotificationPermissionManager;
            _localNetworkPermissionManager = localNetworkPermissionManager;

            _deviceInformation = deviceInformation;
            _appServices = appServices;

            _permissionsDeniedPrompter = new PermissionsDeniedPrompter(appServices, externalService);
            PermissionInfoStorage = new PermissionInfoStorage(storageService);
        }

        /// <summary>
        /// The accessors forward handlers directly onto the Bluetooth manager's event, so removing
        /// a handler must go through this same event to detach it there.
        /// </summary>
        public event EventHandler AndroidOnly_BluetoothPermissionsChanged
        {
            add => BluetoothPermissionManager.AndroidOnly_PermissionChanged += value;
            remove => BluetoothPermissionManager.AndroidOnly_PermissionChanged -= value;
        }

        public event EventHandler LocationPermissionChanged
        {
            add => LocationPermissionManager.PermissionUpdated += value;
            remove => LocationPermissionManager.PermissionUpdated -= value;
        }

        public PermissionInfoStorage PermissionInfoStorage { get; }

        private ILocationPermissionManager LocationPermissionManager => _locationPermissionManager.Value;
        private IBluetoothPermissionManager BluetoothPermissionManager => _bluetoothPermissionManager.Value;
        private ILocalMediaPermissionManager LocalMediaPermissionManager => _localMediaPermissionManager.Value;
        private IPushNotificationPermissionManager PushNotificationPermissionManager => _pushNotificationPermissionManager.Value;
        private ILocalNetworkPermissionManager LocalNetworkPermissionManager => _localNetworkPermissionManager.Value;

        /// <summary>
        /// When the permission is not granted, the method returns without prompting in three cases:
        /// the platform does not need it, the system requests it at start-up, or it was already
        /// asked this session. On iOS, the last case still prompts unless the user has explicitly
        /// denied. Trace on Android, asked once already and not granted: shouldAsk is false, so the
        /// current state is returned unchanged. Trace on iOS, asked once but not yet determined:
        /// shouldAsk becomes true and a request is made.
        /// </summary>
        public async Task<PermissionState> TryRequestPermissionIfNeededAsync(PermissionTypesEnum permissionType)
        {
            // Setup.
            await DeveloperOnlyPrintOutAllPermissionsAsync(permissionType, isBeforeRequest: true);
            // When this status is already granted, the whole request block is skipped, and only
            // the "After" debug dump runs before returning.
            PermissionState currentPermissionState = await GetPermissionStateAsync(permissionType);
            if (!currentPermissionState.PermissionStatus.IsGranted)
            {
                // The platform doesn't need this permission, so there is nothing to ask for.
                if (!currentPermissionState.PermissionSpecs.DoesPlatformNeedPermission)
                {
                    return currentPermissionState;
                }

                // HACK: this is a places where we don't need to ask, just let it be.
                // ie, iOS Notifications are requested on start-up, so don't ask the system again.
                if (currentPermissionState.PermissionSpecs.IsRequestedByTheSystemOnStart)
                {
                    return currentPermissionState;
                }

                // HACK: don't ask the user twice for the same permission during a session.
                var shouldAsk = !currentPermissionState.HasAskedPermissionInCurrentUserSession;
                // iOS edge-case. Ask again as long as the user hasn't explicitly denied the permission.
                if (_deviceInformation.PlatformType is PlatformType.iOS)
                {
                    // The OR only widens the condition: on iOS, a permission already asked this
                    // session is asked again as long as it is not explicitly denied.
                    shouldAsk = shouldAsk || !currentPermissionState.PermissionStatus.OnlyiOS_IsDeterminedAndDenied;
                }

                if (!shouldAsk)
                {
                    _logger.Info($"Has already asked for {permissionType} in this session - won't ask again.");
                    return currentPermissionState;
                }

                // The specific manager applies its own session and rationale checks, so this call
                // may return false without showing any system prompt.
                PermissionRequestResult permissionRequestResult = await RequestPermissionAsync(permissionType);
                PrintPermissionRequestResult(permissionType, permissionRequestResult);

                // Refetch current state now the permissions are requested.
                currentPermissionState = await GetPermissionStateAsync(permissionType);
            }

            await DeveloperOnlyPrintOutAllPermissionsAsync(permissionType, isBeforeRequest: false);

            return currentPermissionState;
        }

        /// <summary>
        /// Status, the session flag and the specs are read separately and are not taken at one
        /// instant. An unknown permission type throws from GetPermissionStatusAsync before anything
        /// else runs.
        /// </summary>
        public async Task<PermissionState> GetPermissionStateAsync(PermissionTypesEnum permissionType)
        {
            AppPermissionStatus permissionStatus = await GetPermissionStatusAsync(permissionType);
            bool hasAskedPermissionInCurrentUserSession = HasAskedAlreadyUserInSession(permissionType);
            PermissionSpecs permissionSpecs = PermissionSpecs.GetPermissionSpecs(permissionType, _deviceInformation);

            // Hack: always report that they are "granted" when not running on a real device.
            if (!_appServices.DeviceService.IsRealDevice)
            {
                return new PermissionState(permissionType,
                                           AppPermissionStatus.CreateIOSStatus(isGranted: true, isDeterminedAndDenied: false),
                                           hasAskedPermissionInCurrentUserSession: true,
                                           permissionSpecs);
            }

            return new PermissionState(permissionType, permissionStatus, hasAskedPermissionInCurrentUserSession, permissionSpecs);
        }

        /// <summary>
        /// Only the Bluetooth, location and push-notification managers receive Android results. The
        /// local media and local network managers do not.
        /// </summary>
        public void AndroidOnly_OnRequestPermissionsResult(AndroidPermissionResultBlock permissionResult)
        {
            BluetoothPermissionManager.AndroidOnly_OnRequestPermissionsResult(permissionResult);
            LocationPermissionManager.AndroidOnly_OnRequestPermissionsResult(permissionResult);
            PushNotificationPermissionManager.AndroidOnly_OnRequestPermissionsResult(permissionResult);
        }

        public AppPermissionStatus IOSOnly_GetLocalMediaPermissionStatus()
        {
            return LocalMediaPermissionManager.PermissionStatus;
        }

        public AppPermissionStatus GetLocationPermissionStatus()
        {
            return LocationPermissionManager.GetLocationPermissionStatus();
        }

        public async Task ExplicitDisplayInfoForDeniedPermissionAsync(PermissionState currentPermissionState)
        {
            await _permissionsDeniedPrompter.DisplayPermissionPromptWhenDeniedIfNeededAsync(currentPermissionState);
        }


        /// <summary>
        /// Push notification and local network status are the only asynchronous lookups. Any type
        /// outside the five cases throws here.
        /// </summary>
        private async Task<AppPermissionStatus> GetPermissionStatusAsync(PermissionTypesEnum permissionType)
        {
            switch (permissionType)
            {
                case PermissionTypesEnum.Bluetooth:
                    return BluetoothPermissionManager.GetBluetoothPermissionStatus();
                case PermissionTypesEnum.Location:
                    return LocationPermissionManager.GetLocationPermissionStatus();
                case PermissionTypesEnum.LocalMedia:
                    return IOSOnly_GetLocalMediaPermissionStatus();
                case PermissionTypesEnum.PushNotifications:
                    return await PushNotificationPermissionManager.GetPermissionBeenAuthorizedAsync();
                case PermissionTypesEnum.LocalNetwork:
                    return await LocalNetworkPermissionManager.GetPermissionBeenAuthorizedAsync();
                default:
                    throw new Exception($"No permissions logic implemented for permission [{permissionType}]");
            }
        }

        /// <summary>
        /// Unlike the status lookup, an unmapped type here yields false instead of throwing.
        /// </summary>
        private bool HasAskedAlreadyUserInSession(PermissionTypesEnum permissionType)
        {
            switch (permissionType)
            {
                case PermissionTypesEnum.Bluetooth:
                    return BluetoothPermissionManager.HasAskedUserInSession;
                case PermissionTypesEnum.Location:
                    return LocationPermissionManager.HasAskedUserInSession;
                case PermissionTypesEnum.LocalMedia:
                    return LocalMediaPermissionManager.HasAskedUserInSession;
                case PermissionTypesEnum.PushNotifications:
                    return PushNotificationPermissionManager.HasAskedUserInSession;
                case PermissionTypesEnum.LocalNetwork:
                    return LocalNetworkPermissionManager.HasAskedUserInSession;
                default:
                    return false;
            }
        }

        /// <summary>
        /// If no manager maps to the type, a not-granted result is returned and nothing is
        /// requested.
        /// </summary>
        private async Task<PermissionRequestResult> RequestPermissionAsync(PermissionTypesEnum permissionType)
        {
            ISpecificPermissionManager permissionManager = GetManagerForPermissionType(permissionType);
            if (permissionManager is not null)
            {
                bool isGranted = await permissionManager.RequestPermissionIfNeededAsync();
                return new PermissionRequestResult(isGranted);
            }
            else
            {
                // Not needed
                return new PermissionRequestResult(isPermissionGranted: false);
            }
        }

        /// <summary>
        /// Uses the same five-way mapping as the two lookups above. It returns null for any other
        /// type, and RequestPermissionAsync relies on that null.
        /// </summary>
        private ISpecificPermissionManager GetManagerForPermissionType(PermissionTypesEnum permissionType)
        {
            ISpecificPermissionManager permissionManager;
            switch (permissionType)
            {
                case PermissionTypesEnum.Bluetooth:
                    permissionManager = BluetoothPermissionManager;
                    break;
                case PermissionTypesEnum.Location:
                    permissionManager = LocationPermissionManager;
                    break;
                case PermissionTypesEnum.LocalMedia:
                    permissionManager = LocalMediaPermissionManager;
                    break;
                case PermissionTypesEnum.PushNotifications:
                    permissionManager = PushNotificationPermissionManager;
                    break;
                case PermissionTypesEnum.LocalNetwork:
                    permissionManager = LocalNetworkPermissionManager;
                    break;
                default:
                    permissionManager = null;
                    break;
            }

            return permissionManager;
        }

        private void PrintPermissionRequestResult(PermissionTypesEnum permissionType, PermissionRequestResult requestResult)
        {
            _logger.Info($"Permission result:" +
                         $" permission={permissionType}," +
                         $" isGranted={requestResult.IsPermissionGranted}");
        }

        /// <summary>
        /// In internal or debug builds, this dump fetches the full permission state again. So each
        /// TryRequestPermissionIfNeededAsync call does at least two extra state lookups there. The
        /// lambda passed to Debug defers building the text.
        /// </summary>
        private async Task DeveloperOnlyPrintOutAllPermissionsAsync(PermissionTypesEnum currentPermission, bool isBeforeRequest)
        {
            // Only log the permission details in internal or debug builds.
            if (StaticBuildTypeManager.IsInternalOrDebug)
            {
                PermissionState permissionState = await GetPermissionStateAsync(currentPermission);
                var beforeOrAfterText = isBeforeRequest ? "Before" : "After";
                _logger.Debug(() => $"PERMISSION [{currentPermission}]: ({permissionState.PermissionType}) [{beforeOrAfterText}]" +
                                    $"{Environment.NewLine}Needed={permissionState.PermissionSpecs.DoesPlatformNeedPermission}, " +
                                    $"{Environment.NewLine}IsRequestedBySystem={permissionState.PermissionSpecs.IsRequestedByTheSystemOnStart}, " +
                                    $"{Environment.NewLine}IsGranted={permissionState.PermissionStatus.IsGranted}, " +
                                    $"{Environment.NewLine}ShowRationale={permissionState.PermissionStatus.OnlyAndroid_ShouldShowRationale}");

            }
        }

    }
}
