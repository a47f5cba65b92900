namespace OneApp.Sources.Tidal.Utilities;

/// <summary>
/// A helper class holding the page size limits for Tidal API requests
/// </summary>
internal class TidalApiPageSizeLimits
{
    /// <summary>
    /// The maximum number of items to return
    /// </summary>
    public static readonly int UnknownMaxItemsToRetrieve = 10;
    /// <summary>
    /// The maximum allowed items per request as per Tidal API definition
    /// </summary>
    public static readonly int MaxPlaylistItemsPageSize = 100;
    /// <summary>
    /// The maximum allowed items per request as per Tidal API definition
    /// </summary>
    public static readonly int MaxTrackRadioItemsPageSize = 100;
    /// <summary>
    /// The maximum allowed items per request as per Tidal API definition
    /// </summary>
    public const int MaxMixTrackItemsPageSize = 50;
    /// <summary>
    /// The maximum allowed items per request as per Tidal API definition
    /// </summary>
    public static readonly int MaxUserPlaylistItemsPageSize = 50;
    /// <summary>
    /// The maximum allowed items per request as per Tidal API definition
    /// </summary>
    public static readonly int MaxArtistRadioItemsPageSize = 100;
    /// <summary>
    /// The maximum allowed items per request as per Tidal API definition
    /// </summary>
    public const int MaxArtistTopTracksItemsPageSize = 50;
    /// <summary>
    /// The maximum allowed items per request as per Tidal API definition
    /// </summary>
    public static readonly int MaxArtistAlbumItemsPageSize = 50;
    /// <summary>
    /// The maximum allowed items per request as per Tidal API definition
    /// </summary>
    public static readonly int MaxAlbumItemsPageSize = 100;
    /// <summary>
    /// The maximum allowed items per request as per Tidal API definition
    /// </summary>
    public static readonly int MaxMyCollectionItemsPageSize = 50;
    /// <summary>
    /// The maximum allowed items per request as per Tidal API definition
    /// </summary>
    public static readonly int MaxMoodsAndGenresItemsPageSize = 50;
}
