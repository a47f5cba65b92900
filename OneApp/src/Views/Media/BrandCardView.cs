using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using OneApp.ViewModels.Media;

namespace OneApp.Views.Media;

/// <summary>
/// Card with the brand image filling it, and the title and description at its bottom. A tap runs
/// the card's Command with its CommandParameter. Binds to a BrandCardViewModel.
/// </summary>
public class BrandCardView : ContentView
{
    private const int CornerRadius = 8;

    public BrandCardView()
    {
        var image = new Image { Aspect = Aspect.AspectFill };
        image.SetBinding(Image.SourceProperty, $"{nameof(BrandCardViewModel.ImageVM)}.{nameof(BrandCardViewModel.ImageVM.ImageUrl)}");

        var titleLabel = new H3Label { TextColor = RalvinexColors.RalvinexWhite };
        titleLabel.SetBinding(BindingContextProperty, nameof(BrandCardViewModel.TitleVM));
        titleLabel.SetupBindings();

        var descriptionLabel = new B22Label { TextColor = RalvinexColors.RalvinexWhite };
        descriptionLabel.SetBinding(BindingContextProperty, nameof(BrandCardViewModel.DescriptionVM));
        descriptionLabel.SetupBindings();

        var textStack = new VerticalStackLayout
        {
            VerticalOptions = LayoutOptions.End,
            Padding = new Thickness(16),
            Children = { titleLabel, descriptionLabel }
        };

        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(BrandCardViewModel.Command));
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(BrandCardViewModel.CommandParameter));

        var border = new Border
        {
            StrokeThickness = 0,
            StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = CornerRadius },
            Content = new Grid { Children = { image, textStack } }
        };
        border.GestureRecognizers.Add(tap);

        Content = border;
    }
}
