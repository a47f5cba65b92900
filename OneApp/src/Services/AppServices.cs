/*
 * Gathers the app's shared services behind one object, each injected as a Lazy wrapper and exposed
 * through a property that reads the wrapper's Value. A service is built only when its property is
 * first read, and later reads return the instance that Lazy cached. Building AppServices itself
 * creates none of the services.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.DeviceInfo;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using INavigationService = OneApp.Core.Interfaces.INavigationService;

namespace OneApp.Services;

public class AppServices : IAppServices
{
    /// <summary>
    /// The fields keep the Lazy wrappers rather than the services, so the cost of building a
    /// service is deferred until its property is first used.
    /// </summary>
    private readonly Lazy<INavigationService> _navigation;
    private readonly Lazy<INotificationManager> _notification;
    private readonly Lazy<IDialogService> _dialog;
    private readonly Lazy<IStorageService> _storage;
    private readonly Lazy<CoreDeviceInformation> _deviceInformation;
    private readonly Lazy<IExternalAppService> _externalAppService;
    private readonly Lazy<IAppEssentialsService> _appEssentials;
    private readonly Lazy<IProductLocator> _productLocator;
    private readonly Lazy<IDeviceService> _deviceService;
    private readonly Lazy<INetworkService> _networkService;

    /// <summary>
    /// Only stores the wrappers and never reads Value, since reading one here would force that
    /// service to be built as soon as AppServices is.
    /// </summary>
    public AppServices(
        Lazy<INavigationService> navigation,
        Lazy<INotificationManager> notification,
        Lazy<IDialogService> dialog,
        Lazy<IStorageService> storage,
        Lazy<CoreDeviceInformation> deviceInformation,
        Lazy<IExternalAppService> externalAppService,
        Lazy<IAppEssentialsService> appEssentials,
        Lazy<IProductLocator> productLocator,
        Lazy<IDeviceService> deviceService,
        Lazy<INetworkService> networkService)
    {
        _navigation = navigation;
        _notification = notification;
        _dialog = dialog;
        _storage = storage;
        _deviceInformation = deviceInformation;
        _externalAppService = externalAppService;
        _appEssentials = appEssentials;
        _productLocator = productLocator;
        _deviceService = deviceService;
        _networkService = networkService;
    }

    /// <summary>
    /// Each getter reads Value, so an exception thrown while creating a service surfaces at the
    /// caller of that property, not at construction.
    /// </summary>
    public INavigationService Navigation => _navigation.Value;
    public INotificationManager Notification => _notification.Value;
    public IDialogService Dialog => _dialog.Value;
    public IStorageService Storage => _storage.Value;
    public CoreDeviceInformation DeviceInformation => _deviceInformation.Value;
    public IExternalAppService ExternalApp => _externalAppService.Value;
    public IAppEssentialsService AppEssentials => _appEssentials.Value;
    public IProductLocator ProductLocator => _productLocator.Value;
    public IDeviceService DeviceService => _deviceService.Value;
    public INetworkService Network => _networkService.Value;
}
