/*
 * Builds a fixed-height, tappable card for one product in a selector list. The card is a three-row
 * grid: a yellow "nearby" badge at the top, the product image in the middle and the product title
 * at the bottom. The constructor calls each setup step once; the steps share no state beyond the
 * grid they add children to. Every visual part is data-bound to the cell's BindingContext, so one
 * instance can show any item view model that has the bound properties.
 */
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Converters.Accessibility;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Pages.Products.Selector;
using OneApp.Styles;
using OneApp.ViewModels;
using ProductSelectorGroupItemViewModel = OneApp.PageModels.Features.Products.Selector.AddProductCellViewModel;

namespace OneApp.Views.Cells
{
    public class AddProductCell : ActionCellBase
    {
        public AddProductCell()
        {
            SetupContainer();
            SetupImage();
            SetupProductName();
            SetupNearbyLabel();
        }

        private void SetupContainer()
        {
            HeightRequest = 200;
            Margin = new Thickness(0, 0, 0, 8);

            Padding = new Thickness(0);
            AccessibilityHelper.SetAccessibilityRole(this, AccessibilityViewType.Button);

            // Opacity comes from the view model, so the card dims or brightens with the item's
            // state and needs no code here.
            this.SetBinding(OpacityProperty, nameof(ProductSelectorGroupItemViewModel.Opacity));
            // Screen readers get one description that SemanticProductCellConverter builds from
            // both Title and IsNearby, so the nearby state is announced with the name. The
            // description is rebuilt when either property changes.
            SetBinding(AccessibilityBehaviour.DescriptionProperty,
                new MultiBinding
                {
                    Bindings =
                    {
                        new Binding(nameof(ProductSelectorGroupItemViewModel.Title)),
                        new Binding(nameof(ProductSelectorGroupItemViewModel.IsNearby))
                    },
                    Converter = new SemanticProductCellConverter()
                }
            );

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.SetBinding(
                TapGestureRecognizer.CommandProperty, nameof(ProductSelectorGroupItemViewModel.ClickCommand));
            // The "." path binds the parameter to the BindingContext itself, so ClickCommand
            // receives the tapped item's view model.
            tapGestureRecognizer.SetBinding(
                TapGestureRecognizer.CommandParameterProperty, ".");

            // The same command and parameter are also bound for Android accessibility activation,
            // so screen-reader users trigger the same action as a tap.
            this.SetBinding(AccessibilityBehaviour.AndroidCommandProperty,
                nameof(ProductSelectorGroupItemViewModel.ClickCommand));
            this.SetBinding(AccessibilityBehaviour.AndroidCommandParameterProperty, ".");

            GestureRecognizers.Add(tapGestureRecognizer);

            // Row heights 40 + 130 + 30 add up to the 200 HeightRequest above; changing one
            // without the other clips or pads the card. Row 0 holds the badge, row 1 the image and
            // row 2 the title.
            RowDefinitions = new RowDefinitionCollection
            {
                new() { Height = 40 },
                new() { Height = 130 },
                new() { Height = 30 }
            };
        }

        private void SetupImage()
        {
            var productImage = new AddProductImageView
            {
                Margin = new Thickness(14, 14, 14, 16)
            };

            // The image picks its picture from ProductType and follows changes to that property.
            productImage.SetBinding(AddProductImageView.ProductTypeProperty,
                nameof(ProductSelectorGroupItemViewModel.ProductType));

            Grid.SetRow(productImage, 1);
            Grid.SetRowSpan(productImage, 1);
            Grid.SetColumn(productImage, 0);
            Grid.SetColumn(productImage, 2);

            // Add Subviews.
            Children.Add(productImage);
        }

        private void SetupProductName()
        {
            // Tail truncation keeps long titles inside the 30-high bottom row.
            var productName = new B22Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(8, 0, 8, 0)
            };

            productName.SetBinding(B22Label.TextProperty, nameof(ProductSelectorGroupItemViewModel.Title));

            Grid.SetRow(productName, 2);
            Grid.SetColumn(productName, 0);

            // Add Subviews.
            Children.Add(productName);
        }

        private void SetupNearbyLabel()
        {
            // Start alignment makes the badge hug its text width instead of stretching across the
            // card.
            var boxView = new Border()
            {
                BackgroundColor = RalvinexColors.RalvinexYellow,
                HorizontalOptions = LayoutOptions.Start,
                StrokeShape = new RoundRectangle
                {
                    CornerRadius = 2,
                    StrokeThickness = 0
                },
                Margin = 8,
                Padding = new Thickness(8, 0, 8, 0)
            };

            // The whole badge is hidden when IsNearby is false, not just its label, so no empty
            // yellow box is left behind.
            boxView.SetBinding(IsVisibleProperty, nameof(ProductSelectorGroupItemViewModel.IsNearby));

            // The tag text is a fixed resource string; only the badge's visibility changes from
            // item to item.
            var nearbyProduct = new B22Label
            {
                Text = Strings.FeatureResources.ProductSelectorNearbyTag,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };

            boxView.Content = nearbyProduct;

            Grid.SetRow(boxView, 0);
            Grid.SetColumn(boxView, 0);

            // Add Subviews.
            Children.Add(boxView);
        }
    }
}
