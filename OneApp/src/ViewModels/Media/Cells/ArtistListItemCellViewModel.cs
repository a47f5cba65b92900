/*
 * Artist list cell that shows its image round and reports whether an image URL is set, treating a
 * null URL and an empty URL alike.
 */
using OneApp.Controls.ViewModels.Media;

namespace OneApp.ViewModels.Media.Cells;

public class ArtistListItemCellViewModel : MediaListItemCellViewModelBase
{
    #region Constructors

    public ArtistListItemCellViewModel()
    {
        ImageVM.UseRoundImage = true;
    }

    #endregion

    public bool HasImageUrl => string.IsNullOrEmpty(ImageVM.ImageUrl) is false;
}
