/*
 * Builds a tappable header card for the product selector as a grid of three fixed rows (40, 231
 * and 72) and two columns. Each Setup method adds one piece in turn: the grid itself, the product
 * image, the title, a "nearby" tag and an arrow badge. Every piece reads from the same binding
 * context, an AddProductCellViewModel. The card stays hidden until a binding context arrives, and
 * a tap runs that model's ClickCommand with the model itself as the parameter.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Converters.Accessibility;
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Providers;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product;
using OneApp.PageModels.Features.Products.Selector;
using OneApp.Strings;
using OneApp.Styles;
using AddProductHeaderViewModel = OneApp.PageModels.Features.Products.Selector.AddProductCellViewModel;

namespace OneApp.Pages.Products.Selector;

public class AddProductHeaderView : ActionCellBase
{
    public AddProductHeaderView()
    {
        SetupContainer();
        SetupImage();
        SetupProductName();
        SetupNearbyLabel();
        SetupArrow();
    }
  
    /// <summary>
    /// A null context hides the whole card. A non-null context shows it. Because SetupContainer
    /// starts with IsVisible false, the card is hidden until a view model is assigned.
    /// </summary>
    protected override void OnBindingContextChanged()
    {
        IsVisible = BindingContext != null;
        base.OnBindingContextChanged();
    }

    private void SetupContainer()
    {
        IsVisible = false;
        // Equals the sum of the row heights (40 + 231 + 72 = 343), so the rows fill the card
        // exactly.
        HeightRequest = 343;
        Margin = new Thickness(8, 16, 0, 0);
        Padding = new Thickness(0);
        BackgroundColor = RalvinexColors.RalvinexWhite;

        AccessibilityHelper.SetAccessibilityRole(this, AccessibilityViewType.Button);
        // The screen-reader description is built by the converter from both Title and IsNearby, so
        // it refreshes when either value changes.
        SetBinding(AccessibilityBehaviour.DescriptionProperty, new MultiBinding
        {
            Bindings = new System.Collections.ObjectModel.Collection<BindingBase>
            {
                new Binding(nameof(AddProductHeaderViewModel.Title)),
                new Binding(nameof(AddProductHeaderViewModel.IsNearby))
            },
            Converter = new SemanticProductCellConverter()
        });

        // The tap command and its parameter both come from the binding context, so ClickCommand
        // receives the cell's own view model.
        var tapGestureRecognizer = new TapGestureRecognizer();
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(AddProductHeaderViewModel.ClickCommand));
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, "."); // "." returns the binding context
        
        // The same command and parameter are also bound through AccessibilityBehaviour's Android
        // command properties, giving a second route to ClickCommand besides the tap gesture.
        this.SetBinding(AccessibilityBehaviour.AndroidCommandProperty, nameof(AddProductHeaderViewModel.ClickCommand));
        this.SetBinding(AccessibilityBehaviour.AndroidCommandParameterProperty, ".");
        
       

        GestureRecognizers.Add(tapGestureRecognizer);        
        RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition { Height = new GridLength(40) },
            new RowDefinition { Height = new GridLength(231) },
            new RowDefinition { Height = new GridLength(72) }
        };
        // The star column takes the remaining width, and the 72-unit column sits at the right
        // edge.
        ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = new GridLength(72) }
        };
    }

    private void SetupImage()
    {
        var productImageView = new AddProductImageView();
        productImageView.Margin = new Thickness(14);
        productImageView.SetBinding(AddProductImageView.ProductTypeProperty, nameof(AddProductHeaderViewModel.ProductType));

        // Placed in the 231-unit middle row and spanning both columns, so the image covers the
        // full card width.
        Grid.SetRow(productImageView, 1);
        Grid.SetRowSpan(productImageView, 1);
        Grid.SetColumn(productImageView, 0);
        Grid.SetColumnSpan(productImageView, 2);
        Children.Add(productImageView);
    }

    private void SetupProductName()
    {
        // Kept to one line with tail truncation, in the left column of the bottom row, so a long
        // title cannot run into the right column.
        var productInfo = new H3Label
        {
            MaxLines = 1,
            LineBreakMode = LineBreakMode.TailTruncation,
            Margin = new Thickness(16, 16, 8, 0)
        };
            
        productInfo.SetBinding(Label.TextProperty, nameof(AddProductHeaderViewModel.Title));
        Grid.SetRow(productInfo, 2);
        Grid.SetColumn(productInfo, 0);
        Children.Add(productInfo);
    }
  
    private void SetupNearbyLabel()
    {
        // The tag is added to the top-left cell unconditionally, and its text comes from a fixed
        // resource string rather than a binding.
        var nearbyLabel = new Border
        {
            BackgroundColor = RalvinexColors.RalvinexYellow,
            HorizontalOptions = LayoutOptions.Start,
            StrokeShape = new RoundRectangle
            {
                CornerRadius = new CornerRadius(2),
                StrokeThickness = 0
            },
            //Replaced ConnectNearbyItemContainerTopMargin and ConnectNearbyItemContainerLeftMargin with 8px
            Margin = new Thickness(8), 
            Padding = new Thickness(8, 0, 8, 0),
            Content = new B22Label
            {
                Text = FeatureResources.ProductSelectorNearbyTag,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            }
        };

        Grid.SetRow(nearbyLabel, 0);
        Grid.SetColumn(nearbyLabel, 0);
        Children.Add(nearbyLabel);
    }
    
    private void SetupArrow()
    {
        // InputTransparent lets taps on the badge reach the card's tap recognizer. The 56x56 badge
        // with a 16-unit icon margin leaves a 24x24 area for the arrow glyph.
        var arrow = new Border
        {
            BackgroundColor = RalvinexColors.RalvinexYellow,
            StrokeShape = new RoundRectangle
            {
                CornerRadius = new CornerRadius(4),
                StrokeThickness = 0
            },
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Start,
            WidthRequest = 56,
            HeightRequest = 56,
            InputTransparent = true,
            Padding = 0,
            Content = new FontImageView
            {
                Margin = new Thickness(16),
                FontImage = FontImageEnum.ArrowRight
            }
        };

        Grid.SetRow(arrow, 2);
        Grid.SetColumn(arrow, 2);
        Children.Add(arrow);
    }
}
