/*
 * Grid cell with 16 padding on every side and a tags row under the description, whose image and
 * initials views are sized to split the display width into MediaSeeMoreGridHelper.SeeMoreGridSpan
 * columns.
 */
using OneApp.Controls.Views.Media;
using OneApp.Helpers.Media;
using OneApp.Views.Images;

namespace OneApp.Views.Media.Cells;
public class MediaSeeMoreGridItemCell : MediaGridItemCellBase
{
    private const int SpacingAroundGrid = 16;
    private readonly TagsListView _tagsView = new();
    /// <summary>
    /// The field initializer runs before the base constructor, so the cache already holds -1 when
    /// the base constructor first calls the factories.
    /// </summary>
    private int itemSize = -1;

    public MediaSeeMoreGridItemCell()
    {
        Padding = new Thickness(SpacingAroundGrid, SpacingAroundGrid);
        AddTags();
    }

    private void AddTags()
    {
        _tagsView.Margin = new Thickness(0, 4, 0, 0);
        RootStack.Children.Add(_tagsView);
        _tagsView.SetBinding(BindingContextProperty, "TagsVM");
    }

    protected override MediaImageView CreateImageView()
    {
        return new MediaImageView(MeasureItemSize());
    }

    protected override InitialsView CreateInitialsView()
    {
        return new InitialsGridView(MeasureItemSize());
    }

    /// <summary>
    /// Computes once per instance, then returns the cached value. Width over Density gives
    /// device-independent units. For example, a span of 2 on a 400-wide display gives spacing 32,
    /// side margins 32, available width 336, and an item size of 168.
    /// </summary>
    private double MeasureItemSize()
    {
        if (itemSize <= -1)
        {
            var deviceWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
            var spacing = 32 * (MediaSeeMoreGridHelper.SeeMoreGridSpan - 1);
            var sideMargins = SpacingAroundGrid * 2;
            var availableWidth = deviceWidth - spacing - sideMargins;
            itemSize = (int)(availableWidth / MediaSeeMoreGridHelper.SeeMoreGridSpan);
        }

        return itemSize;
    }
}
