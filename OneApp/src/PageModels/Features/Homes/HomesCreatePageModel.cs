/*
 * Builds a page where the user names a new home and chooses, from the products not yet in any
 * home, which ones go into it. OnViewInitializedAsync fills the checkable product list. The footer
 * hero button runs CreateNewHomeAsync. It checks the name, asks the device location manager to
 * create the location with the chosen products, and adds the result to the product manager's
 * location list. It then publishes an analytics message, refreshes device locations and navigates
 * back one page.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Device;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.ViewModels.Cells;

namespace OneApp.PageModels.Features.Homes
{
    public class HomesCreatePageModel : ContentArchetypeViewModel
    {
        private readonly IAppManagers _appManagers;
        private readonly IAppServices _appServices;
        private readonly ITinyMessengerHub _tinyMessengerHub;

        /// <summary>
        /// One cell per product outside any home; CreateNewHomeAsync reads each cell's IsSelected
        /// to decide which products go into the new home.
        /// </summary>
        public ObservableCollection<HomesProductActionCellViewModel> HomesProductActionCells { get; } = new();
        public FormFieldViewModel NameEditVM { get; }

        public HomesCreatePageModel(IAppManagers appManagers, IAppServices appServices, ITinyMessengerHub tinyMessengerHub)
        {
            _appManagers  = appManagers;
            _appServices  = appServices;
            _tinyMessengerHub = tinyMessengerHub;

            // Name entry field; CreateNewHomeAsync reads its Value, and clears it when the name is
            // blank.
            NameEditVM = new FormFieldViewModel(new EntryInputViewModel
            {
            })
            {
                Title = FeatureResources.GeneralName
            };

            PageTitle = FeatureResources.CreateNewHome;
            
            // The AsyncRelayCommand awaits CreateNewHomeAsync, so the command covers the whole
            // create, refresh and navigate sequence.
            FooterViewModel.UseHeroButton(FeatureResources.HomesCreate, new AsyncRelayCommand(CreateNewHomeAsync));
        }
        
        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            foreach (var product in _appManagers.DeviceLocationManager.GetAllProductsNotInHome())
            {
                // Every cell starts unselected with its check mark visible, so nothing is added to
                // the home unless the user selects it.
                HomesProductActionCells.Add(new HomesProductActionCellViewModel(product.ProductInfo)
                {
                    ShowCheckMark = true,
                    IsSelected = false
                });
            }
            
            return base.OnViewInitializedAsync(parameters);
        }

        private async Task CreateNewHomeAsync()
        {
            // A null, empty or whitespace-only name stops creation with an error notification, and
            // the field is emptied so stray spaces do not remain.
            if (string.IsNullOrWhiteSpace(NameEditVM.Value))
            {
                _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralNameEmpty, NotificationType.Error));
                NameEditVM.Value = string.Empty;
                return;
            }

            // Read before the create call, so the emptiness check below tells whether any home
            // existed beforehand.
            var allLocations = _appManagers.DeviceLocationManager.GetAllDeviceLocations();
            var selectedCells = HomesProductActionCells.Where(x => x.IsSelected).ToList();
            // The cells carry only ProductInfo, so selected cells are matched back to full product
            // objects by ProductInfo.Id; a selected product missing from AllProducts is dropped.
            var products = _appManagers.ProductManager.AllProducts.Where(p => selectedCells.Any(r => r.ProductInfo.Id == p.ProductInfo.Id)).ToList();
            Unfinished.LocationsAndZones.TODO("");
            var regionCode = new RegionInfo("DK").TwoLetterISORegionName;
            // The new location is created with a fixed room name and the region code taken from a
            // fixed RegionInfo.
            var locationResult = await _appManagers.DeviceLocationManager.CreateLocationWithProductsAsync(NameEditVM.Value, "Default Room", products, regionCode);


            if (locationResult != null)
            {
                // The LocationsAndZones preference is saved as true only when this is the first
                // home.
                if (!allLocations.Any())
                {
                    _appServices.Storage.SavePreference("LocationsAndZones", true);
                }
                // The new location is appended to the earlier snapshot, and the whole list is
                // handed to the product manager.
                allLocations.Add(locationResult);
                _appManagers.ProductManager.SetLocations(allLocations);
                _logger.Info("[Homes] New home created manually " + locationResult.Name);
            }
            else
            {
                _logger.Error("[Homes] Failed to create new home");
            }

            // Analytics are published only for a location with both zones and an Id. A null
            // product list counts as empty, and null infos or types are dropped by OfType.
            // Example: zones holding products of types A, A and B publish A, A, B.
            if (locationResult?.Zones != null && locationResult.Id != null)
            {
                var productTypes = locationResult.Zones.SelectMany(z => z.Products ?? new List<IProduct>()).Select(x => x.ProductInfo).Select(p => p?.ProductType).OfType<string>().ToList();
                _tinyMessengerHub.Publish(HomesAnalyticsMessage.HomeCreated(productTypes));
            }

            // The refresh and the navigation back also run when creation failed, so the page
            // closes either way.
            await _appManagers.DeviceLocationManager.RefreshDeviceLocationsAsync();

            _appServices.Navigation.GoBack(1);
        }
    }
}
