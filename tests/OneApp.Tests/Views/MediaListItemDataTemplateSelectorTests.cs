using OneApp.ViewModels.Media.Cells;
using OneApp.Views.Media.Cells;
using OneApp.Views.Media.Cells.Selectors;
using Xunit;

namespace OneApp.Tests.Views;

public class MediaListItemDataTemplateSelectorTests
{
    [Fact]
    public void AlbumTracksAndArtistsGetTheirOwnRowsAndAnyOtherItemThePlainMediaRow()
    {
        var selector = new MediaListItemDataTemplateSelector();

        Assert.IsType<AlbumTrackListItemCell>(selector.SelectTemplate(new AlbumTrackListItemCellViewModel(), null).CreateContent());
        Assert.IsType<ArtistListItemCell>(selector.SelectTemplate(new ArtistListItemCellViewModel(), null).CreateContent());
        Assert.IsType<MediaListItemCell>(selector.SelectTemplate(new object(), null).CreateContent());
    }
}
