/*
 * Picks a list row cell type by the runtime type of each row view model, falling back to the
 * generic media cell.
 */
using OneApp.ViewModels.Media.Cells;

namespace OneApp.Views.Media.Cells.Selectors;

public class MediaListItemDataTemplateSelector : DataTemplateSelector
{
    private readonly DataTemplate _artistDataTemplate;
    private readonly DataTemplate _albumTrackTemplate;
    private readonly DataTemplate _mediaItemTemplate;

    /// <summary>
    /// The three templates are built once per selector instance and reused for every item.
    /// </summary>
    public MediaListItemDataTemplateSelector()
    {
        _artistDataTemplate = new DataTemplate(typeof(ArtistListItemCell));
        _albumTrackTemplate = new DataTemplate(typeof(AlbumTrackListItemCell));
        _mediaItemTemplate = new DataTemplate(typeof(MediaListItemCell));
    }

    /// <summary>
    /// Album track is tested before artist, and any other item, including null, gets the media item
    /// template.
    /// </summary>
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        if (item is AlbumTrackListItemCellViewModel)
            return _albumTrackTemplate;

        if (item is ArtistListItemCellViewModel)
            return _artistDataTemplate;

        return _mediaItemTemplate;
    }
}
