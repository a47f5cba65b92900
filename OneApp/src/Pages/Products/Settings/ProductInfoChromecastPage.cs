/*
 * Builds the Chromecast info page as a vertical list of five action cells followed by a built-in
 * image. Each cell gets its own sub view model from the page model as its binding context, so it
 * reads its state without binding to the page model itself. The children are added in display
 * order and then wrapped in a ContentView before being handed to Container.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.InfoDetails;

namespace OneApp.Pages.Products.Settings {
    public class ProductInfoChromecastPage : ContentArchetype<ProductInfoCastViewModel> {
        readonly ProductInfoCastViewModel _viewModel;

        public ProductInfoChromecastPage(ProductInfoCastViewModel viewModel) : base(viewModel) {
            _viewModel = viewModel;
            CreateUiElements();
        }

        void CreateUiElements() {
            var contentLayout = new StackLayout();

            // The version info cell comes first, then the usage switch, then three command cells
            // for privacy terms, privacy settings and licenses.
            var informationActionCell = new InfoActionCell { BindingContext = _viewModel.VersionActionCellViewModel };
            var switchActionCell = new SwitchActionCell { BindingContext = _viewModel.UsageSwitchCellViewModel };
            var privacyTermsActionCell = new CommandActionCell { BindingContext = _viewModel.PrivacyTermsCellViewModel };
            var privacySettingsActionCell = new CommandActionCell { BindingContext = _viewModel.PrivacySettingsCellViewModel };
            var licenseActionCell = new CommandActionCell { BindingContext = _viewModel.LicenseCellViewModel };

            // CenterAndExpand lets the image take the leftover vertical space below the cells and
            // center in it, while its width is fixed by the shared size and AspectFit keeps its
            // proportions.
            var image = new CustomImage {
                LocalImage = ImageType.ChromecastBuiltin,
                WidthRequest = OneApp.Controls.Styles.SharedDimens.ChromecastBuiltInSize,
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            contentLayout.Children.Add(informationActionCell);
            contentLayout.Children.Add(switchActionCell);
            contentLayout.Children.Add(privacyTermsActionCell);
            contentLayout.Children.Add(privacySettingsActionCell);
            contentLayout.Children.Add(licenseActionCell);
            contentLayout.Children.Add(image);

            // The stack is wrapped in a ContentView rather than assigned directly.
            Container = new ContentView { Content = contentLayout };
        }
    }
}
