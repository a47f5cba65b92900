/*
 * Translates product action data from the Mozart model into the core OneApp model. The ActionInfo
 * conversion is the entry point: it copies plain fields directly and hands each nested part to a
 * matching Convert overload. A queue item, for example, passes through the item, provider and
 * item-type converters in turn. Most enum mappings are name-for-name. The action type, queue item
 * type and provider converters throw NotImplementedException on an unlisted member, while
 * unrecognized source strings fall back to PresetSource.Unknown.
 */
using OneApp.Core.Models.Product.Action;
using OneApp.Core.Models.Product.Playback.Queue;
using OneApp.Core.Models.Product.Preset;

namespace OneApp.Mozart.Extensions;

internal static class MozartActionsExtensions
{
    /// <summary>
    /// Builds the core ActionInfo field by field, and optional nested parts stay null when absent.
    /// The sound profile dictionary keeps its keys and converts each value, the source string goes
    /// through ConvertToPresetSource, and the stand contributes only its angle. A missing speaker
    /// group id becomes Guid.Empty rather than null.
    /// </summary>
    public static ActionInfo Convert(this MozartAction mozartAction)
        => new ActionInfo
        {
            ButtonName = mozartAction.ButtonName.Convert(),
            ContentId = mozartAction.ContentId,
            DeezerUserId = mozartAction.DeezerUserId,
            GainDb = mozartAction.GainDb,
            StopDuration = mozartAction.StopDuration,
            ListeningModeId = mozartAction.ListeningModeId,
            PresetKey = mozartAction.PresetKey,
            QueueItem = mozartAction.QueueItem.Convert(),
            QueueSettings = mozartAction.QueueSettings.Convert(),
            RadioStationId = mozartAction.RadioStationId,
            SoundProfile = mozartAction.SoundProfile?.ToDictionary(k => k.Key, v => v.Value.Convert()),
            Source = mozartAction.Source?.Value.ConvertToPresetSource(),
            SpeakerGroupId = mozartAction.SpeakerGroupId ?? Guid.Empty,
            StandPosition = mozartAction.StandPosition?.Angle,
            ToneName = mozartAction.ToneName.ConvertToneName(),
            Type = mozartAction.Type.Convert(),
            VolumeLevel = mozartAction.VolumeLevel,
        };

    /// <summary>
    /// Most action types keep the same name, but a few are renamed: Stop becomes StopTone, Stand
    /// becomes MotorizedStand and Fallback becomes VolumeFallBack. A value with no arm here throws
    /// NotImplementedException, so a new Mozart action type needs an arm before it can be
    /// converted.
    /// </summary>
    public static ActionType Convert(this MozartActionType mozartActionType)
        => mozartActionType switch
        {
            MozartActionType.SoundProfile => ActionType.ApplySoundProfile,
            MozartActionType.AllStandby => ActionType.AllStandby,
            MozartActionType.Standby => ActionType.Standby,
            MozartActionType.Radio => ActionType.Radio,
            MozartActionType.SourceGain => ActionType.SourceGain,
            MozartActionType.SpeakerGroup => ActionType.SpeakerGroup,
            MozartActionType.ActivateSource => ActionType.ActivateSource,
            MozartActionType.ButtonShortPress => ActionType.ButtonShortPress,
            MozartActionType.DeezerFlow => ActionType.DeezerFlow,
            MozartActionType.Volume => ActionType.Volume,
            MozartActionType.TriggerContent => ActionType.TriggerContent,
            MozartActionType.TouchToJoin => ActionType.TouchToJoin,
            MozartActionType.Tone => ActionType.Tone,
            MozartActionType.Stop => ActionType.StopTone,
            MozartActionType.Stand => ActionType.MotorizedStand,
            MozartActionType.SourcePreset => ActionType.SourcePreset,
            MozartActionType.PlayQueue => ActionType.PlayQueue,
            MozartActionType.Fallback => ActionType.VolumeFallBack,
            MozartActionType.ListeningMode => ActionType.ListeningMode,
            _ => throw new NotImplementedException()
        };

