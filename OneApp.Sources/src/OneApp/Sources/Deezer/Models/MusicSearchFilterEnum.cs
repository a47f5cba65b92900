namespace OneApp.Sources.Deezer.Models;

/// <summary>
/// The result groups a music search can be narrowed to.
/// </summary>
public enum MusicSearchFilterEnum
{
    Top,
    Playlists,
    Artists,
    Albums,
    Tracks
}
