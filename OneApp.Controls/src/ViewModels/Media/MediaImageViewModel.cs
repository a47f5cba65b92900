/*
 * Image for a media item, given as a URL or as a local image type, optionally drawn round.
 */
using OneApp.Core.Models;
using OneApp.Core.Models.Images;
using OneApp.Controls.ViewModels.ListItems;

namespace OneApp.Controls.ViewModels.Media;

public class MediaImageViewModel : ControlViewModelBase
{
    private string _imageUrl;
    private bool _useRoundImage;
    private ImageType? _localImageType;

    public bool UseRoundImage
    {
        get => _useRoundImage;
        set => Set(ref _useRoundImage, value);
    }
    
    public string ImageUrl
    {
        get => _imageUrl;
        set => Set(ref _imageUrl, value);
    }

    public ImageType? LocalImageType
    {
        // A non-empty ImageUrl takes precedence: the local type is then reported as null while its
        // stored value is kept.
        get => string.IsNullOrEmpty(ImageUrl) ? _localImageType : null;
        set => Set(ref _localImageType, value);
    }
}
