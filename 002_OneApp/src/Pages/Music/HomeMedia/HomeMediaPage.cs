using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music.HomeMedia;

namespace OneApp.Pages.Music.HomeMedia;

/// <summary>
/// Home media servers list; the list comes from the archetype and page model.
/// </summary>
public class HomeMediaPage : ListArchetype
{
    public HomeMediaPage(HomeMediaViewModel model) : base(model)
    {
    }
}
