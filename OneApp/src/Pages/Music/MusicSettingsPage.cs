using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music;

/// <summary>
/// Music settings list; the list comes from the archetype and page model.
/// </summary>
public class MusicSettingsPage : ListArchetype
{
    public MusicSettingsPage(MusicSettingsPageViewModel model) : base(model)
    {
    }
}
