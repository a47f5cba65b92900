/*
 * Sorts player source types into the sets that decide player behaviour: favourites, progress
 * reporting, singleton play queues, seeking, notifications, previous/next, video, radio, live and
 * list navigation. Most checks are fixed pattern matches over SourceType, and several build on
 * others, such as IsMusic on IsDeezerOrTidalOrDlna, CanSeek on IsMusic, and IsPrev and IsNext on
 * IsRadio. GetPlayerControlState combines two private checks into the control style shown for a
 * source.
 */
using OneApp.Core.Models.Capability;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Source;

namespace OneApp.Core.Extensions;

public static class SourceTypeExtensions
{
    /// <summary>
    /// Deprecated. Use SourceType.DynamicPlayQueue (DEZ-69330)
    /// </summary>
    [Obsolete("Deprecated. Use SourceType.DynamicPlayQueue (DEZ-69330)", false)]
    public static bool SupportsPlayQueue(this SourceType sourceType) => sourceType.IsDeezerOrTidalOrDlna();

    /// <summary>
    /// A null source reports no favourites support instead of throwing.
    /// </summary>
    public static bool SupportsFavorites(this Source experience) =>
        experience != null && experience.SourceType.SupportsFavorites();

    public static bool SupportsFavorites(this SourceType sourceType) =>
        sourceType is SourceType.Deezer or SourceType.DeezerDlna or SourceType.TuneIn or SourceType.Tidal;

    public static bool EmitsRegularProgressInformation(this SourceType sourceType) =>
        sourceType is SourceType.Deezer or SourceType.DeezerDlna or SourceType.TuneIn or SourceType.QPlay or SourceType.Spotify or SourceType.Music or SourceType.TidalConnect;

    public static bool HasSingletonPlayQueue(this SourceType sourceType) => sourceType is
        SourceType.Spotify or
        SourceType.LineIn or
        SourceType.Optical or
        SourceType.AAux or
        SourceType.AMem or
        SourceType.Airplay or
        SourceType.Bluetooth or
        SourceType.Gc4A or
        SourceType.QPlay or
        SourceType.TidalConnect;

    /// <summary>
    /// Mute/unmute is tested first, so Radio and DvbRadio, which also pass CanPlayStop, get
    /// MuteUnmute. Only AMem reaches PlayStop, and every other source falls through to PlayPause.
    /// </summary>
    public static PlayerControlState GetPlayerControlState(this SourceType sourceType)
    {
        return sourceType.CanMuteUnmute()
            ? PlayerControlState.MuteUnmute
            : sourceType.CanPlayStop()
                ? PlayerControlState.PlayStop
                : PlayerControlState.PlayPause;
    }

    /// <summary>
    /// Seeking is allowed exactly for the music sources: the Deezer/Tidal/DLNA group plus QPlay and
    /// Spotify.
    /// </summary>
    public static bool CanSeek(this SourceType sourceType) => sourceType.IsMusic();

    public static bool ShowPlayerNotification(this SourceType sourceType) =>
        sourceType.IsDeezerOrTidalOrDlna() || sourceType is SourceType.Spotify or SourceType.Gc4A || sourceType.IsRadio() || sourceType is SourceType.TidalConnect;

    public static bool IsVideo(this SourceType sourceType) =>
        sourceType is SourceType.Hdmi or SourceType.Tv;

    public static bool IsRadio(this SourceType sourceType) => sourceType switch
    {
        SourceType.Radio => true,
        SourceType.NetRadio => true,
        SourceType.TuneIn => true,
        SourceType.RalvinexRadio => true,
        _ => false
    };

    /// <summary>
    /// Previous is offered only for radio sources; next also covers Spotify.
    /// </summary>
    public static bool IsPrev(this SourceType sourceType) => sourceType.IsRadio();

    public static bool IsNext(this SourceType sourceType) => sourceType.IsRadio() || sourceType is SourceType.Spotify;

    public static bool IsMusic(this SourceType sourceType) =>
        sourceType.IsDeezerOrTidalOrDlna() || sourceType is SourceType.QPlay or SourceType.Spotify;

    public static bool ShouldUseListUpDownCommands(this SourceType sourceType) =>
        sourceType is SourceType.Tv or SourceType.Sat or SourceType.DvbRadio;

    /// <summary>
    /// Music is included here, so IsMusic, CanSeek and ShowPlayerNotification all cover it.
    /// </summary>
    public static bool IsDeezerOrTidalOrDlna(this SourceType sourceType) => sourceType is
        SourceType.Deezer or
        SourceType.Music or
        SourceType.DeezerDlna or
        SourceType.Dlna or
        SourceType.Tidal;

    public static bool IsTidal(this SourceType sourceType) => sourceType is SourceType.Tidal;

    /// <summary>
    /// NetRadio and RalvinexRadio count as both radio and live, but Radio and TuneIn are not live
    /// here.
    /// </summary>
    public static bool IsLive(this SourceType sourceType) => sourceType switch
    {
        SourceType.NetRadio => true,
        SourceType.AAux => true,
        SourceType.RalvinexRadio => true,
        SourceType.Optical => true,
        SourceType.Tv => true,
        SourceType.USB => true,
        SourceType.Hdmi => true,
        SourceType.Other => true,
        _ => false
    };

    public static bool IsPowerLink(this SourceType sourceType) => sourceType is SourceType.Wpl or SourceType.Pl;

    /// <summary>
    /// Used only by GetPlayerControlState, where CanMuteUnmute takes precedence.
    /// </summary>
    private static bool CanPlayStop(this SourceType sourceType) => sourceType switch
    {
        SourceType.Radio or
        SourceType.AMem or
        SourceType.DvbRadio => true,
        _ => false
    };

    /// <summary>
    /// UriStream is listed explicitly as false, which gives the same result as the default arm.
    /// </summary>
    private static bool CanMuteUnmute(this SourceType sourceType) => sourceType switch
    {
        SourceType.AAux => true,
        SourceType.Hdmi => true,
        SourceType.Tv => true,
        SourceType.LineIn => true,
        SourceType.Optical => true,
        SourceType.Radio => true,
        SourceType.DvbRadio => true,
        SourceType.Sat => true,
        SourceType.UriStream => false,
        SourceType.Other => true,
        _ => false
    };
}
