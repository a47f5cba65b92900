/*
 * Shows a product manual image, followed by one grouped list of info cells for each entry in the
 * page model's Controls collection. The page listens for PropertyChanged on the model. Whenever
 * Controls is reported as changed, it clears the stack and rebuilds the image and every group from
 * scratch.
 */
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Commons.Actions;
using OneApp.PageModels.Features.Products.SettingPreferences.Control;
using OneApp.PageModels.Products.Guides;
using OneApp.Translations.Extensions;
using OneApp.Views.Cells;
using CollectionExtension = OneApp.Controls.Common.CollectionExtension;

namespace OneApp.Pages.Products.Guides
{
    public class ProductControlsGuidePage : ContentArchetype
    {
        private readonly ProductControlsGuidePageModel _viewModel;
        private readonly StackLayout _mainStack = new StackLayout();

        public ProductControlsGuidePage(ProductControlsGuidePageModel viewModel) : base(viewModel)
        {
            _viewModel = viewModel;
            _viewModel.PropertyChanged += ViewModel_PropertyChanged;

            InitUI();
        }

        private void InitUI()
        {
            // Clearing first stops a rebuild from adding a second image and duplicate groups next
            // to the existing ones.
            _mainStack.Children.Clear();
            _mainStack.Children.Add(new CustomImage
            {
                Aspect = Aspect.AspectFit,
                ProductInfo = _viewModel.ProductInfo,
                ProductImage = ProductImageType.WelratraManual
            });
            AddControls();

            // Container is reassigned to the same stack on every rebuild.
            Container = _mainStack;
        }

        private void AddControls()
        {
            // A null Controls leaves only the image, and a later Controls change rebuilds the
            // page.
            if (_viewModel.Controls == null) return;

            foreach (var elem in _viewModel.Controls)
            {
                var groupedActionCellsView = new GroupedActionCellsView<InfoActionCellViewModel>(elem);
                // A bottom margin of 28 separates one group from the next.
                groupedActionCellsView.Margin = new Thickness(0, 0, 0, 28);
                _mainStack.Children.Add(groupedActionCellsView);
            }
        }

        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property changes are ignored, so a new ProductInfo does not refresh the image.
            if (nameof(ProductControlsGuidePageModel.Controls) == e.PropertyName)
            {
                InitUI();
            }
        }
    }
}
