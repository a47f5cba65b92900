/*
 * Lists the Bluetooth pairings of one product, found by the jabber id passed in the navigation
 * parameters. While the page is loaded it listens to the product's pairings-changed event. Each
 * event, plus one forced call at load, fetches the full pairing list again and rebuilds the cells,
 * footer text and body text. The footer button starts pairing and reports the outcome in a
 * snackbar. Tapping a pairing opens a sheet whose single unpair action deletes it and then
 * refreshes the list.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Catalogs;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Appearance;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Bluetooth;
using OneApp.Core.Models.Style;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.ContentSection;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Utilities.App;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Bluetooth;

namespace OneApp.PageModels.Products.Settings
{
    internal class BluetoothPairingsPageModel : ListArchetypeViewModel
    {
        /// <summary>
        /// This is the key under which navigation must pass the jabber id; OnViewInitializedAsync
        /// indexes the dictionary directly, so a missing key throws KeyNotFoundException.
        /// </summary>
        public const string ProductJabberKey = nameof(ProductJabberKey);
        /// <summary>
        /// The services are wrapped in Lazy and resolved on first use through the private
        /// properties below.
        /// </summary>
        private readonly Lazy<IProductList> _productList;
        private readonly Lazy<ISnackbarManager> _snackbarManager;
        private readonly Lazy<ISheetManager> _sheetManager;
        /// <summary>
        /// Set in OnViewInitializedAsync. Load, unload and every command handler read it, so view
        /// initialization has to run first.
        /// </summary>
        private IProduct _product;
        private string _bodyText;

        public BluetoothPairingsPageModel(
            Lazy<IProductList> productList,
            Lazy<ISnackbarManager> snackbarManager,
            Lazy<ISheetManager> sheetManager)
        {
            _productList = productList;
            _snackbarManager = snackbarManager;
            _sheetManager = sheetManager;
            PageTitle = FeatureResources.PairedDevicesTitle;
            FooterViewModel.IsStatic = true;
            FooterViewModel.UsePrimaryButton(
                FeatureResources.GeneralPairNewDevice,
                new RelayCommand(StartPairing));
            // This is a placeholder until the first refresh, which replaces it with text formatted
            // with the product's display name.
            BodyText = FeatureResources.PairedDevicesNoDevices;
        }

        public string BodyText
        {
            get => _bodyText;
            set => Set(ref _bodyText, value);
        }

        private IProductList ProductList => _productList.Value;

        private ISnackbarManager SnackbarManager => _snackbarManager.Value;

        private ISheetManager SheetManager => _sheetManager.Value;

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            string jabber = parameters[ProductJabberKey];
            _product = ProductList.ResolveByJabberId(jabber);

            return base.OnViewInitializedAsync(parameters);
        }

        protected override Task OnDerivedLoadAsync()
        {
            // The handler is called once by hand right after subscribing, so the list fills at
            // once instead of waiting for the first change event; the handler ignores sender and
            // args, so null is harmless.
            _product.BluetoothPairing.BluetoothPairingsChanged += OnBluetoothPairingsChanged;
            OnBluetoothPairingsChanged(this, null!);
            return base.OnDerivedLoadAsync();
        }

        protected override Task OnDerivedUnloadAsync()
        {
            // Removing the same delegate stops refreshes after unload and drops the product
            // event's reference to this page.
            _product.BluetoothPairing.BluetoothPairingsChanged -= OnBluetoothPairingsChanged;
            return base.OnDerivedUnloadAsync();
        }

        private async void StartPairing()
        {
            bool success = await _product.BluetoothPairing.StartPairingAsync();
            // On success the snackbar shows the started text with a checkmark; on failure it shows
            // the failed text with an error icon. Either way it stays for 5 seconds.
            string text = success ? FeatureResources.PairedDevicesPairingStarted : FeatureResources.PairedDevicesPairingFailed;
            FontImageEnum icon = success ? FontImageEnum.Checkmark : FontImageEnum.Error;
            var snackbar = new MelteFenSimpleAlertNotificationViewModel(text)
            {
                IsVisible = true,
                FeatureFontIcon = icon,
                DurationInSeconds = 5
            };

            SnackbarManager.DisplaySnackbarAsync(snackbar);
        }

        /// <summary>
        /// Each change discards the old cells and builds a new collection from a fresh fetch
        /// instead of patching the old one.
        /// </summary>
        private async void OnBluetoothPairingsChanged(object sender, EventArgs e)
        {
            List<BluetoothPairing> newPairings = await _product.BluetoothPairing.GetBluetoothPairingsAsync();

            List<CommandActionCellViewModel> items = newPairings
                .Select(bluetoothItem => CreateCommandAction(bluetoothItem))
                .ToList();

            ActionList = new ObservableCollection<ActionCellBaseViewModel>(items);

            // Footer and body text are set on the main thread. Example: zero pairings gives the
            // start-pairing button text and the no-devices body; one or more pairings give
            // pair-new-device and the description body.
            UiContext.InvokeOnMainThread(() =>
            {
                if (newPairings.Any())
                {
                    FooterViewModel.Primary.Text = FeatureResources.GeneralPairNewDevice;
                    BodyText = FeatureResources.PairedDevicesDescription.SafeFormat(_product.ProductType.DisplayName);
                }
                else
                {
                    FooterViewModel.Primary.Text = FeatureResources.PairedDevicesStartPairing;
                    BodyText = FeatureResources.PairedDevicesNoDevices.SafeFormat(_product.ProductType.DisplayName);
                }
            });
        }

        /// <summary>
        /// Every cell shares the same kind of command and carries its pairing as the command
        /// parameter, so OpenItemSheetAsync receives the tapped pairing.
        /// </summary>
        private CommandActionCellViewModel CreateCommandAction(BluetoothPairing bluetoothItem)
        {
            string name = bluetoothItem.Name;
            var command = new RelayCommand<BluetoothPairing>(OpenItemSheetAsync);
            ImageType iconType = ImageType.HeadphonesBastille;
            object payload = bluetoothItem;

            return new CommandActionCellViewModel(name, command, iconType, commandParameter: payload);
        }

        /// <summary>
        /// The sheet offers one action. Only a result equal to the unpair text deletes the pairing;
        /// any other result, such as a dismissed sheet, does nothing.
        /// </summary>
        private async void OpenItemSheetAsync(BluetoothPairing bluetoothItem)
        {
            string unpairText = FeatureResources.StereoPairingUnpairDevicesAcceptPopupText;
            var actions = new List<string>
            {
                unpairText
            };

            string res = await SheetManager.DisplaySelectListAsync(
                bluetoothItem.Name,
                actions, null);

            if (res == unpairText)
            {
                // The loading indicator covers the delete, the minimum delay and the start of the
                // refresh. The refresh is async void, so the scope ends before its fetch
                // completes.
                using (PageLoader.CreateLoadingScope())
                {
                    try
                    {
                        await _product.BluetoothPairing.DeleteBluetoothPairingAsync(bluetoothItem.Address);
                        // After a successful delete, the loader stays visible for at least
                        // MinimumLoadingDurationInMs; when the delete throws, this delay is
                        // skipped.
                        await Task.Delay(MinimumLoadingDurationInMs);
                    }
                    catch
                    {
                        // Any exception from the delete becomes an error snackbar instead of
                        // reaching the async void caller.
                        SnackbarManager.DisplaySnackbarAsync(new MelteFenSimpleAlertNotificationViewModel(FeatureResources.PairedDevicesDeleteFailed)
                        {
                            IsVisible = true,
                            FeatureFontIcon = FontImageEnum.Error,
                            DurationInSeconds = 5,
                        });
                    }

                    // The refresh runs whether the delete succeeded or failed, so the list shows
                    // what the product reports.
                    OnBluetoothPairingsChanged(this, null!);
                }
            }
        }
    }
}
