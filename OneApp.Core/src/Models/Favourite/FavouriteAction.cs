/*
 * A favourite action with a title and a type, from which a matching local image is derived.
 */
using OneApp.Core.Models.Images;

namespace OneApp.Core.Models.Favourite;

public class FavouriteAction
{
    public string Title { get; set; }
    
    public FavouriteActionType Type { get; set; }

    /// <summary>
    /// Computed on every read from Type; nothing is cached.
    /// </summary>
    public ImageType LocalImage
    {
        get
        {
            return Convert(Type);
        }
    }

    /// <summary>
    /// Flow maps to DeezerFlowSmallLogo, while Unknown and any other value, including ones added
    /// later, fall back to ImageType.Fallback.
    /// </summary>
    private ImageType Convert(FavouriteActionType type)
    {
        ImageType imageType;
        switch (type)
        {
            case FavouriteActionType.Unknown:
                imageType = ImageType.Fallback;
                break;
            case FavouriteActionType.Flow:
                imageType = ImageType.DeezerFlowSmallLogo;
                break;
            default:
                imageType = ImageType.Fallback;
                break;
        }

        return imageType;
    }
}
