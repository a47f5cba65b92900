/*
 * Backs the in-app remote page for one product. The product is resolved from the JabberIdKey
 * navigation parameter. The constructor builds three child view models once, for play controls,
 * header and arrow navigation, from the injected managers. The play controls view model is shared
 * with the header and is loaded and unloaded together with the page. Products whose capabilities
 * report standby support get a standby button that puts the product into standby and reports the
 * outcome as a notification.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.ViewModels.ProductControl.Remote;

namespace OneApp.PageModels.Products.Settings.Remote;
public class InAppRemotePageModel : RemoteBaseViewModel
{
    internal const string JabberIdKey = "JabberIdKey";
    private readonly IProductList _productList;
    private readonly IAppManagers _appManagers;
    private readonly IContinuousCommandManager _continuousCommandManager;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly ISheetManager _sheetManager;
    private bool _shouldIncludeTouchView;

    public InAppRemotePageModel(
        IAppManagers appManagers,
        IContinuousCommandManager continuousCommandManager,
        ITinyMessengerHub tinyMessengerHub,
        ISheetManager sheetManager,
        IProductList productList,
        IFeatureFlagManager featureFlagManager)
    {
        _appManagers = appManagers;
        _continuousCommandManager = continuousCommandManager;
        _tinyMessengerHub = tinyMessengerHub;
        _sheetManager = sheetManager;
        _productList = productList;

        // The play controls instance is created first because the header view model takes it as a
        // constructor argument, so both work on the same object.
        RemotePlayControlsViewModel = new RemotePlayControlsViewModel(_appManagers.ProductManager, _continuousCommandManager);
        RemoteHeaderControlViewModel = new RemoteHeaderControlViewModel(RemotePlayControlsViewModel, _appManagers, _sheetManager, featureFlagManager);
        RemoteArrowNavigationViewModel = new RemoteArrowNavigationViewModel(_appManagers.ProductManager, _tinyMessengerHub, _productList);
    }

    public RemoteArrowNavigationViewModel RemoteArrowNavigationViewModel { get; internal set; }
    public RemoteHeaderControlViewModel RemoteHeaderControlViewModel { get; internal set; }
    private RemotePlayControlsViewModel RemotePlayControlsViewModel { get; set; }
    public MenuInfo? MenuInfo { get; private set; }
    public bool ShouldIncludeTouchView
    {
        get => _shouldIncludeTouchView;
        private set => Set(ref _shouldIncludeTouchView, value);
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // A missing key falls back to an empty string, which then goes through the
        // null-or-whitespace parameter check before the product lookup.
        var jabberId = parameters.GetOrDefaultValue(JabberIdKey, string.Empty);

        jabberId.ThrowIfParameterIsNullOrWhiteSpace(jabberId);
        Product = _productList.ResolveByJabberId(jabberId);

        return base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnLoadAsync()
    {
        // With no resolved product, the child loading and the standby button are skipped, but the
        // base load still runs.
        if (Product == null)
        {
            return base.OnLoadAsync();
        }

        RemotePlayControlsViewModel?.LoadAsync();

        if (Product.FeatureCapabilities?.SupportsStandby == true)
        {
            // Replaces the right navigation items with a list holding only the standby entry,
            // rather than appending to whatever was there.
            RightNavigationItems = [new NavigationItem(ImageType.Standby, new RelayCommand(SetStandBy))];
        }

        return base.OnLoadAsync();
    }

    protected override Task OnUnloadAsync()
    {
        RemotePlayControlsViewModel?.UnloadAsync();

        return base.OnUnloadAsync();
    }

    private async void SetStandBy()
    {
        if (Product == null) return;

        // Rechecks the same capability that OnLoadAsync used when it added the button, before
        // calling the product's standby API.
        if (Product.FeatureCapabilities?.SupportsStandby == true)
        {
            var didStandby = await Product.Power.EnterStandbyAsync();
            // The single success flag selects both the message and the notification type. The
            // product's friendly name is formatted into either message.
            var message = didStandby ? FeatureResources.ProductStandby : FeatureResources.ProductStandbyFailed;
            var notificationType = didStandby ? NotificationType.Success : NotificationType.Error;

            _appManagers.NotificationManager.ShowNotification(new NotificationMessage(message.SafeFormat(Product.FriendlyName), notificationType));
        }
    }
}
