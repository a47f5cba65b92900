/*
 * Converts a Deezer playlist entity into the app's playlist model and decides whether the
 * signed-in user created it. Subtitle and CreatorId take the creator's name and id from
 * PlaylistCreator. Tracks fall back to an empty list when the entity has none.
 */
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Playback;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Utilities;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Models;

public class AppDeezerPlaylist : AppPlaylist
{
    [JsonConstructor]
    public AppDeezerPlaylist()
    {
    }

    /// <summary>
    /// userId defaults to empty, and an empty userId makes IsCreatedByCurrentUser false.
    /// </summary>
    public AppDeezerPlaylist(DeezerPlaylist deezerPlaylist, string userId = "")
    {
        ContentSource = ContentSource.Deezer;

        if (deezerPlaylist == null)
        {
            return;
        }

        DeezerPlaylist = deezerPlaylist;
        Id = deezerPlaylist.Id.ToString();
        Title = deezerPlaylist.Title;
        IsCreatedByCurrentUser = GetIsCreatedByUser(deezerPlaylist, userId);
        TracksUrl = deezerPlaylist.Tracklist;
        Tracks = deezerPlaylist.Tracks?.ToITracks() ?? [];
        Subtitle = deezerPlaylist.PlaylistCreator?.Name;
        CreatorId = deezerPlaylist.PlaylistCreator?.Id.ToString();
        Duration = deezerPlaylist.Duration;
        NumberOfTracks = deezerPlaylist.NbTracks;
        Image.SmallImageUrl = deezerPlaylist.PictureSmall;
        Image.MediumImageUrl = deezerPlaylist.PictureMedium;
        Image.LargeImageUrl = deezerPlaylist.PictureBig;
        Image.XtraLargeImageUrl = deezerPlaylist.PictureXl;

        CreatedTimestampInTicks = deezerPlaylist.TimeAdded;
    }

    public DeezerPlaylist DeezerPlaylist { get; }

    private bool GetIsCreatedByUser(DeezerPlaylist deezerPlaylist, string userId)
    {
        // Creator is read here, not PlaylistCreator, and may be null.
        long? playlistCreatorId = deezerPlaylist.Creator?.Id;

        // Nullable long's ToString gives an empty string when there is no value, so a missing
        // creator fails the first test. For example, creator id 42 with userId "42" gives true,
        // while userId "" gives false.
        return !string.IsNullOrEmpty(playlistCreatorId.ToString()) &&
               !string.IsNullOrEmpty(userId) &&
               playlistCreatorId.ToString() == userId;
    }
}