    /// <summary>
    /// Matching is exact and case-sensitive. Null yields null, so an absent source stays
    /// distinguishable, while "unknown" and any unrecognized string both yield
    /// PresetSource.Unknown. Both "tidal" and "tidalConnect" collapse to PresetSource.Tidal, so
    /// that distinction is lost after conversion.
    /// </summary>
    public static PresetSource? ConvertToPresetSource(this string? sourceType)
        => sourceType switch
        {
            null => null,
            "airPlay" => PresetSource.AirPlay,
            "bluetooth" => PresetSource.Bluetooth,
            "dlna" => PresetSource.Dlna,
            "qplay" => PresetSource.QPlay,
            "dranolor" => PresetSource.DranoLor,
            "lineIn" => PresetSource.LineIn,
            "chromeCast" => PresetSource.ChromeCast,
            "uriStreamer" => PresetSource.UriStreamer,
            "netRadio" => PresetSource.NetRadio,
            "local" => PresetSource.Local,
            "generator" => PresetSource.Generator,
            "spotify" => PresetSource.Spotify,
            "spdif" => PresetSource.SpDif,
            "pl" => PresetSource.PlaylistDirector,
            "wpl" => PresetSource.Watchdog,
            "tv" => PresetSource.AppleTv,
            "deezer" => PresetSource.Deezer,
            "qobuz" => PresetSource.Qobuz,
            "classicsAdapter" => PresetSource.ClassicsAdapter,
            "usbIn" => PresetSource.UsbDisk,
            "tidal" => PresetSource.Tidal,
            "tidalConnect" => PresetSource.Tidal,
            "unknown" => PresetSource.Unknown,
            _ => PresetSource.Unknown
        };

    /// <summary>
    /// Only the directivity is carried over into the core sound profile.
    /// </summary>
    public static ActionSoundProfile Convert(this MozartActionSoundProfile mozartActionSoundProfile)
        => new ActionSoundProfile { Directivity = mozartActionSoundProfile.Directivity };

    /// <summary>
    /// A missing settings object gives null. Repeat is converted by its member name through
    /// Enum.TryParse. If that name has no match in PlaybackQueueRepeatType, the enum's default
    /// value is used instead of failing.
    /// </summary>
    public static PlaybackQueueSettings? Convert(this MozartPlayQueueSettings? mozartPlayQueueSettings)
        => mozartPlayQueueSettings is null
            ? null
            : new PlaybackQueueSettings
            {
                Consume = mozartPlayQueueSettings.Consume,
                Gapless = mozartPlayQueueSettings.Gapless,
                Shuffle = mozartPlayQueueSettings.Shuffle,
                Repeat = Enum.TryParse<PlaybackQueueRepeatType>(mozartPlayQueueSettings.Repeat.ToString(),
                    out var repeatValue)
                    ? repeatValue
                    : default
            };

    /// <summary>
    /// A missing item gives null. Otherwise index, URI and start position are copied, and metadata,
    /// provider and item type each go to their own Convert overload.
    /// </summary>
    public static PlaybackQueueItem? Convert(this MozartPlayQueueItem? mozartPlayQueueItem)
        => mozartPlayQueueItem is null
            ? null
            : new PlaybackQueueItem
            {
                Index = mozartPlayQueueItem.Index,
                Uri = mozartPlayQueueItem.Uri,
                StartNowFromPosition = mozartPlayQueueItem.StartNowFromPosition,
                Metadata = mozartPlayQueueItem.Metadata.Convert(),
                Provider = mozartPlayQueueItem.Provider.Value.Convert(),
                Type = mozartPlayQueueItem.Type.Convert()
            };

    /// <summary>
    /// Only Track and Playlist are supported; any other value throws NotImplementedException.
    /// </summary>
    public static PlaybackQueueType Convert(this MozartPlayQueueItemType2 mozartPlayQueueItemType2)
        => mozartPlayQueueItemType2 switch
        {
            MozartPlayQueueItemType2.Track => PlaybackQueueType.Track,
            MozartPlayQueueItemType2.Playlist => PlaybackQueueType.Playlist,
            _ => throw new NotImplementedException()
        };

    /// <summary>
    /// Maps the queue provider one-to-one; an unlisted provider throws NotImplementedException.
    /// </summary>
    public static PlaybackQueueProviderType Convert(this MozartPlayQueueItemTypeValue mozartPlayQueueItemType)
        => mozartPlayQueueItemType switch
        {
            MozartPlayQueueItemTypeValue.Uri => PlaybackQueueProviderType.Uri,
            MozartPlayQueueItemTypeValue.Dlna => PlaybackQueueProviderType.Dlna,
            MozartPlayQueueItemTypeValue.Radio => PlaybackQueueProviderType.Radio,
            MozartPlayQueueItemTypeValue.Deezer => PlaybackQueueProviderType.Deezer,
            MozartPlayQueueItemTypeValue.RalvinexCloud => PlaybackQueueProviderType.RalvinexCloud,
            MozartPlayQueueItemTypeValue.Tidal => PlaybackQueueProviderType.Tidal,
            _ => throw new NotImplementedException()
        };
}
