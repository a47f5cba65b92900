using OneApp.PageModels.Music.Deezer;
using OneApp.Pages.Music.Base;

namespace OneApp.Pages.Music.Deezer;

/// <summary>
/// Deezer artist details; the list and header come from the details base.
/// </summary>
public class DeezerArtistDetailsPage : MediaDetailsArchetypePageBase
{
    public DeezerArtistDetailsPage(DeezerArtistDetailsPageViewModel model) : base(model)
    {
    }
}
