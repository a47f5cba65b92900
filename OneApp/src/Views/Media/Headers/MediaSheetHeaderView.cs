using OneApp.Controls.Views.Labels;
using OneApp.Views.Images;

namespace OneApp.Views.Media;

/// <summary>
/// Header of the media actions sheet: the item's artwork with its title and description beside it.
/// Binds to a MediaItemViewModelBase.
/// </summary>
public class MediaSheetHeaderView : ContentView
{
    private const int ImageSize = 56;

    public MediaSheetHeaderView()
    {
        var imageView = new MediaImageView(ImageSize) { VerticalOptions = LayoutOptions.Center };
        imageView.SetBinding(BindingContextProperty, "ImageVM");

        var titleLabel = new B12Label { LineBreakMode = LineBreakMode.TailTruncation };
        titleLabel.SetupBindings();
        titleLabel.SetBinding(BindingContextProperty, "TitleVM");

        var descriptionLabel = new B21Label { LineBreakMode = LineBreakMode.TailTruncation };
        descriptionLabel.SetupBindings();
        descriptionLabel.SetBinding(BindingContextProperty, "DescriptionVM");

        var textStack = new VerticalStackLayout
        {
            Spacing = 0,
            VerticalOptions = LayoutOptions.Center,
            Padding = new Thickness(16, 0),
            Children = { titleLabel, descriptionLabel }
        };

        var grid = new Grid
        {
            Padding = new Thickness(16, 0, 16, 8),
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Star }
            }
        };
        grid.Add(imageView, 0, 0);
        grid.Add(textStack, 1, 0);

        Content = grid;
    }
}
