/*
 * Shows a connectivity banner for the current product when it is not connected, and on tap may
 * show a dialog saying what the user must turn on. The controller subscribes to Bluetooth and
 * network change events between page load and unload. Each of those events, and the product-state
 * override, reruns DetermineDisconnectedState to set the banner's visibility, text and icon.
 * Portable products are judged by the Bluetooth state and other products by whether the device is
 * on Wi-Fi. A tap goes to ConnectivityDialogHandler, which checks the same conditions again before
 * building a dialog with a single dismiss button.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.Specifics;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Bluetooth;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Interfaces;
using OneApp.Strings;

namespace OneApp.Controllers.Connectivity
{
    public class AppPageAndProductControlConnectivityController : PageAndProductRalvinexControlBase
    {
        private readonly IAppManagers _appManagers;
        private readonly INetworkPlatformAdapter _networkPlatformAdapter;
        private readonly ConnectivityDialogHandler _connectivityDialogHandler;

        public AppPageAndProductControlConnectivityController(
            IAppManagers appManagers,
            IDialogManager dialogManager,
            INetworkPlatformAdapter networkPlatformAdapter)
        {
            _appManagers = appManagers;
            _networkPlatformAdapter = networkPlatformAdapter;
            // The handler gets the same managers and network adapter as the controller, so the
            // dialog decision reads the same Bluetooth and Wi-Fi state the banner was built from.
            _connectivityDialogHandler = new ConnectivityDialogHandler(appManagers, dialogManager, networkPlatformAdapter);

            ConnectionInfoControlViewModel = new ConnectivityInfoControlViewModel()
            {
                TappedCommand = new RelayCommand(async () => await ShowPromptToUserIfAppropriateAsync()),
            };
        }

        public ConnectivityInfoControlViewModel ConnectionInfoControlViewModel { get; }

        /// <summary>
        /// These subscriptions must be mirrored exactly in OnPageUnload. Otherwise the events keep
        /// the controller referenced and it keeps updating after the page is gone.
        /// </summary>
        protected override void OnPageLoad()
        {
            _appManagers.BluetoothManager.IsBluetoothTurnedOnChanged += IsBluetoothTurnedOnChanged;
            _networkPlatformAdapter.ConnectivityChanged += NetworkConnectivityChanged;
        }

        protected override void OnPageUnload()
        {
            _appManagers.BluetoothManager.IsBluetoothTurnedOnChanged -= IsBluetoothTurnedOnChanged;
            _networkPlatformAdapter.ConnectivityChanged -= NetworkConnectivityChanged;
        }

        /// <summary>
        /// All product state is folded into the banner; connected or missing products simply hide
        /// it.
        /// </summary>
        protected override void DetermineStateOfProduct()
        {
            DetermineDisconnectedState();
        }

        protected override void OnLoadOnlineProduct()
        {
        }

        protected override void OnUnloadProduct()
        {
        }

        private void IsBluetoothTurnedOnChanged(object? sender, EventArgs e)
        {
            DetermineDisconnectedState();
        }

        private void NetworkConnectivityChanged(object? sender, EventArgs e)
        {
            DetermineDisconnectedState();
        }

        private void DetermineDisconnectedState()
        {
            // Only a present but disconnected product shows the banner. The method returns early
            // so the text from a previous disconnected state is left as it was and is merely
            // hidden.
            if (CurrentProduct == null || IsProductConnected)
            {
                ConnectionInfoControlViewModel.IsVisible = false;
                return;
            }

            ConnectionInfoControlViewModel.IsVisible = true;

            if (CurrentProduct?.IsPortableProduct == true)
            {
                // Only an explicit true picks the "not connected" message with the wink glyph. Any
                // other value shows the Bluetooth-required text with the broken-link glyph.
                if (_appManagers.BluetoothManager.IsBluetoothTurnedOn == true)
                {
                    ConnectionInfoControlViewModel.SetDisconnectedState(
                        FeatureResources.DiagnosticsProductNotConnected,
                        null,
                        FontImageEnum.wink);
                }
                else
                {
                    ConnectionInfoControlViewModel.SetDisconnectedState(
                        FeatureResources.GeneralBluetoothRequired,
                        null,
                        FontImageEnum.broken_link_active);
                }
            }
            else
            {
                // For example, a non-portable product seen while the phone is on Wi-Fi reads "not
                // reachable". The same product with the phone off Wi-Fi reads "Wi-Fi required".
                var notConnectedText = _networkPlatformAdapter.IsOnWifi
                    ? FeatureResources.GeneralNotReachable
                    : FeatureResources.GeneralWi_fiRequired;

                // Named arguments skip the middle parameter, and this branch passes an image type
                // as the icon instead of a font glyph.
                ConnectionInfoControlViewModel.SetDisconnectedState(
                    name: notConnectedText,
                    icon: Core.Models.Images.ImageType.Waiting);
            }
        }

        private async Task ShowPromptToUserIfAppropriateAsync()
        {
            // The same condition is checked inside the handler again; this guard keeps a tap
            // silent when nothing applies.
            if (_connectivityDialogHandler.HasDialogToShow(CurrentProduct))
            {
                await _connectivityDialogHandler.ShowNoConnectivityDialogIfNeededAsync(CurrentProduct);
            }
        }
    }

    /// <summary>
    /// Decides whether a missing Bluetooth or Wi-Fi connection warrants a dialog for a product, and
    /// shows it through the dialog manager.
    /// </summary>
    public class ConnectivityDialogHandler
    {
        private readonly IAppManagers _appManagers;
        private readonly IDialogManager _dialogManager;
        private readonly INetworkPlatformAdapter _networkPlatformAdapter;

        public ConnectivityDialogHandler(
            IAppManagers appManagers,
            IDialogManager dialogManager,
            INetworkPlatformAdapter networkPlatformAdapter)
        {
            _appManagers = appManagers;
            _dialogManager = dialogManager;
            _networkPlatformAdapter = networkPlatformAdapter;
        }

        /// <summary>
        /// Both checks are evaluated, and the result is true when either the Bluetooth or the Wi-Fi
        /// condition holds for the product.
        /// </summary>
        public bool HasDialogToShow(IProduct product)
        {
            var hasBluetoothDialog = HasBluetoothDialogToShow(product);
            var hasWifiDialog = HasWifiDialogToShow(product);

            return hasBluetoothDialog || hasWifiDialog;
        }

        public async Task ShowNoConnectivityDialogIfNeededAsync(IProduct product)
        {
            // The Bluetooth case wins and returns at once, so one call shows at most one dialog.
            if (HasBluetoothDialogToShow(product))
            {
                await ShowBluetoothRequiredDialogAsync();

                return;
            }

            Unfinished.Maintenance.FUTURE("Show wifi dialogs, if needed, using the ConnectivityDialogHandler");
        }

        private bool HasBluetoothDialogToShow(IProduct product)
        {
            // A null product makes the first test true but the second false, so it returns false.
            // A portable product that is not connected returns true only when Bluetooth is off.
            if (product?.IsConnected != true && product?.IsPortableProduct == true)
            {
                // Only an explicit false counts as Bluetooth being off here.
                return _appManagers.BluetoothManager.IsBluetoothTurnedOn == false;
            }

            return false;
        }

        private bool HasWifiDialogToShow(IProduct product)
        {
            // IsPortableProduct must be exactly false, so a null product gives null and returns
            // false. A non-portable, unconnected product needs a dialog only when the device is
            // off Wi-Fi.
            if (product?.IsConnected != true && product?.IsPortableProduct == false)
            {
                return _networkPlatformAdapter.IsOnWifi == false;
            }

            return false;
        }

        private async Task ShowBluetoothRequiredDialogAsync()
        {
            await ShowDialogAsync(FeatureResources.GeneralBluetoothTurnOn, FeatureResources.GeneralBluetoothTurnOnDescription);
        }

        private async Task ShowWifiDialogAsync(IProduct product)
        {
            // Picks the Wi-Fi-required dialog when the device is off Wi-Fi, and otherwise the
            // product-not-reachable dialog.
            if (!_networkPlatformAdapter.IsOnWifi)
            {
                await ShowWifiRequiredDialogAsync();
            }
            else
            {
                await ShowWifiProductNotReachableDialogAsync(product);
            }
        }

        private async Task ShowWifiRequiredDialogAsync()
        {
            await ShowDialogAsync(FeatureResources.GeneralWi_fiRequired, FeatureResources.EnableWifiOnYourDeviceDescription);
        }

        private async Task ShowWifiProductNotReachableDialogAsync(IProduct? product)
        {
            // A null, empty or whitespace SSID falls back to the generic router label, so the
            // message always names some network.
            var ssid = !string.IsNullOrWhiteSpace(_networkPlatformAdapter.NetworkInfo?.Ssid)
                ? _networkPlatformAdapter.NetworkInfo?.Ssid
                : FeatureResources.DiagnosticsRouter;

            await ShowDialogAsync(
                FeatureResources.GeneralXXXIsNotReachable.SafeFormat(product?.FriendlyName),
                FeatureResources.CheckMobileDeviceIsOnNetwork.SafeFormat(ssid));
        }

        private async Task ShowDialogAsync(string title, string message)
        {
            // Every connectivity dialog uses this hero layout with one small primary button. That
            // button's command dismisses through the same dialog manager that displayed it.
            var viewModel = new HeroDialogViewModel(title: title, description: message);
            viewModel.SmallPrimaryButtonViewModel.Text = FeatureResources.GeneralDismiss;
            viewModel.SmallPrimaryButtonViewModel.Command = new RelayCommand(() => _dialogManager.DismissAsync());

            await _dialogManager.DisplayHeroNofiticationAsDialogAsync(viewModel);
        }
    }
}
