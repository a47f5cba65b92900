using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music;

/// <summary>
/// Lock-screen controls list; the list comes from the archetype and page model.
/// </summary>
public class LockScreenControlsPage : ListArchetype
{
    public LockScreenControlsPage(LockScreenControlsPageModel model) : base(model)
    {
    }
}
