/*
 * Builds and shows hero dialogs about product connection and pairing problems, each through the
 * same steps. Each method chooses a title, description and product image, wires the button
 * commands, and hands the view model to the dialog manager. It then waits on the view model's
 * TaskCompletionSource. Descriptions are resource strings formatted with the product name, with
 * break keywords turned into new lines. Earbud products pick text and image by whether the case or
 * the buds are meant, and other products get headphone text and the default image. Only the
 * Bluetooth connection notice returns a value, true when its Got it button completes it.
 */
using CommunityToolkit.Mvvm.Input;

using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.Managers.Dialogs.SyrotecDialogs
{
    public class SyrotecConnectionDialogDisplayer
    {
        private readonly IDialogManager _dialogManager;
        /// <summary>
        /// Used only by the Go to settings buttons, to open the system Bluetooth settings.
        /// </summary>
        private readonly IExternalAppService _externalAppService;

        public SyrotecConnectionDialogDisplayer(IDialogManager dialogManager, IExternalAppService externalAppService)
        {
            _dialogManager = dialogManager;
            _externalAppService = externalAppService;
        }

        public async Task DisplayPowerOnCaseDialogAsync(string friendlyName, ProductType productType)
        {
            // The friendly name fills the title's placeholder; the description carries no
            // product-specific value.
            string title = FeatureResources.PowerOnCase.SafeFormat(friendlyName);
            string description = FeatureResources.ToContinueSetupDescription.ReplaceBreakKeywordsWithNewLines();

            HeroDialogViewModel vm = new(
                title: title,
                description: description,
                productType: productType,
                productImageType: ProductImageType.Product_Single);

            vm.SmallSecondaryButtonViewModel.Text = FeatureResources.GeneralGotIt;
            // This button only dismisses the dialog. The method returns once
            // vm.TaskCompletionSource.Task completes, and this command does not complete it.
            vm.SmallSecondaryButtonViewModel.Command = new AsyncRelayCommand(async () =>
            {
                await _dialogManager.DismissAsync();
            });

            await _dialogManager.DisplayHeroNofiticationAsDialogAsync(vm);

            await vm.TaskCompletionSource.Task;
        }

        public async Task<bool> NotifyMissingBluetoothConnectionWhenOnAccountAsync(
            ProductType productType,
            string productName,
            bool isEarbudCase)
        {
            // A null or empty name falls back to the product type's BLE name. It falls back to the
            // generic product text when productType is null or has no BLE name.
            if (productName.IsNullOrEmpty())
            {
                productName = productType?.BleName ?? FeatureResources.GeneralProduct;
            }

            string bodyText;

            // Example: for earbuds with isEarbudCase true, the case text and the black case image
            // are chosen. With false, the earbud text and the right earbud image are chosen. Any
            // other product gets the headphone text and keeps the enum's default image.
            if (productType.IsEarbudProductType())
            {
                bodyText = isEarbudCase
                    ? FeatureResources.MissingBluetoothConnectionEarbudCaseDialogText
                    : FeatureResources.MissingBluetoothConnectionEarbudDialogText;
            }
            else
            {
                bodyText = FeatureResources.MissingBluetoothConnectionHeadphoneDialogText;
            }

            string description = bodyText
                .SafeFormat(productName)
                .ReplaceBreakKeywordsWithNewLines();

            ProductImageType imageType = default;
            if (productType.IsEarbudProductType())
            {
                imageType = isEarbudCase
                    ? ProductImageType.Case_Black
                    : ProductImageType.Earbuds_Right;
            }

            HeroDialogViewModel vm = new(
                title: FeatureResources.MissingBluetoothConnectionDialogTitle.ReplaceBreakKeywordsWithNewLines(),
                description: description,
                productType: productType,
                productImageType: imageType);

            vm.SmallSecondaryButtonViewModel.Text = FeatureResources.GeneralGotIt;
            vm.SmallSecondaryButtonViewModel.Command = new AsyncRelayCommand(async () =>
            {
                // The result is set before dismissing, so the awaiting caller receives true once
                // the button is pressed. TrySetResult, unlike SetResult, does not throw if the
                // source is already completed, for example by a second press.
                vm.TaskCompletionSource.TrySetResult(true);
                await _dialogManager.DismissAsync();
            });

            await _dialogManager.DisplayHeroNofiticationAsDialogAsync(vm);

            // The value comes from whatever completes the source; this method's own button only
            // supplies true.
            return await vm.TaskCompletionSource.Task;
        }

        public async Task NotifyMissingControlServiceDuringFtsAsync(ProductType productType)
        {
            // Texts and image are fixed here, so productType is only passed through to the view
            // model.
            HeroDialogViewModel vm = new(
                title: FeatureResources.StartBluetoothPairingTitle.ReplaceBreakKeywordsWithNewLines(),
                description: FeatureResources.StartBluetoothPairingDescription.ReplaceBreakKeywordsWithNewLines(),
                productType: productType,
                productImageType: ProductImageType.BlueToothGeneric);

            vm.SmallSecondaryButtonViewModel.Text = FeatureResources.GeneralGotIt;
            vm.SmallSecondaryButtonViewModel.Command = new AsyncRelayCommand(async () =>
            {
                await _dialogManager.DismissAsync();
            });

            await _dialogManager.DisplayHeroNofiticationAsDialogAsync(vm);

            await vm.TaskCompletionSource.Task;
        }

        public async Task DisplayNewProductPairingRequiredDialogDuringFtsAsync(
            ProductType productType,
            string productName,
            bool isEarbudCase)
        {
            string bodyText;

            // Same earbud, case and headphone choice as the missing-connection notice, but with
            // pairing-failure texts. An empty productName is formatted in as it is.
            if (productType.IsEarbudProductType())
            {
                bodyText = isEarbudCase
                    ? FeatureResources.PairingWentWrongEarbudCaseDescription
                    : FeatureResources.PairingWentWrongEarbudsDescription;
            }
            else
            {
                bodyText = FeatureResources.PairingWentWrongHeadphonesDescription;
            }

            string description = bodyText
                .SafeFormat(productName)
                .ReplaceBreakKeywordsWithNewLines();

            ProductImageType imageType = default;
            if (productType.IsEarbudProductType())
            {
                imageType = isEarbudCase
                    ? ProductImageType.Case_Black
                    : ProductImageType.Earbuds_Right;
            }

            HeroDialogViewModel vm = new(
                title: FeatureResources.GeneralSomethingWentWrong,
                description: description,
                productType: productType,
                productImageType: imageType);

            vm.SmallPrimaryButtonViewModel.Text = FeatureResources.GeneralTryAgain;
            // Try again only dismisses the dialog and sets no result of its own.
            vm.SmallPrimaryButtonViewModel.Command = new AsyncRelayCommand(async () =>
            {
                await _dialogManager.DismissAsync();
            });

            vm.SmallSecondaryButtonViewModel.Text = FeatureResources.GeneralGoToSettings;
            // Go to settings neither dismisses nor completes the source. The dialog stays open
            // while the Bluetooth settings are opened on the main thread.
            vm.SmallSecondaryButtonViewModel.Command = new RelayCommand(() =>
            {
                UiContext.InvokeOnMainThread(_externalAppService.OpenBluetoothSettings);
            });

            await _dialogManager.DisplayHeroNofiticationAsDialogAsync(vm);

            await vm.TaskCompletionSource.Task;
        }

        public async Task DisplayDeveloperDialogWhenBleConnectionTimeoutDuringFtsDialogAsync(
            ProductType productType,
            string productName,
            bool isEarbudCase)
        {
            // Outside internal or debug builds nothing is shown and the returned task completes at
            // once.
            if (!StaticBuildTypeManager.IsInternalOrDebug)
            {
                return;
            }

            // Fixed English text, not a resource string. productName is not used anywhere in this
            // dialog.
            string bodyText = "Connection timeout happened - consider turning off/on bluetooth, if the OS have a hanging ghost connection";

            ProductImageType imageType = default;
            // The image choice matches the other earbud dialogs. Here Got it is the primary button
            // and only dismisses the dialog.
            if (productType.IsEarbudProductType())
            {
                imageType = isEarbudCase
                    ? ProductImageType.Case_Black
                    : ProductImageType.Earbuds_Right;
            }

            HeroDialogViewModel vm = new(
                title: "Connection timed out",
                description: bodyText,
                productType: productType,
                productImageType: imageType);

            vm.SmallPrimaryButtonViewModel.Text = FeatureResources.GeneralGotIt;
            vm.SmallPrimaryButtonViewModel.Command = new AsyncRelayCommand(async () =>
            {
                await _dialogManager.DismissAsync();
            });

            vm.SmallSecondaryButtonViewModel.Text = FeatureResources.GeneralGoToSettings;
            vm.SmallSecondaryButtonViewModel.Command = new RelayCommand(() =>
            {
                UiContext.InvokeOnMainThread(_externalAppService.OpenBluetoothSettings);
            });

            await _dialogManager.DisplayHeroNofiticationAsDialogAsync(vm);

            await vm.TaskCompletionSource.Task;
        }
    }
}
