/*
 * Player service kinds numbered 0 to 7; an unset value reads as TuneIn.
 */
namespace OneApp.Core.Models.Playback
{
    public enum PlayerServiceTypesEnum
    {
        TuneIn,
        DeezerDLNA,
        Tidal,
        Casting,
        DeezerRecommendation,
        Embedded,
        RadioStation,
        TidalTrack
    }
}
