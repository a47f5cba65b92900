/*
 * Stands in for the play queue manager on a product that has no play queue. Each member of
 * IProductPlayQueueManager passes a fixed fallback value and its own name to a DebugTask helper,
 * then returns that helper's result. Queries give neutral values: index 0, and shuffle and repeat
 * off. Play, insert and remove requests give false, and the plain-Task methods carry no value at
 * all. No fields are kept, so calls do not depend on one another and may come in any order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Enums.Media;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Playback;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable
{
    /// <summary>
    /// The class has no constructor logic and no fields, so any one instance behaves the same as
    /// any other.
    /// </summary>
    public class UnavailablePlayQueueManager : IProductPlayQueueManager
    {
        /// <summary>
        /// 0 is also a valid queue position, so a caller cannot tell from the value alone that no
        /// queue exists; the report is the only signal.
        /// </summary>
        public int CurrentPlayingIndex => DebugTask.ShouldNotBeCalledValue(0, functionName: nameof(CurrentPlayingIndex));

        /// <summary>
        /// Every play and insert method returns false, so a caller that checks the result sees the
        /// request as not carried out.
        /// </summary>
        public Task<bool> AddToQueueAndPlayNowAsync(AppTrack trackViewModel, MusicProviderTypesEnum mediaProviderType)
        {
            // The name comes from nameof, so renaming the method keeps the reported name in step.
            // The track and provider are never read, so a null track does not throw here.
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(AddToQueueAndPlayNowAsync));
        }

        public Task ClearQueueAsync()
        {
            // A plain Task has no result value, so the helper is called with only the name, passed
            // under the parameter named caller rather than functionName.
            return DebugTask.ShouldNotBeCalledAsync(caller: nameof(ClearQueueAsync));
        }

        public void Dispose()
        {
            // With no fields there is nothing to release; disposing only passes the name to the
            // helper.
            DebugTask.ShouldNotBeCalled(functionName: nameof(Dispose));
        }

        /// <summary>
        /// Shuffle and repeat both read as off.
        /// </summary>
        public Task<(bool Shuffle, bool Repeat)> GetPlayQueueSettingsAsync()
        {
            // The tuple's elements bind by position, so the first false becomes Shuffle and the
            // second Repeat.
            return DebugTask.ShouldNotBeCalledAsync((false, false), functionName: nameof(GetPlayQueueSettingsAsync));
        }

        public Task<bool> InsertAndPlayAsync(string id, ContainerMetadata.ContainerTypeEnum? containerType, MusicProviderTypesEnum mediaProviderType, int index = 0, MediaSortingOptionsEnum sortingOption = MediaSortingOptionsEnum.None)
        {
            // None of the arguments change the outcome: InsertAndPlayAsync("x", null, provider,
            // index: 5) gives false, just as it does with the default index 0 and no sorting.
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(InsertAndPlayAsync));
        }

        public Task<bool> InsertToQueueAsync(string id, ContainerMetadata.ContainerTypeEnum? containerType, MusicProviderTypesEnum mediaProviderType, int? index)
        {
            // Whether index is null or a number, the result is false and nothing is inserted.
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(InsertToQueueAsync));
        }

        public Task MoveTrackAsync(string playQueueId, ItemMovedEventArgs eventArgs)
        {
            // Like ClearQueueAsync, this returns a Task without a value, so there is no result
            // through which a failed move could show.
            return DebugTask.ShouldNotBeCalledAsync(caller: nameof(MoveTrackAsync));
        }

        public Task<bool> PlayDlnaTrackLastAsync(ITrack track)
        {
            // The DLNA single-track methods here and below never touch the track, so a null track
            // yields false rather than an exception.
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(PlayDlnaTrackLastAsync));
        }

        public Task<bool> PlayDlnaTrackNextAsync(ITrack track)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(PlayDlnaTrackNextAsync));
        }

        public Task<bool> PlayDlnaTrackNowAsync(ITrack track)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(PlayDlnaTrackNowAsync));
        }

        public Task<bool> PlayDlnaTracksLastAsync(List<ITrack> tracks, int startIndex)
        {
            // Neither the list nor startIndex is read, so an empty list, a null list and a
            // startIndex past the end all give false alike.
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(PlayDlnaTracksLastAsync));
        }

        public Task<bool> PlayDlnaTracksNextAsync(List<ITrack> tracks, int startIndex)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(PlayDlnaTracksNextAsync));
        }

        public Task<bool> PlayDlnaTracksNowAsync(List<ITrack> tracks, int startIndex)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(PlayDlnaTracksNowAsync));
        }

        public Task<bool> PlayTrackLastAsync(AppTrack trackViewModel, MusicProviderTypesEnum mediaProviderType)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(PlayTrackLastAsync));
        }

        public Task<bool> PlayTrackNextAsync(AppTrack trackViewModel, MusicProviderTypesEnum mediaProviderType)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(PlayTrackNextAsync));
        }

        public Task<bool> PlayTrackNowAsync(AppTrack trackViewModel, MusicProviderTypesEnum mediaProviderType)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(PlayTrackNowAsync));
        }

        /// <summary>
        /// trackIndex is never checked against tracks.Count, and the optional id may be null; the
        /// answer is false in every case.
        /// </summary>
        public Task<bool> PlayTracksFromSelectionAsync(ICollection<ITrack> tracks, int trackIndex, ContainerMetadata.ContainerTypeEnum type, MusicProviderTypesEnum mediaProviderType, string id = null)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(PlayTracksFromSelectionAsync));
        }

        public Task<bool> PlayTracksLastAsync(List<AppTrack> trackViewModels, ContainerMetadata.ContainerTypeEnum? containerType, MusicProviderTypesEnum mediaProviderType, string id = null)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(PlayTracksLastAsync));
        }

        public Task<bool> PlayTracksNextAsync(List<ITrack> tracks, ContainerMetadata.ContainerTypeEnum? containerType, MusicProviderTypesEnum mediaProviderType, bool clearPlayQueue = false, string id = null)
        {
            // clearPlayQueue has no effect here, and the result stays false whether it is true or
            // false.
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(PlayTracksNextAsync));
        }

        /// <summary>
        /// This overload and the List&lt;ITrack&gt; overload above report the same name, so the
        /// report does not show which of them was reached.
        /// </summary>
        public Task<bool> PlayTracksNextAsync(List<AppTrack> trackViewModels, ContainerMetadata.ContainerTypeEnum? containerType, MusicProviderTypesEnum mediaProviderType, string id = null)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(PlayTracksNextAsync));
        }

        public Task<bool> PlayTracksNowAsync(List<ITrack> tracks, ContainerMetadata.ContainerTypeEnum? containerType, MusicProviderTypesEnum mediaProviderType, bool clearPlayQueue = false, string id = null, int index = 0, MediaSortingOptionsEnum sortingOption = MediaSortingOptionsEnum.None)
        {
            // As with the next-track variant, clearPlayQueue, index and sortingOption are ignored
            // and false comes back.
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(PlayTracksNowAsync));
        }

        public Task<bool> RemoveTrackAsync(PlaybackNode node)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(RemoveTrackAsync));
        }

        /// <summary>
        /// Shares its reported name with the PlaybackNode overload above, so the two cannot be told
        /// apart in the report.
        /// </summary>
        public Task<bool> RemoveTrackAsync(string playQueueId)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(RemoveTrackAsync));
        }

        /// <summary>
        /// The Task&lt;bool&gt; from DebugTask is returned as a plain Task, so callers can only
        /// await it and never see the false.
        /// </summary>
        public Task SetPlayQueueSettingsAsync(bool shuffle, bool repeat)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetPlayQueueSettingsAsync));
        }

        public Task<bool> StartQueueAsync()
        {
            // Starting the queue gives false, the same as the play methods, so a caller that
            // checks the result cannot take playback as begun.
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(StartQueueAsync));
        }
    }
}
