namespace OneApp.Core.Data.Radio;

/// <summary>
/// Categories of the music home content.
/// </summary>
public enum HomeContentCategory
{
    Unknown,
    Invalid,
    Albums,
    AlbumsNewDeezer,
    AlbumsNewTidal,
    AlbumsTopDeezer,
    AlbumsTopTidal,
    CurrentRadioHome,
    DlnaFolder,
    DlnaTrack,
    ForYou,
    History_SomethingNew,
    HomeMedia,
    Music,
    MusicArtists,
    MusicChartPlaylists,
    MusicChartTracks,
    MusicEditorialPicks,
    MusicMixForDiscovery,
    MusicMixForNew,
    MusicMixForQuality,
    MusicMixMyMix,
    MusicMixMyMixQuality,
    MusicPlaylists,
    MusicRecommendedArtists,
    MusicRecommendedPlaylists,
    NetRadioFavoritesHome,
    PlaylistsNewTidal,
    PopularGenres,
    PopularGenres_SelectedGenre,
    PopularGenres_SelectedGenre_TopPlaylists,
    RecentlyPlayed,
    SomethingNew,
    TopPlaylistDeezer,
    TopPlaylistTidal,
    TopPlaylist_SelectedCategoryDeezer,
    TopPlaylist_SelectedCategoryTidal,
    TracksNewTidal,
    TracksTopTidal
}
