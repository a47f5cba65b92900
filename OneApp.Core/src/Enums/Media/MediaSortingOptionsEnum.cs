namespace OneApp.Core.Enums.Media;

/// <summary>
/// How a list of media items is sorted.
/// </summary>
public enum MediaSortingOptionsEnum
{
    None,
    Default,
    NotApplicable,
    CollectionDefault,
    Alphabetically,
    Ascending,
    Album,
    AlbumTitle,
    Artist,
    TrackTitle,
    DateAdded,
    DateModified,
    LastMod,
    Popularity,
    ReleaseDate,
    SortAlphabetically,
    SortByAlbum,
    SortByArtist,
    SortByDateAdded,
    SortByDateModified,
    SortByReleaseDate
}
