/*
 * Base for a portable product's automatic on/off settings page. The constructor takes the selected
 * product and throws if it is not an IPortableProduct. Load resets the leave guard, subscribes to
 * reachability changes, runs the subclass load hook, and then checks the connection. Unload
 * unsubscribes and runs the subclass unload hook. The load and unload overrides are sealed, so
 * subclasses work only through those hooks. On a disconnect, the page logs the navigation stack,
 * publishes a lost-connection warning and goes back one page, at most once per load.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Common.Debug;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.AutomaticOnOff;
public abstract class ProductAutoOnOffSettingsPageViewModelBase
    : ContentArchetypeViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductAutoOnOffSettingsPageViewModelBase));

    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly IAppServices _appServices;
    /// <summary>
    /// Guards against leaving the page twice. It is reset on every load.
    /// </summary>
    private bool _hasLeftPage;

    protected ProductAutoOnOffSettingsPageViewModelBase(
        Lazy<ITinyMessengerHub> messengerHub,
        IAppServices appServices,
        IProductManager productManager)
    {
        _messengerHub = messengerHub;
        _appServices = appServices;

        // A null selection and a non-portable product both throw the same exception.
        if (productManager.SelectedProduct is IPortableProduct portableProduct)
        {
            Product = portableProduct;
        }
        else
        {
            throw new NullReferenceException("Product is null");
        }
    }

    public ProductInfo ProductInfo => Product.ProductInfo;
    public bool IsEarbudProduct => Product.IsEarbudProduct();
    protected IPortableProduct Product { get; }

    protected sealed override async Task OnDerivedLoadAsync()
    {
        // Reset before subscribing, so a revisit after an earlier disconnect can leave again.
        _hasLeftPage = false;
        Product.IsReachableChanged += OnIsReachableChanged;

        await OnOnOffPageLoadAsync();

        // Checked after the subclass load because the reachability event only reports changes. A
        // product already disconnected at load, or one that dropped while loading, would otherwise
        // go unnoticed.
        if (!Product.IsConnected)
        {
            HandleProductIsDisconnected();
        }
    }

    protected sealed override Task OnDerivedUnloadAsync()
    {
        Product.IsReachableChanged -= OnIsReachableChanged;

        return OnOnOffPageUnloadAsync();
    }

    /// <summary>
    /// Exceptions are logged and not rethrown, so they never reach the code that raised the event.
    /// </summary>
    private void OnIsReachableChanged(object? sender, ProductEventArgs e)
    {
        try
        {
            if (!Product.IsConnected)
            {
                HandleProductIsDisconnected();
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed handling product disconnected");
        }
    }

    private void HandleProductIsDisconnected()
    {
        // Both the event and the load-time check can call this. Only the first call after a load
        // navigates and publishes the warning.
        if (_hasLeftPage)
        {
            return;
        }

        _hasLeftPage = true;

        // Assumes an application and a main page exist. The page type names are joined with " > "
        // only for the log line.
        List<string> navigationStackNames = Microsoft.Maui.Controls.Application.Current!.MainPage!.Navigation.NavigationStack.Select(page => page.GetType().Name).ToList();
        var result = string.Join(" > ", navigationStackNames);
        _logger.Info("Product disconnected - " + nameof(ProductAutoOnOffSettingsPageViewModelBase) + ", Navigation Stack: " + result);

        _messengerHub.Value.Publish(new NotificationMessage(
            FeatureResources.GeneralLostConnectionToProduct,
            NotificationType.Warning,
            CooldownDuration.Long));

        // Pops exactly one page.
        _appServices.Navigation.GoBack(1);
    }

    protected abstract Task OnOnOffPageLoadAsync();

    protected abstract Task OnOnOffPageUnloadAsync();
}
