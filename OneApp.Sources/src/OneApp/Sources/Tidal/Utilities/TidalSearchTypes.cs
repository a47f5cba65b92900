/*
 * Upper-case string constants naming the four kinds of Tidal search result.
 */
namespace OneApp.Sources.Tidal.Utilities;

public class TidalSearchTypes
{
    public const string Artists = "ARTISTS";
    public const string Albums = "ALBUMS";
    public const string Tracks = "TRACKS";
    public const string Playlists = "PLAYLISTS";
}
