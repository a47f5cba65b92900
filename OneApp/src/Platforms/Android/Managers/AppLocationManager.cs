using Android.Content;
using Android.Locations;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.Strings;
using Platform = Microsoft.Maui.ApplicationModel.Platform;

namespace OneApp.Platforms.Android.Managers;

/// <summary>
/// The phone's location and locale on Android. When location is off the user is offered the
/// location settings.
/// </summary>
public class AppLocationManager : LocationManagerBase, IAppLocationManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AppLocationManager));

    private readonly Lazy<IDialogService> _dialogService;
    private readonly Lazy<IExternalAppService> _externalAppService;

    public AppLocationManager(IAppServices appServices, Lazy<IPermissionManager> permissionManager, Lazy<IDialogService> dialogService, Lazy<IExternalAppService> externalAppService)
        : base(appServices, permissionManager)
    {
        _dialogService = dialogService;
        _externalAppService = externalAppService;
    }

    public async Task<AppLocation?> GetCurrentLocationAsync()
    {
        try
        {
            Location location = await Geolocation.Default.GetLastKnownLocationAsync()
                                ?? await Geolocation.Default.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));
            return location == null ? null : new AppLocation(location.Latitude, location.Longitude);
        }
        catch (Exception e)
        {
            _logger.Warn($"No location: {e.Message}");
            return null;
        }
    }

    public string GetLocaleCountry() => Java.Util.Locale.Default.Country;

    /// <summary>
    /// True when the user was prompted because location is off; false when it is on.
    /// </summary>
    public async Task<bool> PromptIfLocationIsOffAsync()
    {
        if (IsLocationEnabled())
        {
            return false;
        }

        if (await _dialogService.Value.ShowPromptAsync(FeatureResources.ProductsDialogLocationDisabled, positiveText: FeatureResources.ProductsDialogLocationSettingsButton))
        {
            _externalAppService.Value.OpenLocationSettings();
        }

        return true;
    }

    protected override bool CheckIsLocationEnabled()
    {
        var locationManager = (LocationManager)Platform.AppContext.GetSystemService(Context.LocationService);
        return locationManager?.IsLocationEnabled ?? false;
    }

    public void Dispose()
    {
    }
}
