/*
 * List cell for one album track that adds a track-number label view model, created in the
 * constructor, beside the base media cell content.
 */
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.ViewModels.Media;

namespace OneApp.ViewModels.Media.Cells;

public class AlbumTrackListItemCellViewModel : MediaListItemCellViewModelBase, IMediaDetailsItem
{
    #region Constructors

    public AlbumTrackListItemCellViewModel()
    {
        TrackNumberVM = new LabelViewModel(true);
    }

    #endregion

    public LabelViewModel TrackNumberVM { get; }
}
