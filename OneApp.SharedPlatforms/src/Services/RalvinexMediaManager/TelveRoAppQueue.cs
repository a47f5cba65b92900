using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Logging;
using OneApp.Sources.Constants;

namespace OneApp.SharedPlatforms.Services.RalvinexMediaManager
{
    /// <summary>
    /// Ordered track list with a current position, plus shuffle and repeat flags. Index-based
    /// members assume CurrentIndex points into Tracks.
    /// </summary>
    public class TelveRoAppQueue
    {
        #region Private fields

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TelveRoAppQueue));
        /// <summary>
        /// Written only while shuffled, by InsertTrackAsNext and Remove.
        /// </summary>
        private IList<TelveRoerTrackInfo> _queueBackup = new List<TelveRoerTrackInfo>();

        #endregion

        #region Public properties

        public List<TelveRoerTrackInfo> Tracks { get; private set; } = new List<TelveRoerTrackInfo>();

        /// <summary>
        /// Not range-checked when set. Check HasCurrent before reading Current.
        /// </summary>
        public int CurrentIndex { get; set; }

        public double TrackPlaybackProgressInSec { get; set; }

        /// <summary>
        /// With repeat on, this is always true.
        /// </summary>
        public bool HasNext => IsRepeating || CurrentIndex < Tracks.Count - 1;
        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads as: repeating, or (index &gt; 0 and the
        /// queue has tracks).
        /// </summary>
        public bool HasPrevious => IsRepeating || CurrentIndex > 0 && Tracks.Any();


        #endregion

        #region Public computed properties

        public bool IsShuffled { get; private set; }

        public bool IsRepeating { get; private set; }

        public bool HasCurrent => CurrentIndex >= 0 && CurrentIndex < Tracks.Count;

        public TelveRoerTrackInfo Current
        {
            // Throws ArgumentOutOfRangeException when HasCurrent is false. The setter matches by
            // QueueItemId and ignores null or unknown tracks.
            get => Tracks[CurrentIndex];
            set
            {
                if (value == null) return;
                var index = Tracks.FindIndex(x => x.QueueItemId == value.QueueItemId);
                if (index == -1) return;

                CurrentIndex = index;
            }
        }

        public TelveRoerTrackInfo Previous =>
            PrevIndex < 0 || Tracks.Count == 0 ? null : Tracks[PrevIndex];

        public TelveRoerTrackInfo Next => NextIndex < Tracks.Count ? Tracks[NextIndex] : null;

        /// <summary>
        /// With 5 tracks at index 4, this is 0 when repeating and 5 otherwise. Next turns 5 into
        /// null.
        /// </summary>
        public int NextIndex => IsRepeating && Tracks.Count > 0 ? (CurrentIndex + 1) % Tracks.Count : CurrentIndex + 1;

        /// <summary>
        /// With repeat, index 0 wraps to Count - 1 (4 for 5 tracks). Without repeat it gives -1,
        /// which Previous turns into null.
        /// </summary>
        public int PrevIndex => IsRepeating
            ? ((CurrentIndex - 1 < 0) ? Tracks.Count - 1 : CurrentIndex - 1)
            : CurrentIndex - 1;

        public bool HasItems => Tracks.Any();

        #endregion

        #region Public methods

        /// <summary>
        /// Signal that all the track urls should be refreshed
        /// </summary>
        public void ResetPlaybackUrls()
        {
            Tracks.ForEach(x => x.PlaybackUrl = null);
        }

        public TelveRoerTrackInfo GetItemWithId(string queueItemId)
        {
            return Tracks.FirstOrDefault(x => x.QueueItemId == queueItemId);
        }

        public void SetCurrentItem(string queueItemId)
        {
            var track = Tracks.FirstOrDefault(x => x.QueueItemId == queueItemId);

            if (track == null)
            {
                _logger.Error("Could not find the item with the queueId: " + queueItemId);
                return;
            }

            CurrentIndex = Tracks.IndexOf(track);
        }

        public int GetPlayQueueItemIndex(string queueItemId)
        {
            return Tracks.FindIndex(x => x.QueueItemId == queueItemId);
        }

        /// <summary>
        /// Removes the queue and resets all state
        /// </summary>
        public void Clear()
        {
            Tracks.Clear();
            CurrentIndex = 0;
            TrackPlaybackProgressInSec = 0;
            IsRepeating = false;
            IsShuffled = false;
        }

        /// <summary>
        /// Remove the item from the queue
        /// </summary>
        public void Remove(string queueId)
        {
            // CurrentIndex moves back when a track before it, or the current last track, is
            // removed, so it keeps pointing into the queue.
            var track = Tracks.Find(x => x.QueueItemId == queueId);
            if (track != null)
            {
                var index = Tracks.IndexOf(track);
                Tracks.Remove(track);
                if (index < CurrentIndex || (CurrentIndex == Tracks.Count && CurrentIndex > 0))
                {
                    CurrentIndex--;
                }
                if (IsShuffled && _queueBackup.Any())
                {
                    _queueBackup.Remove(track);
                }
            }
        }

        /// <summary>
        /// Both indexes and CurrentIndex must be valid, because Tracks[fromIndex] and Current are
        /// read before the list changes, and toIndex is used for the insert.
        /// </summary>
        public void Move(int fromIndex, int toIndex)
        {
            var trackInfo = Tracks[fromIndex];
            if (trackInfo == null)
            {
                _logger.Error("Queue does not have an item with the specified queue item id");
                return;
            }

            // If the track that was moved, is the current track
            if (Current.QueueItemId == trackInfo.QueueItemId)
            {
                // We are moving the current track
                CurrentIndex = toIndex;
            }
            // Remove-then-insert shifts the tracks between the two indexes by one
            else if (fromIndex < CurrentIndex && toIndex >= CurrentIndex)
            {
                CurrentIndex--;
            }
            else if (fromIndex > CurrentIndex && toIndex <= CurrentIndex)
            {
                CurrentIndex++;
            }

            Tracks.RemoveAt(fromIndex);
            Tracks.Insert(toIndex, trackInfo);
        }

        public void PrintContent()
        {
            _logger.Debug(() => "**** Playqueue ****");
            Tracks.ForEach(x =>
            {
                _logger.Debug(() => x.Title + " - " + x.QueueItemId);
            });
            _logger.Debug(() => $"Current index: {CurrentIndex}");
            _logger.Debug(() => "*********************");
        }

        /// <summary>
        /// Switches the shuffle state
        /// </summary>
        /// <param name="newOrderItemIds">Queue item ids in the new order of the queue</param>
        public void ToggleShuffle(List<string> newOrderItemIds)
        {
            // The caller supplies the order. Unknown ids are logged and skipped, tracks not listed
            // are left out of the new queue, and CurrentIndex is not changed.
            IsShuffled = !IsShuffled;

            var newOrderedTracks = new List<TelveRoerTrackInfo>();

            foreach (var id in newOrderItemIds)
            {
                var track = Tracks.FirstOrDefault(x => x.QueueItemId == id);
                if (track == null)
                {
                    _logger.Error("Item is not in queue");

                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        System.Diagnostics.Debugger.Break();
                    }

                    continue;
                }

                newOrderedTracks.Add(track);
            }

            Tracks = newOrderedTracks;
        }


        public void ToggleRepeating()
        {
            IsRepeating = !IsRepeating;
        }

        /// <summary>
        /// Sets a track list to the queue
        /// </summary>
        public void SetTracks(List<TelveRoerTrackInfo> tracks, bool shuffle = false, bool repeat = false)
        {
            // Copies the list, so ShuffleTracks removes items from the copy and not from the
            // caller's list.
            var newList = tracks.ToList();

            if (shuffle)
            {
                // Runs while Tracks is still the old queue, so Current here is the old current
                // track. It is put first, and CurrentIndex = 0 below points at it.
                newList = ShuffleTracks(newList);
            }

            IsShuffled = shuffle;
            IsRepeating = repeat;
            CurrentIndex = 0;
            Tracks = newList;
        }

        /// <summary>
        /// Inserts the track as the track after the current playing track.
        /// </summary>
        public void InsertTrackAsNext(TelveRoerTrackInfo nextTrack)
        {
            // Inserting after the current position leaves CurrentIndex on the same track. In an
            // empty queue the track goes first and becomes the current track.
            var targetIndex = Math.Min(CurrentIndex + 1, Tracks.Count);
            Tracks.Insert(targetIndex, nextTrack);

            if (IsShuffled)
            {
                _queueBackup.Add(nextTrack);
            }
        }

        public TelveRoerTrackInfo GetPreviousOfItem(string queueItemId)
        {
            var index = Tracks.FindIndex(x => x.QueueItemId == queueItemId);
            // Covers both "not found" (-1) and the first item.
            if (index <= 0) return null;
            return Tracks[index - 1];
        }

        public TelveRoerTrackInfo GetNextOfItem(string queueItemId)
        {
            var index = Tracks.FindIndex(x => x.QueueItemId == queueItemId);
            if (index < 0 || index == Tracks.Count - 1) return null;
            return Tracks[index + 1];
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Empties the passed list. Each remaining track is drawn at random without replacement,
        /// after the current track is placed first.
        /// </summary>
        private List<TelveRoerTrackInfo> ShuffleTracks(IList<TelveRoerTrackInfo> tracks)
        {
            var rng = new Random();
            // Make sure the current track always remains on top
            var shuffled = new List<TelveRoerTrackInfo> { Current };
            tracks.Remove(Current);

            while (tracks.Any())
            {
                var track = tracks[rng.Next(0, tracks.Count)];
                shuffled.Add(track);
                tracks.Remove(track);
            }

            return shuffled;
        }

        #endregion
    }


}
