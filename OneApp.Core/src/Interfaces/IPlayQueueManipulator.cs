/*
 * Edits the play queue: it plays one or more tracks now, next or last, deletes or moves queued
 * items, and plays a selection starting from an index. Track operations come in an AppTrack form
 * and an ITrack form, and every operation returns Task<bool>. The radio, podcast and topic methods
 * are marked obsolete. PlayRadioStationNowAsync is marked with error set to true, so any call to
 * it fails to compile.
 */
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Core.Interfaces.Playback;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces;

public interface IPlayQueueManipulator
{
    [Obsolete("This method is obsolete - not needed atm.", true)]
    Task<bool> PlayRadioStationNowAsync();

    [Obsolete("This method is obsolete")]
    Task<bool> PlayRadioStationLastAsync();

    [Obsolete("This method is obsolete")]
    Task<bool> PlayPodcastNowAsync();

    [Obsolete("This method is obsolete")]
    Task<bool> PlayPodcastNextAsync();

    [Obsolete("This method is obsolete")]
    Task<bool> PlayPodcastLastAsync();


    Task<bool> PlayTrackNowAsync(AppTrack appTrack);

    Task<bool> PlayTrackNextAsync(AppTrack appTrack);

    Task<bool> PlayTrackLastAsync(AppTrack appTrack);

    Task<bool> PlayTracksNowAsync(List<AppTrack> appTracks,
        ContainerMetadata.ContainerTypeEnum? containerType,
        bool clearPlayQueue = false,
        string id = null);

    Task<bool> PlayTracksNextAsync(List<AppTrack> appTracks,
        ContainerMetadata.ContainerTypeEnum? containerType,
        string id = null);

    Task<bool> PlayTracksLastAsync(List<AppTrack> appTracks,
        ContainerMetadata.ContainerTypeEnum? containerType,
        string id = null);

    Task<bool> DeleteTrackAsync(PlaybackNode node);

    /// <summary>
    /// Identifies the item by its play queue id and moves it to toPosition; the caller states the
    /// direction through isForwardMove.
    /// </summary>
    Task<bool> MoveTrackAsync(string playQueueItemId, int toPosition, bool isForwardMove);

    [Obsolete("This method is obsolete")]
    Task<bool> PlayTopicNowAsync();

    Task<bool> PlayTrackNowAsync(ITrack track);
    Task<bool> PlayTracksNowAsync(ICollection<ITrack> tracks);
    Task<bool> PlayTracksNextAsync(ICollection<ITrack> tracks, string id = null);
    Task<bool> PlayTracksLastAsync(ICollection<ITrack> tracks);
    /// <summary>
    /// trackIndex picks which of the given tracks to start from.
    /// </summary>
    Task<bool> PlayTracksFromSelectionAsync(ICollection<ITrack> tracks, int trackIndex);
    Task<bool> PlayTrackNextAsync(ITrack track);

    Task<bool> PlayTrackLastAsync(ITrack track);
}
