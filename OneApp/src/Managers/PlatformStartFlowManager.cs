/*
 * Android start-up step for the platform: BootstrapPlatform does one thing, which is to initialize
 * the injected push notification permission manager.
 */
using OneApp.SharedPlatforms.Interfaces.Permissions.SpecificPermissions;

namespace OneApp.Managers;

public class PlatformStartFlowManager : IPlatformStartFlowManager
{
    private readonly IPushNotificationPermissionManager _pushNotificationPermissionManager;

    public PlatformStartFlowManager(IPushNotificationPermissionManager pushNotificationPermissionManager)
    {
        _pushNotificationPermissionManager = pushNotificationPermissionManager;
    }

    public void BootstrapPlatform()
    {
        _pushNotificationPermissionManager.Initialize();
    }
}
