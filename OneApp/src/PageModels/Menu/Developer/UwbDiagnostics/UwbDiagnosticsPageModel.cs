/*
 * Developer page model for UWB diagnostics across the app's product list. On load, each
 * UWB-capable product gets an item view model, added at once, whose enabled state is then filled
 * in by a background query. Start and Stop connect or delete UWB sessions for the listed products
 * when the device supports UWB, and otherwise show a notification. Bring-sound-to-me runs the
 * sweet spot manager for enabled primary products that have a stereo pair among the enabled items,
 * and the directivity commands set all UWB products to wide or narrow at once; exceptions in these
 * paths are swallowed.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Uwb;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Layouts.Archetypes.Base;
using OneApp.ViewModels.Developer.UwbDiagnostics;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.Core.Models.Product.Configurations;

namespace OneApp.PageModels.Menu.Developer.UwbDiagnostics;

public class UwbDiagnosticsPageModel : ContentArchetypeViewModel
{
    private readonly IUltraWideBandManager _uwbManager;
    private readonly ISweetSpotManager _sweetSpotManager;
    private readonly IAppManagers _appManagers;

    public UwbDiagnosticsPageModel(
        IUltraWideBandManager uwbManager,
        ISweetSpotManager sweetSpotManager,
        IAppManagers appManagers)
    {
        _uwbManager = uwbManager;
        _sweetSpotManager = sweetSpotManager;
        _appManagers = appManagers;

        StartCommand = new RelayCommand(StartUwb);
        StopCommand = new RelayCommand(StopUwb);
        BringSoundToMeCommand = new RelayCommand(BringSoundToMeAsync);
        OmniCommand = new RelayCommand(SetOmniAsync);
        FrontCommand = new RelayCommand(SetFrontAsync);

        UwbItemsViewModel = [];
        PageTitle = "UWB Diagnostics";
    }

    public RelayCommand StartCommand { get; }

    public RelayCommand StopCommand { get; }

    public RelayCommand BringSoundToMeCommand { get; }

    public RelayCommand OmniCommand { get; }

    public RelayCommand FrontCommand { get; }

    public string StartText => "Start";

    public string StopText => "Stop";

    public string BringSoundToMeText => "Bring sound to me";

    public string OmniText => "Omni/Wide";

    public string FrontText => "Front/Narrow";

    public ObservableCollection<UwbDiagnosticsItemViewModel> UwbItemsViewModel { get; }

    protected override Task OnDerivedLoadAsync()
    {
        // Each product is added by a non-blocking background task, so load returns without waiting
        // for any enabled-state query.
        UwbProducts().ForEach(p => BackgroundTask.RunNonBlocking(AddProductAsync(p)));
        return base.OnDerivedLoadAsync();
    }

    private void StartUwb()
    {
        if (!_uwbManager.IsUwbSupported)
        {
            _appManagers.NotificationManager.ShowNotification(new NotificationMessage("UWB not supported on device"));
            return;
        }

        // Start passes every product in the list, not only those selected by UwbProducts.
        BackgroundTask.RunNonBlocking(_uwbManager.ConnectToUwbProductsAsync(_appManagers.ProductList.Products.OfType<IProduct>()));
    }

    private void StopUwb()
    {
        if (!_uwbManager.IsUwbSupported)
        {
            _appManagers.NotificationManager.ShowNotification(new NotificationMessage("UWB not supported on device"));
            return;
        }

        BackgroundTask.RunNonBlocking(_uwbManager.DeleteActiveSessionsAsync(_appManagers.ProductList.Products.OfType<IProduct>()));
    }

    private async void BringSoundToMeAsync()
    {
        // This query is lazy, so it is re-enumerated for each stereo pair lookup and reflects
        // IsEnabled at that moment.
        var products = UwbItemsViewModel.Where(p => p.IsEnabled).Select(p => p.Product);
        var primaryProducts = products.Where(p => p.ProductInfo?.IsPrimary == true);
        // Example: enabled items A (primary) and B, where B pairs with A, give one call for A; a
        // primary with no enabled pair is skipped.
        foreach (var product in primaryProducts.Where(p => p.FindStereoPair(products) is not null))
        {
            try
            {
                // The try is per product, so one failure does not stop the others; a failed
                // product shows no notification.
                var (result, sweetSpot, limits) = await _sweetSpotManager.BringSoundToMeAsync(product);
                _appManagers.NotificationManager.ShowNotification(result.ToNotificationMessage(sweetSpot, limits));
            }
            catch (Exception) { }
        }
    }

    private async void SetOmniAsync()
    {
        await SetDirectivityAsync(DirectivityState.Wide);
    }

    private async void SetFrontAsync()
    {
        await SetDirectivityAsync(DirectivityState.Narrow);
    }

    private async Task SetDirectivityAsync(DirectivityState state)
    {
        // All products are set at once; if any one fails, the awaited task faults, and that
        // fault is caught here so it does not leave the async void caller.
        try
        {
            // Directivity applies to all UWB products, whether or not their item is enabled.
            await Task.WhenAll(UwbProducts().Select(p => p.Directivity.SetDirectivityAsync(state)));
        }
        catch (Exception) { }
    }

    private async Task AddProductAsync(IProduct product)
    {
        try
        {
            var item = new UwbDiagnosticsItemViewModel(product, false);
            // The item joins the list before its enabled state is known and updates when the query
            // returns.
            UwbItemsViewModel.Add(item);

            var enabled = await product.Uwb.GetUwbEnabledAsync();
            // A null answer from the product counts as disabled.
            item.IsEnabled = enabled ?? false;
        }
        catch (Exception) { }
    }

    /// <summary>
    /// The same filtered set drives both loading the items and setting directivity.
    /// </summary>
    private IEnumerable<IProduct> UwbProducts() => _appManagers.ProductList.Products.OfType<IProduct>().UwbProducts();
}
