namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// The images of a track or station, in the order the source gave them.
/// </summary>
public class ImageList : List<ImageInfo>
{
    public ImageList()
    {
    }

    public ImageList(IEnumerable<ImageInfo> images) : base(images)
    {
    }
}
