/*
 * Builds a page that shows a bound body text above a grid of three speaker orientations, each
 * pairing a product image with its caption. The constructor runs three setup steps in order, and
 * all of them write into one shared vertical stack. SetupBodyView adds the text first, so it sits
 * on top. SetupPositionGrid fills and appends the orientation grid below it. SetupContainer runs
 * last and hands the finished stack to the archetype's Container, so the first two steps must run
 * before it.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Common;

namespace OneApp.Pages.ProductSetup.Common;

public class ProductOrientationPage : VideoContentArchetype
{
    /// <summary>
    /// Kept so the setup methods can read the captions and product type when the page is built, and
    /// so nameof can supply binding paths.
    /// </summary>
    private ProductOrientationPageModel _viewModel;
    private BodyTextView _bodyTextView;
    /// <summary>
    /// Shared vertical stack that every setup step appends to; the order of the Add calls fixes the
    /// on-screen order.
    /// </summary>
    private StackLayout _stackLayout = new StackLayout();
    private Grid _positionGrid = new Grid();

    public ProductOrientationPage(ProductOrientationPageModel viewModel) : base(viewModel, true)
    {
        _viewModel = viewModel;

        SetupBodyView();
        SetupPositionGrid();
        SetupContainer();
    }

    private void SetupBodyView()
    {
        _bodyTextView = new BodyTextView();
        // Binds by property name, so the text comes from whatever binding context the page has
        // rather than from this field directly.
        _bodyTextView.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.ContentText));
        _stackLayout.Children.Add(_bodyTextView);
    }

    private void SetupPositionGrid()
    {
        // Three rows, one per orientation, each with the same fixed height; AddPositionToGrid's
        // row argument must stay within 0 to 2.
        _positionGrid.RowDefinitions =
        [
            new RowDefinition { Height = SharedDimens.SpeakerPositionSize },
            new RowDefinition { Height = SharedDimens.SpeakerPositionSize },
            new RowDefinition { Height = SharedDimens.SpeakerPositionSize }
        ];

        // The image column takes 0.3 of every 1.3 star units, about 23% of the width left after
        // spacing, and the caption column takes the rest.
        _positionGrid.ColumnDefinitions =
        [
            new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) },
            new ColumnDefinition { Width = GridLength.Star }
        ];

        _positionGrid.RowSpacing = SharedDimens.Spacing16;
        _positionGrid.ColumnSpacing = SharedDimens.Spacing16;
        _positionGrid.Margin = new Thickness(SharedDimens.Spacing16, 0);

        // The captions are read once here as plain strings, so changes the view model makes to
        // them later do not reach the labels.
        AddPositionToGrid(ProductImageType.SpeakerOrientationLayingDown, _viewModel.LayingDownText, 0);
        AddPositionToGrid(ProductImageType.SpeakerOrientationStandingUp, _viewModel.StandingUpText, 1);
        AddPositionToGrid(ProductImageType.SpeakerOrientationOnWall, _viewModel.HandingOnWallText, 2);

        _stackLayout.Children.Add(_positionGrid);
    }

    private void SetupContainer()
    {
        _stackLayout.Spacing = 0;

        Container = new ContentView
        {
            Content = _stackLayout
        };
    }

    private void AddPositionToGrid(ProductImageType imageType, string positionText, int row)
    {
        // No column is set on the image, so it falls into column 0 by default.
        var productImage = new CustomImage
        {
            Aspect = Aspect.AspectFit,
            ProductType = _viewModel.ProductType,
            ProductImage = imageType
        };

        var positionLabel = new B12Label
        {
            Text = positionText,
            VerticalOptions = LayoutOptions.Center
        };

        Grid.SetRow(productImage, row);
        _positionGrid.Children.Add(productImage);

        Grid.SetRow(positionLabel, row);
        Grid.SetColumn(positionLabel, 1);
        _positionGrid.Children.Add(positionLabel);
    }
}
