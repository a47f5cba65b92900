/*
 * Reorders a see-more list by the chosen option. It returns a new list from LINQ ordering, or the
 * input list itself when the option is unknown or the items fail the date-sort check. Sort keys
 * come from each item's DataSource through type-specific fields. Items whose source has no key get
 * -1 or an empty string and gather at one end, keeping their relative order because OrderBy is
 * stable.
 */
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Enums.Media;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Tidal.Models;

namespace OneApp.Helpers.Media
{
    public static class MediaSeeMoreSorter
    {
        /// <summary>
        /// The result may be the same instance as items, so callers should not assume they received
        /// a copy.
        /// </summary>
        public static List<MediaItemViewModelBase> SortItems(List<MediaItemViewModelBase> items, MediaSortingOptionsEnum sortOption)
        {
            return sortOption switch
            {
                MediaSortingOptionsEnum.DateAdded => SortItemByDateAdded(items),
                MediaSortingOptionsEnum.DateModified => SortItemByDateModified(items),
                MediaSortingOptionsEnum.Alphabetically => SortAlphabetically(items),
                MediaSortingOptionsEnum.Album => SortByAlbum(items),
                MediaSortingOptionsEnum.Artist => SortByArtist(items),
                MediaSortingOptionsEnum.ReleaseDate => SortByReleaseDate(items),
                _ => items,
            };
        }

        /// <summary>
        /// Newest first. Items with no date get -1, so keys 500, none and 300 sort as 500, 300 and
        /// then the undated item.
        /// </summary>
        private static List<MediaItemViewModelBase> SortItemByDateAdded(List<MediaItemViewModelBase> items)
        {
            // Only the first item's type is checked, so a list that starts with a supported type
            // is sorted even if later items fall back to -1.
            if (CanBeSorted(items))
            {
                return items.OrderByDescending(x => x.DataSource switch
                {
                    AppPlaylist appPlaylist => appPlaylist.CreatedTimestampInTicks,
                    AppTidalTrack appTidalTrack => appTidalTrack.DateAdded?.Ticks ?? -1,
                    AppTidalArtist appTidalArtist => appTidalArtist.DateAdded?.Ticks ?? -1,
                    AppTidalAlbum appTidalAlbum => appTidalAlbum.DateAdded?.Ticks ?? -1,
                    AppDeezerTrack appDeezerTrack => appDeezerTrack.TimeAdded,
                    AppDeezerAlbum appDeezerAlbum => appDeezerAlbum.DeezerOnly_TimeAdded,
                    AppDeezerArtist appDeezerArtist => appDeezerArtist.DeezerOnly_TimeAdded,
                    _ => -1
                }).ToList();
            }
            return items;
        }

        private static List<MediaItemViewModelBase> SortItemByDateModified(List<MediaItemViewModelBase> items)
        {
            if (CanBeSorted(items))
            {
                // Ascending by last-modified ticks. Every non-playlist item gets -1 and so comes
                // before all playlists.
                return items.OrderBy(x => x.DataSource switch
                {
                    AppPlaylist appPlaylist => appPlaylist.LastModifiedTimestampInTicks,
                    _ => -1
                }).ToList();
            }
            return items;
        }

        private static List<MediaItemViewModelBase> SortAlphabetically(List<MediaItemViewModelBase> items)
        {
            // Uses the default string comparer, so a null title sorts before every non-null title.
            return items.OrderBy(x => x.TitleVM.Text).ToList();
        }

        private static List<MediaItemViewModelBase> SortByReleaseDate(List<MediaItemViewModelBase> items)
        {
            // Release dates are compared as text, not as dates, and non-album items get an empty
            // string, which places them first.
            return items.OrderBy(x => x.DataSource is AppAlbum appAlbum ? appAlbum.ReleaseDate : string.Empty).ToList();
        }

        private static List<MediaItemViewModelBase> SortByArtist(List<MediaItemViewModelBase> items)
        {
            // A track with no artist yields null, which sorts ahead of the empty string given to
            // unsupported item types.
            return items.OrderBy(x => x.DataSource switch
            {
                AppTrack appTrack => appTrack.Artist?.Name,
                AppAlbum appAlbum => appAlbum.MainArtist.Name,
                _ => string.Empty
            }).ToList();
        }
        private static List<MediaItemViewModelBase> SortByAlbum(List<MediaItemViewModelBase> items)
        {
            // A track with no album yields null, which sorts ahead of the empty string given to
            // unsupported item types.
            return items.OrderBy(x => x.DataSource switch
            {
                AppTrack appTrack => appTrack.Album?.Title,
                AppAlbum appAlbum => appAlbum.Title,
                _ => string.Empty
            }).ToList();
        }

        /// <summary>
        /// An empty list has no first item, so it returns false and the caller returns the list
        /// unchanged.
        /// </summary>
        private static bool CanBeSorted(List<MediaItemViewModelBase> items)
        {
            var item = items.FirstOrDefault();
            if (item?.DataSource is AppPlaylist or AppTidalTrack or AppDeezerTrack or AppDeezerAlbum or AppDeezerArtist or AppTidalArtist or AppTidalAlbum)
            {
                return true;
            }
            return false;
        }
    }
}
