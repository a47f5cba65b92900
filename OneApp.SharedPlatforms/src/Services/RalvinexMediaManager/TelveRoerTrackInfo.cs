/*
 * Holds one queued track's display data and its cached playback URL, with its own queue identity.
 * The constructor copies fields from an ITrack, putting an empty string or zero in place of any
 * missing value, and stamps a fresh Guid as QueueItemId. Equality compares only QueueItemId, so
 * two entries for the same track id stay distinct queue items.
 */
using System;
using OneApp.Core.Interfaces.Playback;

namespace OneApp.SharedPlatforms.Services.RalvinexMediaManager
{
    public class TelveRoerTrackInfo : IEquatable<TelveRoerTrackInfo>
    {
        private string _plabackUri;
        private DateTime _lastPlaybackUriUpdateTime;

        public TelveRoerTrackInfo(TelveRoerContentSupplierTypesEnum contentType, ITrack track)
        {
            ContentType = contentType;
            Id = track?.Id ?? string.Empty;
            Title = track?.Title ?? string.Empty;
            ArtistName = track?.MainArtist?.Name ?? string.Empty;
            ImageUrl = track?.Image?.MediumImageUrl ?? string.Empty;
            LargeImageUrl = track?.Image?.LargeImageUrl ?? string.Empty;
            Duration = track?.Duration ?? 0;
            // The clock starts here, but PlaybackUrl is still null, so PlaybackUriNeedsUpdate
            // stays true until a URL is set.
            _lastPlaybackUriUpdateTime = DateTime.UtcNow;
            QueueItemId = Guid.NewGuid().ToString();
        }

        public TelveRoerContentSupplierTypesEnum ContentType { get; set; }

        public string Id { get; set; }

        public string Title { get; set; }

        public string ArtistName { get; set; }
        
        public string ImageUrl { get; set; }
        public string LargeImageUrl { get; private set; }

        public int Duration { get; set; }

        public string PlaybackUrl
        {
            get
            {
                return _plabackUri;
            }
            set
            {
                // Any assignment, even null, restarts the staleness clock read by
                // PlaybackUriNeedsUpdate.
                _lastPlaybackUriUpdateTime = DateTime.UtcNow;
                _plabackUri = value;
            }
        }

        /// <summary>
        /// True when the URL is null or empty, or was last set over eight hours ago; a URL set 8h
        /// 1m ago needs refreshing.
        /// </summary>
        public bool PlaybackUriNeedsUpdate => (DateTime.UtcNow.Subtract(_lastPlaybackUriUpdateTime) > TimeSpan.FromHours(8)) || string.IsNullOrEmpty(PlaybackUrl);

        public string QueueItemId { get; }

        public bool Equals(TelveRoerTrackInfo other)
        {
            return other != null && QueueItemId == other.QueueItemId;
        }
    }
}
