/*
 * Drives one step of product setup that asks the user to join the product's hotspot. The
 * constructor sets the title and a primary button. When the view initializes, it reads the product
 * type from the shared SetupConductor parameters and formats the body text with that type's
 * display name. The button opens the device Wi-Fi settings, waits until the app goes to the
 * background, and only then moves the setup conductor on.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Navigation;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Pages.Setup.Generic;
using OneApp.PageModels.Home;
using OneApp.Setup;
using OneApp.Strings;
using OneApp.Utilities.App;

namespace OneApp.PageModels.Products
{
    public class ConnectToHotspotPageModel : ImageTextArchetypeViewModel
    {
        private readonly IExternalAppService _externalAppService;

        public ConnectToHotspotPageModel(IExternalAppService externalAppService)
        {
            PageTitle = FeatureResources.PageTitleConnectHotspot;
            _externalAppService = externalAppService;

            FooterViewModel.UsePrimaryButton(FeatureResources.SetupBluetoothPairingSetupSettings, new RelayCommand(GoToSettings));
        }

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            ProductImageType = ProductImageType.Hero2Static;
            // If there is no ProductSetup yet, or it has no product type, the value falls back to
            // Unknown so the text formatting below still has a display name.
            ProductType = SetupConductor.Parameters.ProductSetup?.ProductType ?? Core.Models.Product.ProductType.Unknown;
            FormattedText = new Core.Models.Common.Text.FormattedText(FeatureResources.ConnectToHotspotLabelBody.SafeFormat(ProductType.DisplayName));

            return base.OnViewInitializedAsync(parameters);
        }

        private async void GoToSettings()
        {
            _externalAppService.OpenWiFiSettings();
            
            // Advancing only after the app has gone to the background means the next component is
            // already in place when the user returns from Settings.
            await ApplicationStateHandler.WaitForApplicationStateToChangeAsync(ApplicationState.InBackground);
            await SetupConductor.NextComponentAsync();
        }
    }
}
