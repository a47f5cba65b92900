/*
 * Maps a home-screen content category to the media data type used to load its content. Most
 * categories map to the enum member of the same name, but several do not: SomethingNew maps to
 * SomethingNewNetRadio, NetRadioFavoritesHome to FavouritesHistoryNetRadio, and the two
 * PopularGenres_SelectedGenre categories to the MyArtists and MyAlbums types.
 */
using OneApp.Core.Data.Radio;
using OneApp.Sources.Shared.Models;

namespace OneApp.Helpers.Media
{
    public static class MediaContentTypesExtensions
    {
        /// <summary>
        /// Pure lookup with no side effects. For example, HomeContentCategory.CurrentRadioHome
        /// yields MediaDataTypesEnum.SomethingNewCurrentRadio.
        /// </summary>
        public static MediaDataTypesEnum ConvertHomeContentTypeToMediaManagerType(this HomeContentCategory homeContentCategory)
        {
            // Any category not listed returns Unset rather than throwing, so callers must treat
            // Unset as meaning that there is no media type to load.
            return homeContentCategory switch
            {
                HomeContentCategory.SomethingNew => MediaDataTypesEnum.SomethingNewNetRadio,
                HomeContentCategory.History_SomethingNew => MediaDataTypesEnum.SomethingNewHistoryNetRadio,
                HomeContentCategory.NetRadioFavoritesHome => MediaDataTypesEnum.FavouritesHistoryNetRadio,
                HomeContentCategory.CurrentRadioHome => MediaDataTypesEnum.SomethingNewCurrentRadio,
                HomeContentCategory.PopularGenres => MediaDataTypesEnum.PopularGenres,
                HomeContentCategory.ForYou => MediaDataTypesEnum.ForYou,
                HomeContentCategory.PopularGenres_SelectedGenre => MediaDataTypesEnum.PopularGenres_SelectedGenreMyArtists,
                HomeContentCategory.PopularGenres_SelectedGenre_TopPlaylists => MediaDataTypesEnum.PopularGenres_SelectedGenreMyAlbums,
                HomeContentCategory.AlbumsNewDeezer => MediaDataTypesEnum.AlbumsNewDeezer,
                HomeContentCategory.AlbumsTopDeezer => MediaDataTypesEnum.AlbumsTopDeezer,
                HomeContentCategory.AlbumsNewTidal => MediaDataTypesEnum.AlbumsNewTidal,
                HomeContentCategory.AlbumsTopTidal => MediaDataTypesEnum.AlbumsTopTidal,
                HomeContentCategory.MusicMixMyMix => MediaDataTypesEnum.MusicMixMyMix,
                HomeContentCategory.MusicMixMyMixQuality => MediaDataTypesEnum.MusicMixMyMixQuality,
                HomeContentCategory.MusicMixForQuality => MediaDataTypesEnum.MusicMixForQuality,
                HomeContentCategory.MusicMixForDiscovery => MediaDataTypesEnum.MusicMixForDiscovery,
                HomeContentCategory.MusicMixForNew => MediaDataTypesEnum.MusicMixForNew,
                HomeContentCategory.TopPlaylistDeezer => MediaDataTypesEnum.TopPlaylistDeezer,
                HomeContentCategory.TopPlaylist_SelectedCategoryDeezer => MediaDataTypesEnum.TopPlaylist_SelectedCategoryDeezer,
                HomeContentCategory.TopPlaylistTidal => MediaDataTypesEnum.TopPlaylistTidal,
                HomeContentCategory.TopPlaylist_SelectedCategoryTidal => MediaDataTypesEnum.TopPlaylist_SelectedCategoryTidal,
                HomeContentCategory.RecentlyPlayed => MediaDataTypesEnum.RecentlyPlayed,
                HomeContentCategory.PlaylistsNewTidal => MediaDataTypesEnum.PlaylistsNewTidal,
                HomeContentCategory.TracksNewTidal => MediaDataTypesEnum.TracksNewTidal,
                HomeContentCategory.TracksTopTidal => MediaDataTypesEnum.TracksTopTidal,
                _ => MediaDataTypesEnum.Unset
            };
        }
    }
}
