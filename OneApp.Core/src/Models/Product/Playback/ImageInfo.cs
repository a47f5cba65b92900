namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// One image of a track or station: its address, size name and media type.
/// </summary>
public class ImageInfo
{
    public ImageInfo()
    {
    }

    public ImageInfo(string? url, string? size, string? mediaType)
    {
        Url = url;
        Size = size;
        MediaType = mediaType;
    }

    public string? Url { get; set; }

    public string? Size { get; set; }

    public string? MediaType { get; set; }
}
