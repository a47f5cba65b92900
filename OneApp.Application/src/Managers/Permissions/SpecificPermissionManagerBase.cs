/*
 * Abstract base for a manager that handles one permission kind. The derived class supplies the
 * type, the status query and the actual request. The base decides whether a request may go ahead
 * and tracks whether the user was asked this session. That flag is cleared whenever a signed-out
 * message arrives on the messenger hub, so each signed-in session can prompt again.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.DeviceInfo;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;
namespace OneApp.Application.Managers.Permissions
{
    public abstract class SpecificPermissionManagerBase : ISpecificPermissionManager
    {
        public abstract PermissionTypesEnum PermissionType { get; }

        public bool HasAskedUserInSession { get; private set; } = false;
        protected bool IsSupported { get; }

        public SpecificPermissionManagerBase(ITinyMessengerHub messengerHub,
                                             CoreDeviceInformation deviceInformation)
        {
            // Reading the abstract PermissionType here runs the derived override before the
            // derived constructor body. That override must not depend on fields the derived
            // constructor sets.
            PermissionSpecs permissionSpecs = PermissionSpecs.GetPermissionSpecs(PermissionType, deviceInformation);
            IsSupported = permissionSpecs.DoesPlatformNeedPermission;

            // Reset the session state on sign out.
            messengerHub.Subscribe<Core.Models.Messaging.SignedOutMessage>(_ => OnSignedOut());
        }

        /// <summary>
        /// Returns false without requesting when the permission is unsupported or already granted,
        /// so false does not mean denied. The first call in a session always requests. Later calls
        /// request again only when Android asks to show a rationale, or when iOS has not explicitly
        /// denied.
        /// </summary>
        public async Task<bool> RequestPermissionIfNeededAsync()
        {
            if (IsSupported)
            {
                AppPermissionStatus permissionStatus = await GetPermissionStatusAsync();
                if (!permissionStatus.IsGranted)
                {
                    if (HasAskedUserInSession == false)
                    {
                        // The flag is set before awaiting the request, so it stays true even if
                        // the request fails or throws.
                        HasAskedUserInSession = true;
                        return await TryRequestPermissionAsync();
                    }
                    else
                    {
                        if (permissionStatus.OnlyAndroid_ShouldShowRationale)
                        {
                            // Explicitly ask after having it denied once.
                            return await TryRequestPermissionAsync();
                        }

                        // On iOS, ask again unless it has been explicitly denied.
                        if (!permissionStatus.OnlyiOS_IsDeterminedAndDenied)
                        {
                            return await TryRequestPermissionAsync();
                        }
                    }
                }
            }

            return false;
        }

        protected abstract Task<AppPermissionStatus> GetPermissionStatusAsync();
        protected abstract Task<bool> TryRequestPermissionAsync();

        private void OnSignedOut()
        {
            HasAskedUserInSession = false;
        }

    }
}
