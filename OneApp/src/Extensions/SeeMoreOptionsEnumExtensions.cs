using OneApp.Core.Enums.Media;
using OneApp.Strings;

namespace OneApp.Extensions;

/// <summary>
/// Provides extension methods for MediaSortingOptionsEnum.
/// </summary>
public static class SeeMoreOptionsEnumExtensions
{
    /// <summary>
    /// Returns the sorting name for the specified MediaSortingOptionsEnum.
    /// </summary>
    /// <param name="sortingOption">The media sorting option.</param>
    /// <returns>The name of the sorting option.</returns>
    public static string GetSortingName(this MediaSortingOptionsEnum sortingOption)
    {
        // Every label comes from the Tidal sort resources; an option with no case maps to an empty
        // string, so new enum values show a blank name until added here.
        return sortingOption switch
        {
            MediaSortingOptionsEnum.SortByDateAdded => FeatureResources.TidalSortByDateAddedLabel,
            MediaSortingOptionsEnum.SortByDateModified => FeatureResources.TidalSortByDateModifiedLabel,
            MediaSortingOptionsEnum.SortAlphabetically => FeatureResources.TidalSortByAlphabeticallyLabel,
            MediaSortingOptionsEnum.SortByAlbum => FeatureResources.TidalSortByAlbumLabel,
            MediaSortingOptionsEnum.SortByArtist => FeatureResources.TidalSortByArtistLabel,
            MediaSortingOptionsEnum.SortByReleaseDate => FeatureResources.TidalSortByReleaseDateLabel,
            _ => string.Empty,
        };
    }
}
