using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music;

/// <summary>
/// Playlist description; layout and content come from the archetype and page model.
/// </summary>
public class PlaylistDescriptionPage : FixedArchetype
{
    public PlaylistDescriptionPage(PlaylistDescriptionPageViewModel model) : base(model)
    {
    }
}
