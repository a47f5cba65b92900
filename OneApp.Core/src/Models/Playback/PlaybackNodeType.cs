/*
 * Node kinds from Track at zero to Unknown at thirteen, so the default value is Track, not
 * Unknown.
 */
namespace OneApp.Core.Models.Playback
{
    public enum PlaybackNodeType
    {
        Track,
        StationDeezer,
        StationTuneIn,
        Bluetooth,
        LineIn,
        TvTuner,
        Other,
        Spotify,
        Gc4A,
        Optical,
        Local,
        Radio,
        Streamed,
        Unknown
    }
}
