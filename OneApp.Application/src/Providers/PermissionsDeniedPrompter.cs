/*
 * Shows a prompt when Bluetooth permission has been denied, offering to open the app's settings;
 * other permission types do nothing.
 */
using System;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Services;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.Strings;

namespace OneApp.Application.Providers;

public class PermissionsDeniedPrompter
{
    private readonly IAppServices _appServices;
    /// <summary>
    /// Lazy, so the external app service is only resolved when the user confirms the prompt.
    /// </summary>
    private readonly Lazy<IExternalAppService> _externalAppService;
	
    public PermissionsDeniedPrompter(IAppServices appServices, Lazy<IExternalAppService> externalAppService)
	{
        _appServices = appServices;
        _externalAppService = externalAppService;		
	}

    public async Task DisplayPermissionPromptWhenDeniedIfNeededAsync(PermissionState currentPermissionState)
	{
        if (currentPermissionState.PermissionType == PermissionTypesEnum.Bluetooth)
        {
            await DisplayBLEDeniedNotificationAsync();
        }
    }

    private async Task DisplayBLEDeniedNotificationAsync()
	{
        var missingPermissionText = MissingPermissionTextProvider.GetMissingBLEPermissionTextForScanningProducts(_appServices.DeviceInformation);
        // A true result opens the app settings; a false result ends the method without further
        // action.
        if(await _appServices.Dialog.ShowPromptAsync(missingPermissionText, FeatureResources.ProductLocationPermissionNeededDialogTitle, FeatureResources.GeneralGoToSettings, FeatureResources.TroubleshootDialogCancel))
        {
            _externalAppService.Value.OpenAppSettings();
        }
    }
}
