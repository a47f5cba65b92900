/*
 * Drives the edit screen for one home, looked up by the id passed in the navigation parameters.
 * Init fills the name field and two cell lists: products whose serials sit in the home's zones are
 * selected, and products in no home are unselected. Tapping a cell moves it to the other list. On
 * unload, SavingIsNeeded compares the name and the first zone's product ids, and Save writes the
 * new name and order and then refreshes the locations. The top-right button opens a delete
 * confirmation, and a confirmed delete removes the home and navigates back; both save and delete
 * read the _currentLocation set during init.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Location;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.PageModels.Base.Interfaces;
using OneApp.Pages;
using OneApp.Strings;
using OneApp.ViewModels.Cells;
using OneApp.Core.Interfaces;

namespace OneApp.PageModels.Features.Homes;

public class HomesEditPageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// OnViewInitializedAsync reads this key with the dictionary indexer, so navigating here
    /// without it throws KeyNotFoundException.
    /// </summary>
    public const string LocationIdParameterKey = "LocationIdParameterKey";

    /// <summary>
    /// The order of these cells becomes the new product order when Save runs, and cells move
    /// between the two lists only through MoveProductToActiveOrInactiveAsync.
    /// </summary>
    public ObservableCollection<HomesProductActionCellViewModel> SelectedHomesProductActionCells { get; } = [];
    public ObservableCollection<HomesProductActionCellViewModel> UnselectedHomesProductActionCells { get; } = [];

    private readonly IAppManagers _appManagers;
    private readonly IAppServices _appServices;
    private readonly ISheetManager _sheetManager;
    private readonly ITinyMessengerHub _tinyMessengerHub;

    /// <summary>
    /// Set during init and cleared after a successful delete; while it is null, SavingIsNeeded
    /// returns false and DeleteHomeAsync only reports an error.
    /// </summary>
    private LocationItem? _currentLocation;

    private bool _selectedHomesProductActionCellsCanBeReordered;
    private bool _showUnSelectedHomesProductActionCells;

    public HomesEditPageModel(
        IAppManagers appManagers,
        IAppServices appServices,
        ISheetManager sheetManager,
        ITinyMessengerHub tinyMessengerHub)
    {
        NameEditVM = new FormFieldViewModel(new EntryInputViewModel()) { Title = FeatureResources.GeneralName };
        _appManagers = appManagers;
        _appServices = appServices;
        _sheetManager = sheetManager;
        _tinyMessengerHub = tinyMessengerHub;

        // The dots button opens the delete confirmation sheet rather than a menu.
        RightNavigationItems =
        [
            new NavigationItem(
                FontImageEnum.DotsDetails,
                new AsyncRelayCommand(async () => await OpenMoreSheetAsync())),
        ];
    }

    public FormFieldViewModel NameEditVM { get; }

    public bool SelectedHomesProductActionCellsCanBeReordered
    {
        get => _selectedHomesProductActionCellsCanBeReordered;
        set => Set(ref _selectedHomesProductActionCellsCanBeReordered, value);
    }

    public bool ShowUnSelectedHomesProductActionCells
    {
        get => _showUnSelectedHomesProductActionCells;
        set => Set(ref _showUnSelectedHomesProductActionCells, value);
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _currentLocation = _appManagers.DeviceLocationManager.GetDeviceLocation(parameters[LocationIdParameterKey]);
        if (_currentLocation != null)
        {
            NameEditVM.Value = _currentLocation.Name;
            PageTitle = FeatureResources.HomesEdit;

            // Flattens the serials of every zone, skipping null zones, null serial lists and null
            // serials; a null Zones list yields null, which the loop below treats as empty.
            var products = _currentLocation.Zones
                ?.Where(z => z?.ProductSerials != null)
                .SelectMany(z => z.ProductSerials)
                .Where(s => s != null)
                .ToList();

            var resolvedProducts = new List<IProduct>();
            foreach (var serialNumer in products ?? [])
            {
                // Serials that resolve to no product are dropped, so the selected list can hold
                // fewer entries than the zone has serials.
                var resolvedProduct = _appManagers.ProductList.ResolveBySerialNumber(serialNumer);
                if (resolvedProduct != null)
                {
                    resolvedProducts.Add(resolvedProduct);
                }
            }

            foreach (var product in resolvedProducts)
            {
                // Each tap command captures its own product, so one handler serves cells in either
                // list.
                SelectedHomesProductActionCells.Add(new HomesProductActionCellViewModel(product.ProductInfo)
                {
                    ShowCheckMark = true,
                    IsSelected = true,
                    TapCommand = new AsyncRelayCommand(() => MoveProductToActiveOrInactiveAsync(product)),
                });
            }

            // Reordering is enabled only with at least two selected products, and the same rule is
            // reapplied after every move.
            if (resolvedProducts.Count > 1)
            {
                SelectedHomesProductActionCellsCanBeReordered = true;
            }

            var notHomeProducts = _appManagers.DeviceLocationManager.GetAllProductsNotInHome();
            if (notHomeProducts.Count > 0)
            {
                // The unselected section is shown only when it has content; its cells keep the
                // default IsSelected.
                ShowUnSelectedHomesProductActionCells = true;

                foreach (var product in notHomeProducts)
                {
                    UnselectedHomesProductActionCells.Add(new HomesProductActionCellViewModel(product.ProductInfo)
                    {
                        ShowCheckMark = true,
                        TapCommand = new AsyncRelayCommand(() => MoveProductToActiveOrInactiveAsync(product)),
                    });
                }
            }
        }

        // The base is called even when no location matches, leaving both lists empty.
        return base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedUnloadAsync()
    {
        if (SavingIsNeeded())
        {
            Save();
        }

        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// Checks run in order: no zones or a blank name means nothing is saved, a changed name means
    /// save, then the selected count is compared with the first zone's Products count, and finally
    /// the ids are compared in sequence. For example, zone products A,B and selected B,A have equal
    /// counts but different sequences, so this publishes the reorder analytics and returns true.
    /// </summary>
    private bool SavingIsNeeded()
    {
        if (_currentLocation?.Zones == null || _currentLocation.Zones.Count == 0)
        {
            return false;
        }

        if (string.IsNullOrWhiteSpace(NameEditVM.Value))
        {
            return false;
        }

        // string.Equals here is ordinal and case-sensitive, and a null stored name counts as
        // changed.
        if (_currentLocation.Name?.Equals(NameEditVM.Value) != true)
        {
            return true;
        }

        // Count.Equals receives a nullable int, so a null Products list never matches and this
        // branch returns true.
        if ((_currentLocation.Zones[0].Products == null && !SelectedHomesProductActionCells.Count.Equals(0)) || !SelectedHomesProductActionCells.Count.Equals(_currentLocation.Zones[0]?.Products?.Count))
        {
            return true;
        }

        // Reaching this line means Products is non-null and the counts match, so only the order
        // can differ.
        var idsMatch = SelectedHomesProductActionCells.Select(p => p.ProductInfo!.Id).SequenceEqual(_currentLocation.Zones[0].Products!.Select(p => p.ProductInfo!.Id));
        if (!idsMatch)
        {
            // The reorder event is published here because name and count changes have already
            // returned above.
            _tinyMessengerHub.Publish(HomeEditedAnalyticsMessage.HomeProductsReordered());
        }

        return !idsMatch;
    }

    /// <summary>
    /// Looks up the cell by product id, checking the unselected list first; a hit there moves the
    /// cell to selected, otherwise a hit in selected moves it to unselected. All list changes run
    /// on the main thread.
    /// </summary>
    private async Task MoveProductToActiveOrInactiveAsync(IProduct product)
    {
        if (product?.ProductInfo == null)
        {
            _logger.Error("[Homes] Tried to move product but productInfo is null");
            return;
        }

        var productId = product.ProductInfo.Id;

        await MainThread.InvokeOnMainThreadAsync(async () =>
        {
            var toBeRemovedFromUnselected = UnselectedHomesProductActionCells
                .FirstOrDefault(x => x?.ProductInfo?.Id == productId);

            var toBeRemovedFromSelected = toBeRemovedFromUnselected is not null
                ? null
                : SelectedHomesProductActionCells.FirstOrDefault(x => x?.ProductInfo?.Id == productId);

            if (toBeRemovedFromSelected != null)
            {
                SelectedHomesProductActionCells.Remove(toBeRemovedFromSelected);
                // The hidden unselected section is shown before it receives the cell.
                if (UnselectedHomesProductActionCells.Count.Equals(0) && !ShowUnSelectedHomesProductActionCells)
                {
                    ShowUnSelectedHomesProductActionCells = true;
                }

                // Gives the main thread a turn between removing the cell and adding it to the
                // other list.
                await Task.Yield();

                toBeRemovedFromSelected.IsSelected = false;
                UnselectedHomesProductActionCells.Add(toBeRemovedFromSelected);
            }
            else if (toBeRemovedFromUnselected != null)
            {
                UnselectedHomesProductActionCells.Remove(toBeRemovedFromUnselected);

                await Task.Yield();

                toBeRemovedFromUnselected.IsSelected = true;
                SelectedHomesProductActionCells.Add(toBeRemovedFromUnselected);
                // The unselected section is hidden once its last cell moves out.
                ShowUnSelectedHomesProductActionCells = UnselectedHomesProductActionCells.Count > 0;
            }

            SelectedHomesProductActionCellsCanBeReordered = SelectedHomesProductActionCells.Count > 1;
        });
    }

    /// <summary>
    /// Because this is async void, OnDerivedUnloadAsync returns without waiting for the save to
    /// finish.
    /// </summary>
    private async void Save()
    {
        OverlayView.Instance.OverlayViewModel.IsLoading = true;
        if (_currentLocation == null)
        {
            _logger.Error("[Homes] Could not save home, _currentlocation is null");
            return;
        }

        // The serials in displayed order, where a cell without a serial contributes an empty
        // string.
        var newProductOrdering = SelectedHomesProductActionCells.OfType<HomesProductActionCellViewModel>().Select(x => x.ProductInfo?.Serial ?? string.Empty).ToList();
        var zone = _currentLocation.Zones?.FirstOrDefault();

        // A count change is reported as additions if any selected serial is new to the first zone,
        // and otherwise as removals. With zone serials A,B, selecting A,B,C reports C as added,
        // while selecting only A reports B as removed.
        if (!newProductOrdering.Count.Equals(zone?.ProductSerials?.Count))
        {
            var addedProducts = SelectedHomesProductActionCells.Where(x => x?.ProductInfo?.Serial is not null && !(zone?.ProductSerials?.Contains(x.ProductInfo?.Serial!) ?? false)).ToList();
            if (!addedProducts.Count.Equals(0))
            {
                _tinyMessengerHub.Publish(HomeEditedAnalyticsMessage.HomeProductsAdded(addedProducts.Select(x => x.ProductInfo).Select(p => p?.ProductType).ToList(), false));
            }
            else
            {
                var removedProducts = zone?.Products?.Where(p => p?.ProductInfo?.Serial != null && !newProductOrdering.Contains(p.ProductInfo?.Serial!)).ToList() ?? [];
                _tinyMessengerHub.Publish(HomeEditedAnalyticsMessage.HomeProductsRemoved(removedProducts.Select(x => x.ProductInfo).Select(p => p?.ProductType).ToList(), false));
            }
        }

        if (zone != null)
        {
            // Sorts the zone's products by their index in the new order. Products not in that
            // order get index -1 and come first, so ordering B,A over products A,B,X gives X,B,A.
            zone.Products = zone.Products?.OrderBy(x => newProductOrdering.FindIndex(y => y == x?.ProductInfo?.Serial)).ToList();
            var otherZoneSerials = _currentLocation.Zones!.Where(z => z != zone && z?.ProductSerials != null).SelectMany(z => z.ProductSerials).ToList();
            // A serial is kept if it is already in this zone or is in no other zone, so serials
            // from other zones are not copied into this one.
            zone.ProductSerials = newProductOrdering.Where(s => (zone.ProductSerials?.Contains(s) ?? false) || !otherZoneSerials.Contains(s)).ToList();
        }

        _currentLocation.Name = NameEditVM.Value;

        await _appManagers.DeviceLocationManager.UpdateLocationAsync(_currentLocation);

        var allLocations = _appManagers.DeviceLocationManager.GetAllDeviceLocations();
        // The cached location list also gets the new name before it is passed to ProductManager;
        // First throws if the id is absent.
        allLocations.First(x => x.Id == _currentLocation.Id).Name = NameEditVM.Value;
        _appManagers.ProductManager.SetLocations(allLocations);

        // The overlay is cleared before the refresh, so the refresh runs without the loading
        // indicator.
        OverlayView.Instance.OverlayViewModel.IsLoading = false;
        await _appManagers.DeviceLocationManager.RefreshDeviceLocationsAsync();

        _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.ChangesSavedText));
    }

    private async Task OpenMoreSheetAsync()
    {
        var deleteConfModel = new BasicSelectionSheetModel
        {
            Title = FeatureResources.HomesDelete,
            BodyText = FeatureResources.HomesDeleteOneHome,
            DestructiveButtonText = FeatureResources.ItemDelete,
            NegativeButtonText = FeatureResources.GeneralCancel,
        };

        var result = await _sheetManager.DisplayBasicSelectionSheetAsync(deleteConfModel);
        // Only a true result deletes; any other result leaves the home as it is.
        if (result is true)
        {
            await DeleteHomeAsync();
        }
    }

    /// <summary>
    /// If DeleteLocationAsync reports failure, nothing else happens and the page stays open.
    /// </summary>
    private async Task DeleteHomeAsync()
    {
        if (_currentLocation == null)
        {
            _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.DiagnosticsError, NotificationType.Error));
            _logger.Error("[Homes] Selected location is null, and home could not be deleted");

            return;
        }

        if (await _appManagers.DeviceLocationManager.DeleteLocationAsync(_currentLocation?.Id))
        {
            var allLocations = _appManagers.DeviceLocationManager.GetAllDeviceLocations();
            allLocations.Remove(_currentLocation!);
            _appManagers.ProductManager.SetLocations(allLocations);

            await _appManagers.DeviceLocationManager.RefreshDeviceLocationsAsync();

            // Collects the product types from every zone, not just the first, and null types are
            // filtered out on the next line.
            var productsInHome = _currentLocation?.Zones?.SelectMany(p => p.Products ?? []).Select(p => p?.ProductInfo).Select(x => x?.ProductType).ToList() ?? new List<string?>();

            _tinyMessengerHub.Publish(HomesAnalyticsMessage.HomeDeleted(productsInHome.OfType<string>().ToList(), false, false));
            _appManagers.NotificationManager.ShowNotification(new NotificationMessage(string.Format(FeatureResources.OneHomeDeleted, _currentLocation?.Name)));
            _logger.Info($"[Homes] {_currentLocation?.Name} has been deleted");

            // Clearing the location before going back makes any later SavingIsNeeded call return
            // false, so the deleted home is not saved.
            _currentLocation = null;
            _appServices.Navigation.GoBack(levels: 1);
        }
    }
}
