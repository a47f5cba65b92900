using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Media;
using OneApp.ViewModels.Media.Cells;
using OneApp.Views.Images;

namespace OneApp.Views.Media.Cells;

/// <summary>
/// Tile of the featured category row: the item's type (e.g. "Playlist") above the artwork, then the
/// title and description of the grid tile. Binds to a MediaFeatureGridItemCellViewModel.
/// </summary>
public class FeaturedGridItemView : MediaGridItemCellBase
{
    private const int ItemWidth = 180;

    public FeaturedGridItemView()
    {
        WidthRequest = ItemWidth;
        RootStack.WidthRequest = ItemWidth;

        var typeLabel = new B22Label { Margin = new Thickness(0, 0, 0, 8), LineBreakMode = LineBreakMode.TailTruncation };
        typeLabel.SetBinding(Label.TextProperty, nameof(MediaFeatureGridItemCellViewModel.Type));
        RootStack.Children.Insert(0, typeLabel);
    }

    protected override MediaImageView CreateImageView()
    {
        return new MediaImageView(ItemWidth);
    }

    protected override InitialsView CreateInitialsView()
    {
        return new InitialsGridView(ItemWidth);
    }
}
