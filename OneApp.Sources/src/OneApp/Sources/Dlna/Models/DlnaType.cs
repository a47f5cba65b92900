/*
 * Kinds of item a DLNA browse can yield, with Unknown for anything else.
 */
namespace OneApp.Sources.Dlna.Models
{
    public enum DlnaType
    {
        Track,
        Album,
        Artist,
        Composer,
        Genre,
        Folder,
        Playlist,
        Unknown
    }
}
