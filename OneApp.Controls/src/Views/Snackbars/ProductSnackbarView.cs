using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.Snackbars;

/// <summary>
/// Notice about a product: its picture (or the feature icon) beside a headline and a description.
/// Tapping it runs the view model's command with its parameter, when there is one.
/// </summary>
public class ProductSnackbarView : SnackbarBaseView
{
    private readonly TapGestureRecognizer _tapGesture = new();

    public ProductSnackbarView()
    {
        SetupUI();
    }

    public void AttachViewModel(ProductSnackbarViewModel viewModel)
    {
        BindingContext = viewModel;
        ControlBaseBinder.SetupControlBaseBindings(this);
        _tapGesture.Command = viewModel.Command;
        _tapGesture.CommandParameter = viewModel.CommandParameter;
    }

    private void SetupUI()
    {
        Padding = Styles.SharedDimens.Spacing16;
        Shadow = new Shadow { Radius = 12f, Opacity = 0.07f };
        StrokeThickness = 0;
        StrokeShape = new RoundRectangle { CornerRadius = 16f };
        Margin = Styles.SharedDimens.Spacing16;
        BackgroundColor = RalvinexColors.RalvinexWhite;
        GestureRecognizers.Add(_tapGesture);

        var grid = new Grid
        {
            ColumnSpacing = Styles.SharedDimens.Spacing8,
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = 48 },
                new ColumnDefinition { Width = GridLength.Star },
            },
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
            },
        };

        var icon = new CustomImage { VerticalOptions = LayoutOptions.Center, Aspect = Aspect.AspectFit, HeightRequest = 48 };
        icon.SetBinding(CustomImage.FontImageProperty, nameof(ProductSnackbarViewModel.FeatureFontIcon));
        icon.SetBinding(CustomImage.ProductInfoProperty, nameof(ProductSnackbarViewModel.ProductInfo));
        grid.AddWithSpan(icon, row: 0, column: 0, rowSpan: 2);

        var headline = new H4Label { TextColor = RalvinexColors.RalvinexBlack, MaxLines = 0 };
        headline.SetBinding(Label.TextProperty, nameof(ProductSnackbarViewModel.Headline));
        grid.Add(headline, 1, 0);

        var description = new B21Label { MaxLines = 0, Padding = new Thickness(0, 4, 0, 0) };
        description.SetBinding(Label.TextProperty, nameof(ProductSnackbarViewModel.Description));
        grid.Add(description, 1, 1);

        Content = grid;
        this.SetBinding(IsVisibleProperty, nameof(IsVisible));
    }
}
