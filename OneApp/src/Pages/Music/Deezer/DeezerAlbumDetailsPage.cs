using OneApp.PageModels.Music.Deezer;
using OneApp.Pages.Music.Base;

namespace OneApp.Pages.Music.Deezer;

/// <summary>
/// Deezer album details; the list and header come from the details base.
/// </summary>
public class DeezerAlbumDetailsPage : MediaDetailsArchetypePageBase
{
    public DeezerAlbumDetailsPage(DeezerAlbumDetailsPageViewModel model) : base(model)
    {
    }
}
