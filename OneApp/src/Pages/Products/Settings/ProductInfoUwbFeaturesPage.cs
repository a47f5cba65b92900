using Microsoft.Maui.Controls;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Settings;

namespace OneApp.Pages.Products.Settings {
    /// <summary>
    /// Product info uwb features.
    /// </summary>
    class ProductInfoUwbFeaturesPage : ContentArchetype<ProductInfoUwbFeaturesViewModel> {
        readonly ProductInfoUwbFeaturesViewModel _viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductInfoUwbFeaturesPage"/> class.
        /// </summary>
        /// <param name="viewModel"> The view model containing state about this view.</param>
        public ProductInfoUwbFeaturesPage(ProductInfoUwbFeaturesViewModel viewModel) : base(viewModel) {
            _viewModel = viewModel;
            CreateUiElements();
        }

        /// <summary>
        /// Each child is built directly from its own view model; order is description, switch, then
        /// sweet spot information.
        /// </summary>
        void CreateUiElements() {
            var mainContainer = new ContentView();
            mainContainer.Content = new StackLayout {
                Children =
                {
                   new BodyTextView(_viewModel.DescriptionViewModel),
                   new SwitchActionCell(_viewModel.EnableUwbSwitchCellViewModel),
                   new InformationTextView(_viewModel.SweetSpotInformationTextViewModel),
                }
            };

            Container = mainContainer;
        }
    }
}
