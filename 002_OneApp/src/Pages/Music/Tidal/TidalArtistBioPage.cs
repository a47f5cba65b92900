using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// TIDAL artist biography; layout and content come from the archetype and page model.
/// </summary>
public class TidalArtistBioPage : ContentArchetype
{
    public TidalArtistBioPage(TidalArtistBioPageViewModel model) : base(model)
    {
    }
}
