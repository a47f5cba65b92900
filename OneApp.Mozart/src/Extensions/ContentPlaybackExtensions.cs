/*
 * Turns a string into a MozartAction: a play-queue action for a playlist, or a Deezer flow action
 * carrying the user id.
 */
using System;

namespace OneApp.Mozart.Extensions;

internal static class ContentPlaybackExtensions
{
    /// <summary>
    /// The queue starts at position 0 with a URI of "playlist:" plus the id, so "abc" gives
    /// "playlist:abc".
    /// </summary>
    public static MozartAction GetMozartActionPlaylist(this string playlistId, MozartPlayQueueItemTypeValue musicProvider)
    {
        return new MozartAction
        {
            Type = MozartActionType.PlayQueue,
            QueueItem = new MozartPlayQueueItem
            {
                Provider = new MozartPlayQueueItemType { Value = musicProvider },
                StartNowFromPosition = 0,
                Type = MozartPlayQueueItemType2.Playlist,
                Uri = "playlist:" + playlistId
            }
        };
    }
    public static MozartAction GetDeezerFlowAction(this string deezerUserId)
    {
        return new MozartAction
        {
            Type = MozartActionType.DeezerFlow,
            DeezerUserId = deezerUserId,
        };
    }
}
