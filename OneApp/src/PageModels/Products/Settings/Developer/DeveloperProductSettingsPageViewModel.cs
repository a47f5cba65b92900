/*
 * Builds a developer settings list for the selected product and keeps each row's enabled state in
 * step with that product's connection. On view initialization it captures the selected product and
 * fills ActionList with navigation and action rows chosen from the product type's capabilities.
 * Rows marked always-enabled are also recorded in _alwaysEnabledItems. Loading subscribes to the
 * product's reachability event and unloading removes that handler. Each reachability change
 * enables rows only while the product is connected, then re-enables the recorded rows. One switch
 * row forwards its value to the product's wind noise reduction setting.
 */
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Utilities.Health;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Images;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;
using System.Windows.Input;

namespace OneApp.PageModels.Products.Settings.Developer
{
    public class DeveloperProductSettingsPageViewModel : ListArchetypeViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeveloperProductSettingsPageViewModel));
        private readonly IAppServices _appServices;
        private readonly IAppManagers _appManagers;
        private readonly IProductManager _productManager;
        private readonly BaldwinHealthUtil _baldwinHealthUtil;

        private IProduct? _currentProduct;

        /// <summary>
        /// Filled only by GetCommand; OnIsReachableChanged reads it to undo the connection-based
        /// disabling for these rows.
        /// </summary>
        private readonly IList<CommandActionCellViewModel> _alwaysEnabledItems = [];

        /// <summary>
        /// Used both as the switch row's title and as the key SwitchCell_ValueChanged matches, so
        /// the two must keep using this same field.
        /// </summary>
        private string _windNoiseForDebug = Unfinished.DH14.DoNotTranslate("Wind noise - debug");

        public DeveloperProductSettingsPageViewModel(IAppServices appServices, IAppManagers appManagers, IProductManager productManager, BaldwinHealthUtil baldwinHealthUtil)
        {
            _appServices = appServices;
            _appManagers = appManagers;
            _productManager = productManager;
            _baldwinHealthUtil = baldwinHealthUtil;

            Unfinished.MAUITransition.TODO("Add what is missing");

            PageTitle = "Developer options Internal use";

            ListArchetypeType = ListArchetypeTypesEnum.Simple;
        }

        protected override bool LongTitleAllowed => true;

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // Captured once per initialization; the row builders, event handlers and navigation
            // methods all read this field rather than asking the manager again.
            _currentProduct = _productManager.SelectedProduct;

            // Not awaited: rows added before the method's first await are in place when this
            // returns, and later rows arrive once the wind noise read completes.
            CreateDeveloperOptionsListAsync();

            return base.OnViewInitializedAsync(parameters);
        }

        protected override Task OnDerivedLoadAsync()
        {
            // With no selected product there is nothing to subscribe to, but the base load still
            // runs.
            if (_currentProduct is null)
            {
                return base.OnDerivedLoadAsync();
            }

            // Without this subscription rows keep the enabled state they were created with;
            // OnDerivedUnloadAsync removes the same handler.
            _currentProduct.IsReachableChanged += OnIsReachableChanged;

            return base.OnDerivedLoadAsync();
        }

        protected override Task OnDerivedUnloadAsync()
        {
            if (_currentProduct is null)
            {
                return base.OnDerivedUnloadAsync();
            }

            _currentProduct.IsReachableChanged -= OnIsReachableChanged;

            return base.OnDerivedUnloadAsync();
        }

        private async void CreateDeveloperOptionsListAsync()
        {
            if (_currentProduct is null)
            {
                return;
            }

            // The two BLE rows and Analytics are always enabled, so they stay usable while the
            // product is disconnected.
            ActionList.Add(GetCommand("Go to ble discovery page", new GuardedRelayCommand(NavigateToBleDiscoveryPage), null, isAlwaysEnabled: true));
            ActionList.Add(GetCommand("Ble product investigator page", new GuardedRelayCommand(NavigateToBleDevicePage), null, isAlwaysEnabled: true));

            var capabilities = _currentProduct.ProductType.Capabilities;

            ActionList.Add(GetCommand("Analytics", new GuardedRelayCommand(NavigateToSyrotecAnalytics), null, isAlwaysEnabled: true));

            // Every row inside this block is created without isAlwaysEnabled, so all of them
            // follow the connection state.
            if (capabilities.TypeCapabilities.SupportsBaldwin)
            {
                // Separator row: no command, an empty value and ImageType.None, so no disclosure
                // indicator is shown; it is also disabled while disconnected.
                ActionList.Add(GetCommand("----", null, string.Empty, ImageType.None, isAlwaysEnabled: false)); //empty line
                ActionList.Add(GetCommand("Baldwin Patch Update", new GuardedRelayCommand(NavigateToPatchUpdate), null, isAlwaysEnabled: false));

                if (capabilities.PortableAudioCapabilities.SupportsWindNoiseForDebugOnly)
                {
                    // Reads the product's current wind noise setting to seed the switch; any rows
                    // after this are added only once the read completes.
                    ActionList.Add(GetSwitchCell(_windNoiseForDebug, (await _currentProduct.AncTransparency.ReduceWindNoise)));
                }

                if (capabilities.SoundCapabilities.SupportsSpatialAudio && StaticBuildTypeManager.IsInternalOrDebug)
                {
                    var dolbyCertSetupCell = GetCommand(Unfinished.DH14.DoNotTranslate("Dolby atmos certification"), new GuardedRelayCommand(NavigateToSpatialAudioInternal), "Internal use", isAlwaysEnabled: false);
                    ActionList.Add(dolbyCertSetupCell);
                }

                // The decision also depends on the software version reported in ProductInfo, not
                // only on the product type.
                if (capabilities.SetupCapabilities.RequiresSingleOwner(_currentProduct.ProductInfo.ProductSoftwareVersion()))
                {
                    ActionList.Add(GetCommand("Reset ownership key", new GuardedRelayCommand(ResetOwnership), "Baldwin_1 only", isAlwaysEnabled: false));
                }

                if (capabilities.PortableAudioCapabilities.CanUpdateCase && capabilities.TypeCapabilities.SupportsSyrotec)
                {
                    ActionList.Add(GetCommand(FeatureResources.PageTitleCaseUpdate, new GuardedRelayCommand(_appServices.Navigation.Developer.NavigateToSyrotecCaseSoftwareUpdatePage), null, isAlwaysEnabled: false));
                }

                if (_currentProduct.ProductType.Capabilities.TypeCapabilities.SupportsSensorDiagnostics)
                {
                    ActionList.Add(GetCommand("Diagnostics", new GuardedRelayCommand(NavigateToDiagnosticsPage), null, isAlwaysEnabled: false));
                }
            }
        }

        private void OnIsReachableChanged(object sender, ProductEventArgs e)
        {
            // Sets every row, always-enabled ones included, from the event's product; the next
            // line then restores the recorded rows. Example: on disconnect all rows become false,
            // then the two BLE rows and Analytics return to true.
            foreach (var item in ActionList)
            {
                item.IsEnabled = e.Product.IsConnected;
            }

            _alwaysEnabledItems.ForEach(x => x.IsEnabled = true);
        }

        private CommandActionCellViewModel GetCommand(string title, ICommand? command, string? value = null, ImageType? imageType = null, bool isAlwaysEnabled = false)
        {
            // A null imageType falls back to a disclosure indicator. Initial state: enabled when
            // the product is connected or isAlwaysEnabled is set; with no product, only
            // always-enabled rows start enabled.
            var actionCell = new CommandActionCellViewModel(title, command, imageType ?? ImageType.DisclosureIndicator, value: value)
            {
                IsEnabled = (_currentProduct?.IsConnected ?? false) || isAlwaysEnabled,
            };

            if (isAlwaysEnabled)
            {
                _alwaysEnabledItems.Add(actionCell);
            }

            return actionCell;
        }

        private SwitchActionCellViewModel GetSwitchCell(string title, bool value)
        {
            // Switch rows are never recorded in _alwaysEnabledItems, so every reachability change
            // sets them from the connection state.
            var switchCell = new SwitchActionCellViewModel(title, value)
            {
                IsEnabled = _currentProduct?.IsConnected ?? false,
            };

            switchCell.ValueChanged += SwitchCell_ValueChanged;

            return switchCell;
        }

        private async void SwitchCell_ValueChanged(object? sender, bool value)
        {
            if (sender is not SwitchActionCellViewModel switchCell)
            {
                return;
            }

            // Matches the switch by its title text and acts only for an ISyrotecProduct; any other
            // switch or product type is ignored. The new state is read from the cell's Value.
            if (switchCell.Title == _windNoiseForDebug && _currentProduct is ISyrotecProduct syrotecProduct)
            {
                await syrotecProduct.AncTransparency.SetWindNoiseReductionAsync(switchCell.Value);
            }
        }

        private void NavigateToBleDiscoveryPage()
        {
            _appServices.Navigation.Developer.NavigateToBleDiscoveryPage();
        }

        private void NavigateToBleDevicePage()
        {
            // When no product is set, a null JabberId is passed to navigation; the other
            // navigation methods below behave the same way.
            _appServices.Navigation.Developer.NavigateToBleDevicePage(_currentProduct?.ProductInfo?.JabberId);
        }

        private void NavigateToSyrotecAnalytics()
        {
            _appServices.Navigation.Developer.NavigateToSyrotecAnalyticsPage(_currentProduct?.ProductInfo.JabberId);
        }

        private void NavigateToPatchUpdate()
        {
            _appServices.Navigation.NavigateToProductPatchUpdate(_currentProduct?.ProductInfo.JabberId);
        }

        private void NavigateToSpatialAudioInternal()
        {
            _appServices.Navigation.Developer.NavigateToAdvancedSoundOptions();
        }

        private async void ResetOwnership()
        {
            // Acts only for a Baldwin product whose ownership manager is BaldwinOwnershipManager;
            // otherwise the command returns without any notification.
            if (_currentProduct is IBaldwinProduct baldwinProduct
                && baldwinProduct.Ownership is Syrotec.Managers.Ownership.BaldwinOwnershipManager ownership)
            {
                try
                {
                    // Steps run in order: device, then cloud, then the local ProductInfo, then the
                    // stored product list, all using the key returned here. An exception at any
                    // step skips the remaining steps and shows the failure notification.
                    var key = await ownership.SetKeyToZeroInCharasticAsync();
                    await ownership.UpdateOwnershipKeyToCloudAsync(key);
                    _currentProduct.ProductInfo.Key = key;
                    // Not awaited, so the success notification can appear before the product list
                    // update has finished.
                    BackgroundTask.RunNonBlocking(_appManagers.ProductList.UpdateProductInfoAsync(_currentProduct?.ProductInfo));
                    _appManagers.NotificationManager.ShowNotification(new NotificationMessage("Ownership key has been reset!", NotificationType.Information));
                }
                catch (Exception)
                {
                    _appManagers.NotificationManager.ShowNotification(new NotificationMessage("Ownership key reset failed", NotificationType.Error));
                }
            }
        }

        private void NavigateToDiagnosticsPage()
        {
            _appServices.Navigation.NavigateToSyrotecDiagnosticsPage(_currentProduct?.ProductInfo.JabberId);
        }
    }
}
