using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.Dratedex.Models.Playback
{
    /// <summary>
    /// Represents a playback queue, which manages a collection of playback nodes (media items) in a hierarchical structure.
    /// Tracks the queue's unique identifier, revision, and the list of nodes for playback.
    /// </summary>
    public class PlaybackQueue : IEquatable<PlaybackQueue>
    {
        /// <summary>
        /// Constant value representing an unknown revision number.
        /// </summary>
        public const int RevisionUnknown = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlaybackQueue"/> class.
        ///
        /// This default constructor is required for proper serialization support
        /// with `System.Text.Json`. The serializer leverages this constructor to create instances of the class.
        /// </summary>
        public PlaybackQueue()
        {
            Revision = RevisionUnknown;
            // Starting with an empty list lets Count-based members such as IsEmpty, ToString and
            // Equals work on an instance built by the serializer; Id stays null.
            FlattenPlaybackNodes = [];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlaybackQueue"/> class.
        /// </summary>
        /// <param name="id">The unique identifier for the playback queue.</param>
        /// <param name="revision">The revision number of the playback queue.</param>
        /// <param name="flattenPlaybackNodes">The list of playback nodes in the queue.</param>
        /// <param name="nowPlayingId">Optional identifier for the currently playing item.</param>
        public PlaybackQueue(string id, int revision, List<PlaybackNode> flattenPlaybackNodes, string nowPlayingId = null)
        {
            Id = id;
            Revision = revision;
            // The caller's list is kept as given, so later changes made through that list show up
            // in this queue.
            FlattenPlaybackNodes = flattenPlaybackNodes;
            NowPlayingId = nowPlayingId;
        }

        /// <summary>
        /// Gets the unique identifier for the playback queue.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Gets the read-only list of playback nodes in the queue.
        /// </summary>
        public IReadOnlyList<PlaybackNode> FlattenPlaybackNodes { get; }

        /// <summary>
        /// Gets the revision number of the playback queue.
        /// </summary>
        public int Revision { get; }

        /// <summary>
        /// Gets a value indicating whether synchronization is in progress.
        /// </summary>
        public bool IsSyncInProgress { get; internal set; }

        /// <summary>
        /// Gets the identifier of the currently playing node.
        /// </summary>
        private string NowPlayingId { get; }

        /// <summary>
        /// Determines whether two <see cref="PlaybackQueue"/> instances are equal.
        /// </summary>
        /// <param name="left">The first <see cref="PlaybackQueue"/>.</param>
        /// <param name="right">The second <see cref="PlaybackQueue"/>.</param>
        /// <returns>True if both are equal; otherwise, false.</returns>
        public static bool operator ==(PlaybackQueue left, PlaybackQueue right) => Equals(left, right);

        /// <summary>
        /// Determines whether two <see cref="PlaybackQueue"/> instances are not equal.
        /// </summary>
        /// <param name="left">The first <see cref="PlaybackQueue"/>.</param>
        /// <param name="right">The second <see cref="PlaybackQueue"/>.</param>
        /// <returns>True if they are not equal; otherwise, false.</returns>
        public static bool operator !=(PlaybackQueue left, PlaybackQueue right) => !Equals(left, right);

        /// <summary>
        /// Finds a node in the queue with a specified offset from the currently playing node.
        /// </summary>
        /// <param name="nowPlayingId">The identifier of the currently playing node.</param>
        /// <param name="offset">The offset from the currently playing node.</param>
        /// <returns>The node at the specified offset, or null if not found.</returns>
        public PlaybackNode FindNodeWithOffset(string nowPlayingId, int offset)
        {
            // A null id or list means there is no position to measure from, so the result is null
            // rather than an exception.
            if (nowPlayingId == null || FlattenPlaybackNodes == null)
            {
                return null;
            }

            // The scan stops at the first node whose id matches, so duplicate ids resolve to the
            // earliest position.
            for (var i = 0; i < FlattenPlaybackNodes.Count; i++)
            {
                // String.Equals here is ordinal and case-sensitive. A node whose PlayQueueItemId
                // is null never matches.
                if (nowPlayingId.Equals(FlattenPlaybackNodes[i].PlayQueueItemId))
                {
                    // The target index must fall inside the list. For example, with 5 nodes and
                    // the match at index 3, offset -1 gives index 2, while offset 2 gives index 5
                    // and returns null.
                    if (i + offset >= 0 && i + offset < FlattenPlaybackNodes.Count)
                    {
                        return FlattenPlaybackNodes[i + offset];
                    }
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current instance.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>True if equal; otherwise, false.</returns>
        public override bool Equals(object obj) => Equals(obj as PlaybackQueue);

        /// <summary>
        /// Returns the hash code for the current instance.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode() => HashCode.Combine(Id, FlattenPlaybackNodes?.Count, Revision);

        /// <summary>
        /// Determines whether the specified <see cref="PlaybackQueue"/> is equal to the current instance.
        /// </summary>
        /// <param name="other">The other <see cref="PlaybackQueue"/> to compare.</param>
        /// <returns>True if equal; otherwise, false.</returns>
        public bool Equals(PlaybackQueue other)
        {
            // Two queues are equal when their id, revision and item count match; the items
            // themselves are not compared, so two three-item queues with the same id and revision
            // are equal even if their items differ. With a null other, the revision test compares
            // null with an int and yields false, so the count is never read on null.
            return other?.Id == Id && other?.Revision == Revision && other.FlattenPlaybackNodes.Count == FlattenPlaybackNodes.Count;
        }

        /// <summary>
        /// Returns a string that represents the current <see cref="PlaybackQueue"/>.
        /// </summary>
        /// <returns>A string containing queue details.</returns>
        public override string ToString() => $"QueueId={Id} Revision={Revision} Size[subitems] = {FlattenPlaybackNodes.Count}";

        /// <summary>
        /// Determines whether the playback queue is empty.
        /// </summary>
        /// <returns>True if the queue is empty; otherwise, false.</returns>
        public bool IsEmpty() => FlattenPlaybackNodes.Count == 0;
    }
}
