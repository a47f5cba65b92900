/*
 * One image entry, mapped to the JSON keys url, size and mediatype. The parameterless constructor
 * lets the serializer create it, and ToString labels the size as ImageSize.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Common;

public class ImageInfo
{
    public ImageInfo()
    {
    }

    public ImageInfo(string url, string size, string mediaType)
    {
        Url = url;
        Size = size;
        MediaType = mediaType;
    }

    [JsonPropertyName("url")]
    public string? Url { get; set; }

    [JsonPropertyName("size")]
    public string? Size { get; set; }

    [JsonPropertyName("mediatype")]
    public string? MediaType { get; set; }

    public override string ToString() => $"Url={Url} ImageSize={Size} MediaType={MediaType}";
}
