/*
 * Lists the result categories by which a Tidal search can be filtered.
 */
namespace OneApp.Sources.Tidal.Utilities;

public enum TidalSearchFilterEnum
{
    Top,
    Playlists,
    Artists,
    Albums,
    Tracks
}
