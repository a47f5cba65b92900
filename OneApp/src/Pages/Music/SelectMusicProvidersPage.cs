using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music;

/// <summary>
/// Music providers list; the list comes from the archetype and page model.
/// </summary>
public class SelectMusicProvidersPage : ListArchetype
{
    public SelectMusicProvidersPage(SelectMusicProvidersPageViewModel model) : base(model)
    {
    }
}
