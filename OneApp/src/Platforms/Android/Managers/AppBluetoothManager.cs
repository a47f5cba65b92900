using OneApp.Application.Managers;
using OneApp.Core.Interfaces.Managers.Bluetooth;
using OneApp.Core.Interfaces.Services;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.Strings;

namespace OneApp.Platforms.Android.Managers;

/// <summary>
/// The phone's Bluetooth on Android. When Bluetooth is off the user is offered the Bluetooth
/// settings, since Android lets the app only ask, not switch it on.
/// </summary>
public class AppBluetoothManager : BluetoothManagerBase, IBluetoothManager
{
    private readonly Lazy<IExternalAppService> _externalAppService;

    public AppBluetoothManager(Lazy<IPermissionManager> permissionManager, Lazy<IDialogService> dialogService, Lazy<IExternalAppService> externalAppService)
        : base(permissionManager, dialogService)
    {
        _externalAppService = externalAppService;
    }

    /// <summary>
    /// True when the user was prompted, because Bluetooth is off or missing; false when it is on.
    /// </summary>
    public async Task<bool> PromptIfBluetoothIsOffOrNotSupportedAsync()
    {
        if (!IsBLESupportedOnDevice)
        {
            await InformUserBluetoothIsNotSupportedAsync();
            return true;
        }

        if (IsBluetoothTurnedOn)
        {
            return false;
        }

        if (await Dialog.ShowPromptAsync(FeatureResources.DialogOpenSettingsToEnableBluetoothText, FeatureResources.DialogOpenSettingsToEnableBluetoothTitle))
        {
            _externalAppService.Value.OpenBluetoothSettings();
        }

        return true;
    }

    public void Dispose()
    {
    }
}
