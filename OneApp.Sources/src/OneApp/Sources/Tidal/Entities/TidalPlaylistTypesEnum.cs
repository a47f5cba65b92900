/*
 * Tidal playlist kinds, with Unknown as the zero default.
 */
namespace OneApp.Sources.Tidal.Entities
{
    public enum TidalPlaylistTypesEnum
    {
        Unknown,
        USER,
        EDITORIAL,
        ARTIST,
        PODCAST
    }
}
