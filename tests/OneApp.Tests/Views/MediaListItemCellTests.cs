using OneApp.Views.Media.Cells;
using Xunit;

namespace OneApp.Tests.Views;

public class MediaListItemCellTests
{
    /// <summary>The now-playing highlight is drawn under the artwork and text, not over them.</summary>
    [Fact]
    public void TheNowPlayingHighlightLiesUnderTheRowContent()
    {
        var root = (Grid)new MediaListItemCell().Content;
        var highlight = root.Children.OfType<Border>().Single();
        var tile = root.Children.OfType<Grid>().Single();

        var drawOrder = root.Children.Cast<View>().OrderBy(v => v.ZIndex).ToList();

        Assert.True(drawOrder.IndexOf(highlight) < drawOrder.IndexOf(tile));
    }
}
