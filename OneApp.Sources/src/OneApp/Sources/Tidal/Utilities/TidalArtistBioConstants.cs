/*
 * Builds the regex for link markup in artist bio text, such as [wimpLink
 * artistId="123"]Name[/wimpLink], capturing the key, the digits and the link text.
 */
namespace OneApp.Sources.Tidal.Utilities;

public static class TidalArtistBioConstants
{
    public const string BioTextArtistIdKey = "artistId";
    public const string BioTextAlbumIdKey = "albumId";

    private static string CreatePattern()
    {
        return @"\[wimpLink (" + BioTextArtistIdKey + @"|" + BioTextAlbumIdKey + @")=\""(\d+)\""\](.*?)\[/wimpLink\]";
    }

    public static readonly string ArtistBioTextRegexPattern = CreatePattern();
}
