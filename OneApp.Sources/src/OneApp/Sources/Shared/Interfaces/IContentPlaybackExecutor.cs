/*
 * Contract for starting playback of app tracks, DLNA tracks and radio, placing tracks now, next or
 * last in the queue.
 */
using OneApp.Core.Enums.Media;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Enums;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Radio.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Sources.Shared.Interfaces
{
    public interface IContentPlaybackExecutor
    {
        /// <summary>
        /// Plays a list now, starting at index, optionally shuffled and sorted; listOfTracksId and
        /// containerType describe the list being played.
        /// </summary>
        Task PlayTracksNowAsync(IEnumerable<AppTrack> playlistTracks, string listOfTracksId, ContainerTypeEnum containerType, bool shuffle = false, int index = 0, MediaSortingOptionsEnum sortingOption = MediaSortingOptionsEnum.Default);
        Task PlayTracksNextAsync(IEnumerable<AppTrack> tracks, string listOfTracksId, ContainerTypeEnum containerType);

        Task PlayTrackNextAsync(AppTrack track);
        Task PlayTrackLastAsync(AppTrack track);

        Task PlayTrackNowAsync(AppTrack track);

        /// <summary>
        /// DLNA playback takes the action type as an argument instead of having one method for each
        /// queue position.
        /// </summary>
        Task PlayDlnaTrackAsync(ITrack track, ContentPlaybackActionTypeEnum contentPlaybackActionTypeEnum, bool shuffle = false);
        Task PlayTracksFromSelectionAsync(IEnumerable<AppTrack> playlistTracks, string listOfTracksId, ContainerTypeEnum containerType, int index);

        Task PlayTracksLastAsync(IEnumerable<AppTrack> tracks, string listOfTracksId, ContainerTypeEnum containerType);

        /// <summary>
        /// Radio has only a play-now method.
        /// </summary>
        Task PlayRadioNowAsync(AppRadio radio);

        Task PlayDlnaTracksAsync(List<ITrack> tracks, int index, ContentPlaybackActionTypeEnum contentPlaybackActionTypeEnum, bool shuffle = false);
    }
}
