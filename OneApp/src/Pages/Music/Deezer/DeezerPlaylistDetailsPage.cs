using OneApp.PageModels.Music.Deezer;
using OneApp.Pages.Music.Base;
using OneApp.Sources.Deezer.Models;

namespace OneApp.Pages.Music.Deezer;

/// <summary>
/// Deezer playlist details; the list and header come from the details base.
/// </summary>
public class DeezerPlaylistDetailsPage : PlaylistDetailsArchetypePageBase<AppDeezerPlaylist>
{
    public DeezerPlaylistDetailsPage(DeezerPlaylistDetailsPageViewModel model) : base(model)
    {
    }
}
