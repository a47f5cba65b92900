/*
 * Media list cell base adding availability, which is true until set otherwise, and a more button
 * view model created once with the playlist cell image type.
 */
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Core.Models;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.Media;

public abstract class MediaListItemCellViewModelBase : MediaItemViewModelBase, IMediaDetailsItem
{
    private bool _isAvailable = true;

    public MediaListItemCellViewModelBase()
    {
        MoreButtonVM = new IconButtonViewModel { ImageType = ImageType.PlaylistCell };
    }

    public bool IsAvailable
    {
        get => _isAvailable;
        set => Set(ref _isAvailable, value);
    }

    public IconButtonViewModel MoreButtonVM { get; }
}
