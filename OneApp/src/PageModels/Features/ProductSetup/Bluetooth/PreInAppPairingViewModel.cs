/*
 * Shows the screen that comes before Bluetooth pairing, with the product image and a body text. It
 * offers two choices. The primary button moves the setup flow to its next component. The secondary
 * "later" button skips the current setup phase. Both calls start in the background, so the button
 * handler returns at once.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Features.ProductSetup.Bluetooth;

public class PreInAppPairingViewModel : ImageTextArchetypeViewModel
{
    public PreInAppPairingViewModel()
    {
        PageTitle = FeatureResources.InAppPairingTitleBluetooth;
        // The product type is resolved once, at construction, from the product info in the setup
        // parameters.
        ProductType = ProductTypeFactory.GetByProductInfo(SetupConductor.Parameters?.ProductInfo);
        ProductImageType = ProductImageType.BleConnectivity;
        FormattedText = new FormattedText(FeatureResources.InAppPairingPrePairingBody);
        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(
            FeatureResources.ProductGuideStartBlueoothPairing,
            new RelayCommand(StartPairing));
        FooterViewModel.UseSecondaryButton(
            FeatureResources.GeneralLater,
            new RelayCommand(Skip));
    }

    /// <summary>
    /// RunNonBlocking starts the conductor call without awaiting it, so the command returns before
    /// navigation finishes.
    /// </summary>
    private void StartPairing() => BackgroundTask.RunNonBlocking(SetupConductor.NextComponentAsync());

    private void Skip() => BackgroundTask.RunNonBlocking(SetupConductor.SkipCurrentPhaseAsync());
}
