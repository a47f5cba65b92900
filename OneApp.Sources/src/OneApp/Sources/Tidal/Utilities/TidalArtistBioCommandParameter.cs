/*
 * Immutable pair of a content id and a content type, set through the primary constructor.
 */
namespace OneApp.Sources.Tidal.Utilities;

public class TidalArtistBioCommandParameter(string contentId, string contentType)
{
    public string ContentId { get; } = contentId;
    public string ContentType { get; } = contentType;
}
