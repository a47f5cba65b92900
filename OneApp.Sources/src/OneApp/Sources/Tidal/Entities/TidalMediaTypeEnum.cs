/*
 * Tidal media kinds: tracks and videos.
 */
using OneApp.Sources.Shared.Models.Media;

namespace OneApp.Sources.Tidal.Entities
{
    public enum TidalMediaTypeEnum
    {
        Track,
        Video
    }
}
