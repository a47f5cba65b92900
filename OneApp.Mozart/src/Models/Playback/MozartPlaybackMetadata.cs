/*
 * Turns a MozartPlaybackContentMetadata record into the app's Metadata. The constructor copies
 * title, track, duration, album, artist and organization, picks artwork URLs by the kind of
 * source, and sets the queue item id. GetBestSubtitle later returns the first non-blank of artist,
 * album and container. During artwork lookup, Convert upgrades http links to https, and any
 * exception is logged as a warning rather than thrown.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Playback;
using OneApp.Logging;
using System;
using System.Linq;

namespace OneApp.Mozart.Models.Playback
{
	internal class MozartPlaybackMetadata : Metadata, INumerableTrackMetadata
    {
        private readonly ILogger _logger;

        /// <summary>
        /// The base receives an empty first argument and SourceInternalId, with null replaced by an
        /// empty string.
        /// </summary>
        public MozartPlaybackMetadata(MozartPlaybackContentMetadata metadata, ContentSource contentSource, ILogger logger)
            : base(String.Empty, metadata.SourceInternalId ?? string.Empty, contentSource)
        {
            Name = metadata.Title;
            // A null track becomes 0.
            TrackNumber = metadata.Track ?? 0;
            // Non-positive durations become null; for example 0 gives null and 215 gives 215.
            Duration = metadata.TotalDurationSeconds > 0 ? metadata.TotalDurationSeconds : null;
            AlbumName = metadata.AlbumName;
            ArtistName = metadata.ArtistName;
            Organization = metadata.Organization;

            // Must be assigned before GetImageUrls runs, because that method's catch block writes
            // to _logger.
            _logger = logger;
            GetImageUrls(metadata);
            // Guid.Empty maps to an empty string; any other id uses Guid's default hyphenated
            // text.
            PlayQueueItemId = metadata.QueueId == Guid.Empty ? string.Empty : metadata.QueueId.ToString();
        }

        public string AlbumName { get; set; }
        public string ArtistName { get; set; }
        public string ContainerName { get; set; }
        public int TrackNumber { get; set; } = 1;
        public string Organization { get; set; }
        public String RadioImageUrl { get; private set; }
        public String CoverSmallImageUrl { get; private set; }
        public String CoverImageUrl { get; private set; }
        public String CoverLargeImageUrl { get; private set; }
        public string PlayQueueItemId { get; set; }

        /// <summary>
        /// Checks artist, then album, then container, skipping null or whitespace values. It
        /// returns null when all three are blank. The constructor never sets ContainerName.
        /// </summary>
        public string GetBestSubtitle()
        {
            if (!String.IsNullOrWhiteSpace(this.ArtistName))
            {
                return this.ArtistName;
            }
            else if (!String.IsNullOrWhiteSpace(this.AlbumName))
            {
                return this.AlbumName;
            }
            else if (!String.IsNullOrWhiteSpace(this.ContainerName))
            {
                return this.ContainerName;
            }
            return null;
        }

        /// <summary>
        /// The source checks are ordinal and case-sensitive, and each branch returns, so only the
        /// first match applies. Radio picks art by Key dimensions, the second branch picks art by
        /// Size label, dlna takes the first entry, and anything else falls to the default.
        /// </summary>
        private void GetImageUrls(MozartPlaybackContentMetadata metadata)
        {
            try
            {
                if (metadata?.Source?.Contains("netRadio") == true || metadata?.Source?.Contains("netradio") == true)
                {
                    string large = metadata?.Art?.FirstOrDefault(x => x.Key?.Equals("512x512") ?? false)?.Url;
                    // A missing entry leaves the property untouched (null), while an entry with an
                    // empty Url sets the property to an empty string.
                    if (large != null)
                    {
                        CoverLargeImageUrl = large.IsNullOrEmpty() ? string.Empty : this.Convert(large);
                    }

                    string medium = metadata?.Art?.FirstOrDefault(x => x.Key?.Equals("256x256") ?? false)?.Url;
                    if (medium != null)
                    {
                        CoverImageUrl = medium.IsNullOrEmpty() ? string.Empty : this.Convert(medium);
                    }

                    string small = metadata?.Art?.FirstOrDefault(x => x.Key?.Equals("128x128") ?? false)?.Url;
                    if (small != null)
                    {
                        // Here the 128x128 art fills RadioImageUrl, not CoverSmallImageUrl.
                        RadioImageUrl = small.IsNullOrEmpty() ? string.Empty : this.Convert(small);
                    }
                    return;
                }

                if (metadata?.Source?.Contains("deezer") == true)
                {
                    string large = metadata?.Art?.FirstOrDefault(x => x.Size?.Equals("large") ?? false)?.Url;
                    if (large != null)
                    {
                        CoverLargeImageUrl = large.IsNullOrEmpty() ? string.Empty : this.Convert(large);
                    }

                    string medium = metadata?.Art?.FirstOrDefault(x => x.Size?.Equals("medium") ?? false)?.Url;
                    if (medium != null)
                    {
                        CoverImageUrl = medium.IsNullOrEmpty() ? string.Empty : this.Convert(medium);
                    }

                    string small = metadata?.Art?.FirstOrDefault(x => x.Size?.Equals("small") ?? false)?.Url;
                    if (small != null)
                    {
                        CoverSmallImageUrl = small.IsNullOrEmpty() ? string.Empty : this.Convert(small);
                        // In this branch the small art fills both CoverSmallImageUrl and
                        // RadioImageUrl.
                        RadioImageUrl = small.IsNullOrEmpty() ? string.Empty : this.Convert(small);
                    }
                    return;
                }

                if (metadata?.Source?.Contains("dlna") == true)
                {
                    // The dlna URL is used as-is without Convert, so an http link stays http and a
                    // missing entry leaves null.
                    CoverImageUrl = metadata?.Art?.FirstOrDefault()?.Url;
                    return;
                }

                string defaultImage = metadata?.Art?.FirstOrDefault()?.Url;

                // Convert turns a null or empty URL into an empty string, so the default branch
                // never leaves CoverImageUrl null.
                CoverImageUrl = this.Convert(defaultImage);
            }
            catch (Exception ex)
            {
                // Properties set before the exception keep their values; the rest stay unset.
                _logger.Warn($"Unable to retrieve image artwork {ex}");
            }
        }

        private string Convert(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }

            if (!url.StartsWith("https://"))
            {
                return url.Replace("http://", "https://");
            }

            return url;
        }
    }
}
