/*
 * Reports true only when the metadata is MozartPlaybackMetadata, the state counts as playing, the
 * play-queue item id is null or empty, and the content source is Deezer.
 */
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Mozart.Models.Playback;
using OneApp.Utilities.Extensions;

namespace OneApp.Mozart.Extensions;

public static class PlaybackNowPlayingExtensions
{
    public static bool IsPlayingDeezerFlow(this PlaybackNowPlaying playbackNowPlaying)
    {
        var mozartPlaybackMetadata = playbackNowPlaying.Metadata as MozartPlaybackMetadata;
        // Metadata of any other type, or none at all, returns false.
        if (mozartPlaybackMetadata is not null)
        {
            return playbackNowPlaying.State.IsPlaying()
                   && string.IsNullOrEmpty(mozartPlaybackMetadata.PlayQueueItemId)
                   && mozartPlaybackMetadata.ContentSource == Core.Models.Content.ContentSource.Deezer;
        }

        return false;
    }
}
