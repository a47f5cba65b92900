using OneApp.Core.Models.Media;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Source;
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product
{
    /// <summary>
    /// Playback control for a product; the BehaviorSubjects replay their latest value to each new
    /// subscriber. Dispose releases them.
    /// </summary>
    public interface INewProductPlaybackManager : IDisposable
    {
        /// <summary>
        /// Behavior for getting or subscribing to when the source is changed
        /// </summary>
        public BehaviorSubject<Source> SourceBehavior { get; }

        /// <summary>
        /// Behavior for getting or subscribing to when the playback state is changed
        /// </summary>
        public BehaviorSubject<PlaybackState> PlaybackStateBehavior { get; }

        /// <summary>
        /// Behavior for getting or subscribing to when the playback metadata is changed
        /// </summary>
        public BehaviorSubject<PlayerTrackMetadata> PlaybackMetadataBehavior { get; }

        /// <summary>
        /// Behavior for getting or subscribing to when the running progress of the current track's position is changed
        /// </summary>
        public BehaviorSubject<int> PlaybackProgressBehavior { get; }

        /// <summary>
        /// Behavior for getting or subscribing to when the queue is changed
        /// </summary>
        public BehaviorSubject<List<PlayerTrackMetadata>> QueueBehavior { get; }

        /// <summary>
        /// Behavior for getting or subscribing when the repeat or shuffle states are changed
        /// </summary>
        public BehaviorSubject<(bool, bool)> QueueStateBehavior { get; }

        /// <summary>
        /// Sets the play command only if playback state is paused and source is not net radio or flow
        /// </summary>
        public void Play();

        /// <summary>
        /// Sets the pause command only if playback state is playing and source is not net radio or flow
        /// </summary>
        public void Pause();

        /// <summary>
        /// Plays if playback state is paused or stopped, or pauses if playback state is playing.
        /// Except for net radio and flow in which it just plays for if playback state is paused
        /// </summary>
        public void PlayOrPause();

        /// <summary>
        /// Seeks the current track playback to a specific position 
        /// </summary>
        public void Seek(int position, string playQueueItemId);

        /// <summary>
        /// Plays the next track in the queue list only if source is not net radio or flow
        /// </summary>
        public void PlayNext();

        /// <summary>
        /// Plays the previous track in the queue list only if source is net radio or flow
        /// </summary>
        public void PlayPrevious();

        /// <summary>
        /// Plays track with specific position in the queue
        /// </summary>
        /// <param name="playQueueItemId">Id of the queue item to play</param>
        public void PlayTrack(string playQueueItemId);

        /// <summary>
        /// Gets the queue items from the product
        /// </summary>
        public Task GetPlayQueueItemsAsync();

        /// <summary>
        /// Fetches the state of shuffle and repeat playback modes
        /// </summary>
        public Task GetPlayQueueStateAsync();

        /// <summary>
        /// Sets the play command only if playback state is playing or paused and source is net radio or flow. Stops otherwise.
        /// </summary>
        public void PlayOrStop();

        /// <summary>
        /// Sets the stop command
        /// </summary>
        public void Stop();

        /// <summary>
        /// Gets the next item's position in the queue
        /// </summary>
        public void ChangeChannelUp();

        /// <summary>
        /// Gets the previous item's position in the queue
        /// </summary>
        public void ChangeChannelDown();

        /// <summary>
        /// Plays wind mode when playback state is playing
        /// </summary>
        public void Wind();

        /// <summary>
        /// Plays rewind mode when playback state is playing
        /// </summary>
        public void Rewind();

        /// <summary>
        /// Sets the play command for flow source
        /// </summary>
        public void StartFlow();

        /// <summary>
        /// Sets the play command for net radio source
        /// </summary>
        /// <param name="radioItem">The net radio station to play</param>
        public Task<bool> StartNetRadioStationAsync(NetRadioInfo radioItem);

        /// <summary>
        /// Sets the move track command to the queue
        /// </summary>
        Task MoveTrackAsync(string trackId, int fromPosition, int toPosition);

        /// <summary>
        /// Flips the repeat state; the change should show up through QueueStateBehavior.
        /// </summary>
        public Task ToggleRepeat();
        /// <summary>
        /// Flips the shuffle state; the change should show up through QueueStateBehavior.
        /// </summary>
        public Task ToggleShuffleAsync();
    }
}
