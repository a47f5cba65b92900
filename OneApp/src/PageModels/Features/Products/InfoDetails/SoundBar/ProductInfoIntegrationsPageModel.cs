/*
 * Backs a page with a single switch for a product's display integration, starting from whether the
 * product's proxy link type is "LGTV". The product is resolved from a Jabber ID parameter when the
 * view initializes. The switch handler is attached on load and detached on unload, and each toggle
 * is passed to the connected-audio manager, which reports success or failure.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Features.Products.InfoDetails.SoundBar;

public class ProductInfoIntegrationsPageModel : FixedArchetypeModel
{
    public const string ParameterKey = "ParameterKey";
    SwitchActionCellViewModel _switch;
    bool _lgIntegrationEnabled;
    IProduct _product;
    IProductList _productList;
    IConnectedAudioInfoManager _connectedAudioInfoManager;
    INotificationManager _notificationManager;

    public ProductInfoIntegrationsPageModel(IProductList productList, IConnectedAudioInfoManager connectedAudioInfoManager, INotificationManager notificationManager)
    {
        PageTitle = FeatureResources.PageTitleEnableInAppRemote;
        _switch = new SwitchActionCellViewModel(FeatureResources.ProductInfoDisplayIntegrationHeader, false);
        _productList = productList;
        _connectedAudioInfoManager = connectedAudioInfoManager;
        _notificationManager = notificationManager;
    }

    public string SwitchBody => FeatureResources.ProductInfoDisplayIntegrationBody;

    public SwitchActionCellViewModel SwitchButton => _switch;

    protected override Task OnDerivedLoadAsync()
    {
        _switch.ValueChanged += OnSwitchChanged;
        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _switch.ValueChanged -= OnSwitchChanged;
        return base.OnDerivedUnloadAsync();
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var jabberId = parameters[ParameterKey];
        _product = _productList.ResolveByJabberId(jabberId);

        // Set without raising ValueChanged, so showing the current state does not call the
        // manager. A null product or product info compares as not "LGTV" and leaves the switch
        // off.
        _switch.SetValueWithoutInvokingChanges(_product?.ProductInfo?.ProxyLinkType == "LGTV");

        return base.OnViewInitializedAsync(parameters);
    }

    /// <summary>
    /// Fires only for changes made while the page is loaded and not set through
    /// SetValueWithoutInvokingChanges. e is the new switch value.
    /// </summary>
    async void OnSwitchChanged(object sender, bool e)
    {
        var successful = await _connectedAudioInfoManager.CheckPeripheralsAsync(_product, e);
        if (!successful)
        {
            _notificationManager.ShowNotification(new Core.Models.Messaging.NotificationMessage(FeatureResources.ProductInfoDisplayIntegrationErrorMessage, Core.Models.Messaging.NotificationType.Error));
            // On failure the switch is forced back to off, again without re-entering this handler,
            // whichever direction was toggled.
            _switch.SetValueWithoutInvokingChanges(false);
        }
    }
}
