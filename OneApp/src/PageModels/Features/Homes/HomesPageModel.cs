/*
 * Drives the homes list page: it shows one tappable cell per device location with a product count,
 * offers footer buttons to auto-suggest homes or create one by hand, and reports products that sit
 * in no home. The constructor builds the list once through CheckIfHomesEnabled. Later page loads
 * call UpdateLocations, which patches the existing cells instead of rebuilding them. While the
 * page is loaded it listens for the location manager's reconnect event, refreshes locations from
 * the backend and rebuilds the list. CreateHomesAsync turns backend suggestions into real
 * locations, adds their cells and publishes one analytics message per created home.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.Search;
using OneApp.Controls.ViewModels.ListItems.Wizards;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.ColumnHeader;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Location;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.PlayAndMedia;
using OneApp.Core.Models.PlayAndMedia.Syrotec;
using OneApp.Core.Models.PlayAndMedia.BluOS;
using OneApp.Core.Models.PlayAndMedia.Podcast;
using OneApp.Core.Models.PlayAndMedia.RadioPlayer;
using OneApp.Core.Services;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.PageModels.Features.Homes;

public class HomesPageModel : ContentArchetypeViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("HomesPageModel");

    private readonly IAppServices _appServices;
    private readonly IAppManagers _appManagers;
    private readonly IDialogManager _dialogManager;
    private readonly ITinyMessengerHub _tinyMessengerHub;

    private bool _isHomesEnabled;
    private string _unassignedProductsText;
    private bool _displayUnassignedProductsText;
    /// <summary>
    /// Starts true so the first load skips UpdateLocations, because the constructor has already
    /// filled the list; every later load, such as returning from the create or edit page, takes the
    /// incremental path.
    /// </summary>
    private bool _isFromMenu = true;

    /// <summary>
    /// Each home cell carries its location id as CommandParameter, and UpdateLocations uses that id
    /// to match cells to locations.
    /// </summary>
    public DispatchedObservableCollection<ActionCellBaseViewModel> GroupedList { get; } =
        new();
    
    public HomesPageModel(
        IAppServices appServices,
        IAppManagers appManagers,
        IDialogManager dialogManager,
        ITinyMessengerHub tinyMessengerHub)
    {
        // Injected services and managers
        _appServices = appServices;
        _appManagers = appManagers;
        _tinyMessengerHub = tinyMessengerHub;

        _dialogManager = dialogManager;

        // Initializing footer buttons.
        FooterViewModel.UseHeroButton(
            FeatureResources.HomesAutoSuggest, new AsyncRelayCommand(async () => await CreateHomesAsync())
        );

        FooterViewModel.UseSecondaryButton(
            FeatureResources.CreateNewHome,
            new RelayCommand(NavigateToCreateLocation)
        );

        // Both buttons start disabled when offline and are turned back on by
        // OnInternetConnectionEstablished or ResetFooterState.
        FooterViewModel.Hero.IsEnabled = _appServices.Network.IsNetworkAvailable;
        FooterViewModel.Secondary.IsEnabled = _appServices.Network.IsNetworkAvailable;

        // Calling method to set Homes to populated or empty state.
        CheckIfHomesEnabled();

        // Title and static footer are set after the first list build, so they apply even when no
        // homes exist.
        PageTitle = FeatureResources.LocationsHomesBetaText;
        FooterViewModel.IsStatic = true;
    }

    #region Properties & Commands

    public bool IsHomesEnabled
    {
        get => _isHomesEnabled;
        set => Set(ref _isHomesEnabled, value);
    }

    public string UnassignedProductsText
    {
        get => _unassignedProductsText;
        set => Set(ref _unassignedProductsText, value);
    }
    
    public bool DisplayUnassignedProductsText
    {
        get => _displayUnassignedProductsText;
        set => Set(ref _displayUnassignedProductsText, value);
    }

    #endregion

    #region Functions

    /// <summary>
    /// On the first load only the reconnect subscription happens; on every later load the cells are
    /// reconciled with the current locations first.
    /// </summary>
    protected override Task OnDerivedLoadAsync()
    {
        if (!_isFromMenu)
        {
            // Updating the list of locations depending on the current state
            UpdateLocations();
        }
        
        // Paired with the unsubscribe in OnDerivedUnloadAsync so repeated load/unload cycles leave
        // at most one handler attached and an unloaded page gets no refreshes.
        _appManagers.DeviceLocationManager.OnInternetConnectionEstablished += OnInternetConnectionEstablished;
        
        _isFromMenu = false;

        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _appManagers.DeviceLocationManager.OnInternetConnectionEstablished -= OnInternetConnectionEstablished;
        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// Sums product serials over all zones; a null zone list or null serial list counts as zero.
    /// For example, zones holding 2 and 1 serials give "3 " plus the plural label, exactly 1 gives
    /// the singular label, and 0 uses the plural label.
    /// </summary>
    private static string GetProductText(LocationItem home)
    {
        // Count how many products are added to a home
        int totalProductsInZone = 0;
        if(home.Zones != null)
        {
            foreach(ZoneItem zone in home.Zones)
            {
                totalProductsInZone += zone.ProductSerials?.Count ?? 0;
            }
        }
        
        var productText = totalProductsInZone == 1
            ? FeatureResources.GeneralProduct
            : FeatureResources.ProductsLabelHeader;

        return $"{totalProductsInZone} {productText}";
    }

    /// <summary>
    /// The handler is async void, so nothing above it can observe a thrown exception; the try/catch
    /// logs refresh failures instead of letting them escape.
    /// </summary>
    private async void OnInternetConnectionEstablished(object sender, EventArgs e)
    {
        // Setting the buttons to be enabled when there is internet connection.
        FooterViewModel.Hero.IsEnabled = _appServices.Network.IsNetworkAvailable;
        FooterViewModel.Secondary.IsEnabled = _appServices.Network.IsNetworkAvailable;

        try
        {
            // Updating the locations from the backend
            await _appManagers.DeviceLocationManager.RefreshDeviceLocationsAsync();

            // Calling method to set Homes to populated or empty state.
            CheckIfHomesEnabled();
        }
        catch (Exception ex)
        {
            _logger.Error($"[Homes] Refreshing locations after reconnect failed: {ex}");
        }
    }

    /// <summary>
    /// Rebuilds the whole list from the manager's locations. When there are none (null or empty),
    /// the list, IsHomesEnabled and the footer stay as they are, and only the loader is stopped.
    /// </summary>
    private void CheckIfHomesEnabled()
    {
        // Get all the current locations from the device.
        var existingLocations = _appManagers.DeviceLocationManager.GetAllDeviceLocations();

        if (existingLocations?.Count > 0)
        {
            // Check if list contains any cells already, remove them if so.
            if (GroupedList.Count > 0)
            {
                // Clearing first keeps a rebuild after a reconnect from appending duplicate cells.
                GroupedList.ClearOnUI();
            }

            // Add the cells in the list.
            foreach (var home in existingLocations)
            {
                // Count how many products are added to a home
                string productText = GetProductText(home);
                
                GroupedList.AddOnUI(new CommandActionCellViewModel(
                    home.Name,
                    new RelayCommand<string>(NavigateToEditLocation),
                    ImageType.Chevron,
                    null,
                    productText,
                    home.Id,
                    isHomeCell: true
                ));
            }

            // Hides the auto-suggest hero button now that homes exist; see ResetFooterState.
            IsHomesEnabled = true;
            ResetFooterState(IsHomesEnabled);

            // A count of exactly 1 picks the singular resource; any other count is formatted into
            // the plural resource, and the text is shown only when the count is above zero.
            var countProductsNotInHome = _appManagers.DeviceLocationManager.GetAllProductsNotInHome().Count;
            DisplayUnassignedProductsText = countProductsNotInHome > 0;
            UnassignedProductsText = countProductsNotInHome.Equals(1)
                ? FeatureResources.HomesSingularProductUnassigned
                : string.Format(FeatureResources.HomesProductsUnassigned, countProductsNotInHome);
        }
        
        // Stops the loader in both branches, so the page leaves its loading state even with no
        // homes.
        if (PageLoader.IsLoading)
        {
            PageLoader.SetLoadingState(PageLoadingState.Stop());
        }
    }
    
    /// <summary>
    /// Reconciles the cells against the current locations without clearing the list. It works on a
    /// snapshot of GroupedList so cells can be removed while iterating. A location is treated as
    /// new only when there are more locations than cells, and at most one new cell is added per
    /// call.
    /// </summary>
    private void UpdateLocations()
    {
        // Get all the current locations from the device.
        var existingLocations = _appManagers.DeviceLocationManager.GetAllDeviceLocations();

        // Duplicate list
        var temporaryGroupedList = GroupedList.ToList();

        // Check if location has been added
        if (existingLocations.Count > temporaryGroupedList.Count)
        {
            // Picks the first location whose id matches no existing cell's CommandParameter.
            var addedLocation =
                existingLocations.FirstOrDefault(h => temporaryGroupedList.OfType<CommandActionCellViewModel>()
                    .All(c => c.CommandParameter?.ToString() != h.Id));

            if (addedLocation is not null)
            {
                // Count how many products are added to a home
                string productText = GetProductText(addedLocation);

                GroupedList.AddOnUI(new CommandActionCellViewModel(
                    addedLocation.Name,
                    new RelayCommand<string>(NavigateToEditLocation),
                    ImageType.Chevron,
                    null,
                    productText,
                    addedLocation.Id,
                    isHomeCell: true
                ));
            }
        }

        // Check title or amount of devices has been edited or removed
        foreach (var groupedListItem in temporaryGroupedList)
        {
            if (groupedListItem is CommandActionCellViewModel cell)
            {
                // Cells are matched by id, so a renamed location keeps its cell and only its title
                // and info text change.
                var location = existingLocations.FirstOrDefault(x => cell.CommandParameter?.ToString() == x.Id);

                if (location is null)
                {
                    // Cell's location is removed 
                    GroupedList.RemoveOnUI(groupedListItem);
                }
                else
                {
                    // Cell's location could be updated
                    if (location.Zones is not null)
                    {
                        // Cells whose location has a null zone list keep their old title and
                        // product text.
                        string productText = GetProductText(location);

                        // Update cell title
                        cell.Title = location.Name;
                        // Update cell product text
                        cell.InfoValue = productText;
                    }
                }
            }
        }
        
        // Updating state of footer
        if (GroupedList.Count == 0)
        {
            // With no cells left, the footer goes back to offering auto-suggest and the
            // unassigned-products line is hidden.
            IsHomesEnabled = false;
            DisplayUnassignedProductsText = false;
            ResetFooterState(IsHomesEnabled);
        }
        else
        {
            IsHomesEnabled = true;
            ResetFooterState(IsHomesEnabled);

            var countProductsNotInHome = _appManagers.DeviceLocationManager.GetAllProductsNotInHome().Count;
            DisplayUnassignedProductsText = countProductsNotInHome > 0;
            UnassignedProductsText = countProductsNotInHome.Equals(1)
                ? FeatureResources.HomesSingularProductUnassigned
                : string.Format(FeatureResources.HomesProductsUnassigned, countProductsNotInHome);
        }
    }

    /// <summary>
    /// Runs only while no locations exist. Each suggestion with at least one serial and one of the
    /// four accepted grouping types becomes a location named with a running number. Cells are added
    /// as locations are created; the product manager, the stored preference and the footer are
    /// updated only if at least one location was made.
    /// </summary>
    private async Task CreateHomesAsync()
    {
        // Disabled up front so a second tap cannot start a parallel run while the suggestions are
        // awaited.
        FooterViewModel.Hero.IsEnabled = false;

        // Check if there already are existing locations on the database.
        var existingLocations = _appManagers.DeviceLocationManager.GetAllDeviceLocations();
        // Guards against creating suggested homes on top of existing ones; the method returns with
        // the hero button still disabled.
        if (existingLocations?.Count > 0)
        {
            // This cannot happen and auto-suggest already exists.
            _logger.Error($"[Homes] Auto-suggest cannot be completed. One or more homes already exists.");
            return;
        }

        var suggestedLocationItems = await _appManagers.DeviceLocationManager.GetSuggestedLocationsAsync();

        // Increases only when a location is actually created, so skipped or failed suggestions
        // leave no gaps: two successes give home 1 and home 2.
        int homeI = 1;
        var locations = new List<LocationItem>();

        foreach (var home in suggestedLocationItems)
        {
            if (home.ProductSerialNumbers?.Count > 0 && home.Type is 
                    DeviceGroupingType.SuggestedLocation or 
                    DeviceGroupingType.SuggestedGrouping or
                    DeviceGroupingType.TemporaryLocation or
                    DeviceGroupingType.SmartLocation)
            {
                string homeName = $"{FeatureResources.RemoteNavigationHome} {homeI}";

                // Fallback region code used only when the suggestion carries no country code of
                // its own.
                var countryCode = new RegionInfo("DK").TwoLetterISORegionName;

                var listOfProductsForHome = new List<IProduct>();

                foreach (var productSerialNumber in home.ProductSerialNumbers)
                {
                    var product = _appManagers.ProductList.ResolveBySerialNumber(productSerialNumber);
                    // Serials that do not resolve to a known product are left out of the new
                    // location.
                    if (product is not null)
                    {
                        listOfProductsForHome.Add(product);
                    }
                }

                var newLocation = await _appManagers.DeviceLocationManager.CreateLocationWithProductsAsync(homeName,
                    FeatureResources.LocationsDefaultRoomText, listOfProductsForHome,
                    home.CountryCode ?? countryCode, false, true);
                
                if (newLocation is not null)
                {
                    locations.Add(newLocation);

                    // The cell's count uses all of the suggestion's serials, including any that
                    // did not resolve, whereas analytics below uses only the resolved products.
                    int totalProductsInHome = home.ProductSerialNumbers.Count;

                    var productText = totalProductsInHome == 1
                        ? FeatureResources.GeneralProduct
                        : FeatureResources.ProductsLabelHeader;

                    _logger.Info("[Homes] Auto-suggest created home: " + homeName + " with id: " + newLocation.Id);

                    // Update gui
                    GroupedList.AddOnUI(new CommandActionCellViewModel(homeName, new RelayCommand<string>(NavigateToEditLocation), ImageType.Chevron, null, $"{totalProductsInHome} {productText}", newLocation.Id, isHomeCell: true));
                    
                    homeI += 1;
                    
                    // Analytics for created home. We only take into account on creation. 
                    var productTypes =
                        listOfProductsForHome.Select(p => p.ProductInfo).Select(x => x?.ProductType).OfType<string>()
                            .ToList();
                    // Product types come from each resolved product's ProductInfo; null infos and
                    // null types are dropped by OfType<string>.
                    _tinyMessengerHub.Publish(HomesAnalyticsMessage.HomeCreated(productTypes, true, false));
                }
            }
        }

        // Fires when no suggestion produced a location, including an empty suggestion list; the
        // user sees a generic error and homes stay disabled.
        if (locations?.Any() != true)
        {
            _appManagers.NotificationManager.ShowNotification(
                new NotificationMessage(FeatureResources.GeneralSomethingWentWrong, NotificationType.Error));
            _logger.Error("[Homes] Auto-suggest failed to suggest locations");

            return;
        }

        // Only the locations created in this run are passed on to the product manager.
        _logger.Info($"[Homes] Auto-suggest created homes amount: {locations.Count}");

        // Giving the product manager the created locations.
        _appManagers.ProductManager.SetLocations(locations);

        // Set the reference in appstate that the user has created homes
        _appServices.Storage.SavePreference("LocationsAndZones", true);

        // Recomputes the unassigned-products line after creation, since suggestions may not have
        // covered every product.
        IsHomesEnabled = true;
        ResetFooterState(IsHomesEnabled);
        var countProductsNotInHome = _appManagers.DeviceLocationManager.GetAllProductsNotInHome().Count;
        DisplayUnassignedProductsText = countProductsNotInHome > 0;
        UnassignedProductsText = countProductsNotInHome.Equals(1)
            ? FeatureResources.HomesSingularProductUnassigned
            : string.Format(FeatureResources.HomesProductsUnassigned, countProductsNotInHome);
    }

    private void NavigateToCreateLocation()
    {
        _appServices.Navigation.NavigateToCreateHomePage();
    }

    private void NavigateToEditLocation(string locationId)
    {
        _appServices.Navigation.NavigateToHomeEditPage(locationId);
    }

    /// <summary>
    /// With homes present the hero button is hidden and its text emptied; with none it shows the
    /// auto-suggest text. Both buttons follow current network availability either way.
    /// </summary>
    private void ResetFooterState(bool homeIsEnabled)
    {
        FooterViewModel.Hero.IsVisible = !homeIsEnabled;
        FooterViewModel.Hero.Text = homeIsEnabled ? string.Empty : FeatureResources.HomesAutoSuggest;
        FooterViewModel.Hero.IsEnabled = _appServices.Network.IsNetworkAvailable;

        FooterViewModel.Secondary.IsEnabled = _appServices.Network.IsNetworkAvailable;

        // Hides the unassigned-products line whenever no homes exist, so it never shows next to
        // the empty state.
        if (!homeIsEnabled)
        {
            DisplayUnassignedProductsText = false;
        }
    }

    #endregion
}
