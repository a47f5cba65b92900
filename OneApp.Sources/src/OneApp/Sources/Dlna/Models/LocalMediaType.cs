/*
 * Categories of local media, including a special folder kind.
 */
namespace OneApp.Sources.Dlna.Models
{
    public enum LocalMediaType
    {
        Track,
        Album,
        Artist,
        Playlist,
        SpecialFolder
    }
}
